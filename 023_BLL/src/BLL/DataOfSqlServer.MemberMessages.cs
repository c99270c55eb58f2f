/*
 * Reads and writes the member message queue table mess_t_vip_message for outgoing member
 * notifications. The readers each pick rows of one oper_type that still have send_flag '0', join
 * them to member, card, branch or package data, and return a DataTable. The writers insert new
 * queue rows with chosen send_flag and send_flag_wx values, or record the sent text and flags for
 * a row found by flow_id. Several readers take a breakpoint from getBreakpo and bind it as @point;
 * their private builders add the lower bound flow_id > @point only when that value is non-empty.
 * Every statement goes through ModSqlExecute: Add takes the SQL and its parameters, then
 * SelectData returns rows or SubmitChanges returns a bool.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using DAL;
namespace BLL
{
    public partial class DataOfSqlServer
    {
        #region 增加
        /// <summary>
        /// Builds a parameterless query for queue rows with oper_type 'E' and send_flag '0', each
        /// joined to its member row by card_id and ordered by flow_id so callers get the queue in
        /// ascending order. DISTINCT includes flow_id, so it only merges rows that match in every
        /// selected column; two messages for one card remain two rows.
        /// </summary>
        private string GetPlusVipInfoSql(int day)
        {  // 公历转农历
            ChineseCalendar chinaDate = new ChineseCalendar(DateTime.Now);
            ChineseCalendar chinaDatenew = new ChineseCalendar(DateTime.Now.AddDays(day));
            string sendYearnew = chinaDatenew.ChineseYear.ToString() + "-" + chinaDatenew.ChineseMonth.ToString().PadLeft(2, '0') + "-" + chinaDatenew.ChineseDay.ToString().PadLeft(2, '0');
            string sendYear = chinaDate.ChineseYear.ToString() + "-" + chinaDate.ChineseMonth.ToString().PadLeft(2, '0') + "-" + chinaDate.ChineseDay.ToString().PadLeft(2, '0');
            DateTime dateBegin = System.DateTime.Now;//设置起始时间
            DateTime dateEnd = System.DateTime.Now.AddDays(day);
            StringBuilder strSql = new StringBuilder();
            {
                strSql.Append(" select ");
                // select_flag = '0' is SQL Server's alias = expression form: every returned row
                // carries a constant column named select_flag holding '0'.
                strSql.Append(" distinct select_flag = '0',ms.flow_id,v.card_id,v.card_no,v.vip_name,v.vip_tel,v.social_id, ");
                strSql.Append("v.mobile,v.vip_add,v.live_place from t_rm_vip_info v inner join mess_t_vip_message ms ");
                strSql.Append(" on v.card_id=ms.card_id ");
                strSql.Append("  where ms.send_flag='0' and ms.oper_type='E' order by ms.flow_id ");
            }

            return strSql.ToString();

        } 
        #endregion  
        /// <summary>
        /// Builds a parameterless query for queue rows with oper_type 'B' and send_flag '0'. Each
        /// row is joined through t_rm_vip_info to t_rm_vip_info_spec_mombaby and ordered by
        /// flow_id.
        /// </summary>
        private string getObjpoDataListBabyBirthdaySql2(int day)
        {
            // 公历转农历
            ChineseCalendar chinaDate = new ChineseCalendar(DateTime.Now);
            ChineseCalendar chinaDatenew = new ChineseCalendar(DateTime.Now.AddDays(day));
            string sendYearnew = chinaDatenew.ChineseYear.ToString() + "-" + chinaDatenew.ChineseMonth.ToString().PadLeft(2, '0') + "-" + chinaDatenew.ChineseDay.ToString().PadLeft(2, '0');
            string sendYear = chinaDate.ChineseYear.ToString() + "-" + chinaDate.ChineseMonth.ToString().PadLeft(2, '0') + "-" + chinaDate.ChineseDay.ToString().PadLeft(2, '0');
            DateTime dateBegin = System.DateTime.Now;//设置起始时间
            DateTime dateEnd = System.DateTime.Now.AddDays(day);
            StringBuilder strSql = new StringBuilder();
            {
                strSql.Append(" SELECT  ");
                // baby_birthday is part of the DISTINCT list. A card with two spec rows holding
                // different birthdays therefore returns two rows with the same flow_id, one per
                // birthday.
                strSql.Append("distinct select_flag = '0', ms.flow_id ,a.card_id,card_no,vip_name,vip_tel,social_id,mobile,vip_add,live_place,a.baby_birthday ");
                strSql.Append(" FROM t_rm_vip_info_spec_mombaby a ");
                strSql.Append(" inner join  t_rm_vip_info b on a.card_id=b.card_id  ");
                strSql.Append("inner join mess_t_vip_message ms on b.card_id=ms.card_id ");
                // card_status '0' drops members whose card is in any other status, even if their
                // message is pending.
                strSql.Append(" where card_status = '0' and ms.oper_type='B'  and ms.send_flag='0' order by ms.flow_id ");
            }
            return strSql.ToString();

        }
        //会员积分更新
        #region 会员积分更新
        /// <summary>
        /// 获取待发送的会员积分更新消息
        /// </summary>
        /// <param name="score">积分</param>
        /// <returns></returns>
        public System.Data.DataTable GetObjpoAllList5(int score)
        {
            // The breakpoint for t_rm_vip_info with argument "2" is used twice: it is bound as
            // @point, and it is passed to the builder, which decides whether the SQL refers to
            // @point at all.
            string lastFlowId = getBreakpo("t_rm_vip_info", "2");
            DataTable dt = new DataTable();
            ModSqlExecute sqlExecute = new ModSqlExecute();
            // @point is always bound, even when lastFlowId is empty. In that case the builder
            // leaves out the flow_id condition and the parameter is simply not referenced.
            SqlParameter[] stringParms =   { 
                new SqlParameter("@point", lastFlowId)
            };
            // Example: a breakpoint of "1200" makes the builder add flow_id > @point, so queue
            // rows 1200 and earlier are skipped. An empty breakpoint returns every pending 'J'
            // row.
            sqlExecute.Add(new SqlTranParm { strSql = getObjpoDataListSql5(score, lastFlowId), Parm = stringParms });
            dt = sqlExecute.SelectData();
            return dt;
        }
        /// <summary>
        /// 获取满足条件的会员超市积分
        /// </summary>
        /// <returns>Model.Vip_infoInfo</returns>
        private string getObjpoDataListSql5(int score, string point)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" SELECT distinct c.flow_id,send_flag,send_flag_wx,select_flag = '0',a.card_id,a.card_no,a.vip_name,a.vip_tel,a.social_id,a.mobile,a.vip_add,a.live_place,a.acc_num   ");
            strSql.Append("FROM t_rm_vip_info a ");
            // The derived table c keeps only 'J' rows with a non-null card_id. The optional @point
            // bound is applied inside it, before the join to members.
            strSql.Append(" inner join (   select flow_id,card_id,send_flag ,send_flag_wx from  mess_t_vip_message  where card_id is not null  and  oper_type='J' ");
            if (!string.IsNullOrEmpty(point))
            {
                strSql.Append(" AND flow_id>@point ");
            }
            // t_rm_vip_type b is joined with an old-style comma. Its link to a, a.card_type =
            // b.type_id, is written in the WHERE clause on the next line, so removing that
            // condition would turn the query into a cross join.
            strSql.Append(") c  ON   a.card_id=c.card_id ,t_rm_vip_type b  ");
            // 'A'='A' is always true. Every later condition can therefore start with AND,
            // whichever conditions come before it. vip_start_date <= getdate() drops members whose
            // start date is still in the future.
            strSql.Append(" WHERE 'A'='A' and  card_status='0' and   vip_start_date <=getdate() and a.card_type=b.type_id and b.acc_flag='1'  ");
            strSql.Append("AND c.send_flag='0' order by c.flow_id ");
            return strSql.ToString();
        }
        #endregion

        //储值卡充值
        #region 储值卡发送短信
        /// <summary>
        /// 获取待发送的储值卡充值消息
        /// </summary>
        /// <param name="beginTitem">开始时间</param>
        /// <param name="endTitem">结束时间</param>
        /// <param name="allsalehh">有效小时数</param>
        /// <returns></returns>
        public System.Data.DataTable GetCardSave(string beginTitem, string endTitem, int allsalehh)
        {
            // Uses the breakpoint for t_rm_vip_savelist with argument "2". The bound is applied to
            // a.flow_id, the savelist flow, not to the message flow_id.
            string littleId = getBreakpo("t_rm_vip_savelist", "2");
            DataTable dt = new DataTable();
            ModSqlExecute sqlExecute = new ModSqlExecute();
            // A null beginTitem or endTitem is bound as an empty string rather than a null
            // parameter. An empty endTitem leaves an upper date bound that ordinary dates do not
            // pass, so nothing is returned.
            SqlParameter[] stringParms =   { 
                     new SqlParameter("@allsalehh", allsalehh),
                     new SqlParameter("@point", littleId),
                     new SqlParameter("@beginTitem", beginTitem ?? ""),
                     new SqlParameter("@endTitem", endTitem ?? "")
            };
            // The begin and end strings reach the SQL only as @beginTitem and @endTitem; the
            // builder itself does not read them. Only point changes the text.
            sqlExecute.Add(new SqlTranParm { strSql = getCardSaveSql(beginTitem, endTitem, allsalehh, littleId), Parm = stringParms });
            dt = sqlExecute.SelectData();

            return dt;
        }

        /// <summary>
        /// 获取满足条件的储值卡充值记录SQL语句
        /// </summary>
        /// <returns>Model.Vip_infoInfo</returns>
        private string getCardSaveSql(string beginTitem, string endTitem, int allsalehh, string point)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" select distinct select_flag = '0',A.card_id,A.card_no,v.vip_name,v.vip_tel,v.social_id ");
            strSql.Append(" ,v.mobile,v.vip_add,v.live_place,b.card_id as card_id,b.flow_no as flow_no,a.flow_id as flow_id,b.flow_id as msflowid  ");
            // The nested join first joins the message table b to member v on card_id. It then
            // joins that result to savelist a, matching both flow_no and card_id, so a recharge
            // needs a message row with the same receipt number and the same card.
            strSql.Append("from t_rm_vip_savelist a inner join mess_t_vip_message b INNER JOIN t_rm_vip_info v on b.card_id=v.card_id   on a.flow_no=b.flow_no and a.card_id = b.card_id where 1=1 ");
            // This product check lowercases both sides. The four-way check further down compares
            // with exact case, so one AppCode value can match here and miss there.
            if (Model.GlobalVar.AppCode.ToLower() == Model.ProductInfo.ehopYYT6_DB_Name.ToLower())
            {
                // For this product only the listed oper_des values qualify. All other products
                // accept any oper_des except the single excluded rebate description.
                strSql.Append(@" and a.oper_des in (
                                    '储值卡充值',
                                    '储值卡反充值',
                                    '储值卡金额返还',
                                    '储值卡批量充值',
                                    '储值卡-专项充值',
                                    '储值卡-专项赠送充值',
                                    '储值卡-专项金额返还'
                                ) ");
            }
            else
            { strSql.Append(" and a.oper_des <>'充值赠送金额返利' "); }
            if (!string.IsNullOrEmpty(point))
            {
                strSql.Append(" and a.flow_id>@point ");
            }
            strSql.Append(" and v.card_status = '0' ");
            strSql.Append(" and a.ope_date >= @beginTitem and a.ope_date <= @endTitem ");
            // A recharge qualifies if its flow_no has a row in t_rm_payflow, or if the message
            // flow_no starts with 'VG'. Either one is enough.
            strSql.Append(" and (exists(select 1 from t_rm_payflow where flow_no=a.flow_no) or left(b.flow_no,2)='VG') ");
            // DATEDIFF(hh, ...) counts hour boundaries crossed, not elapsed hours. Example:
            // ope_date 10:59 and now 13:01 gives 3, so the row passes when allsalehh is 3 or more,
            // though only about two hours have passed.
            strSql.Append("  and datediff( hh, a.ope_date, GETDATE())<=@allsalehh ");
            strSql.Append("and b.oper_type='4' and b.send_flag='0' ");
            // For the four listed products the message amounts must equal the savelist amounts.
            // savelist_amt must match consum_amt and flow_amt must match real_amt, so a message
            // whose amounts differ from its recharge is left out.
            if (Model.GlobalVar.AppCode == Model.ProductInfo.ehopYYT6_DB_Name
                  || Model.GlobalVar.AppCode == Model.ProductInfo.ehopESHOP5_DB_Name || Model.GlobalVar.AppCode == Model.ProductInfo.ehopEWEIGHT5_DB_Name || Model.GlobalVar.AppCode == Model.ProductInfo.eShopXN6_DB_Name)
            {
                strSql.Append(" and a.consum_amt=b.savelist_amt and a.real_amt=b.flow_amt ");
            }
            // Rows are ordered by the savelist flow_id, which is also the column the @point bound
            // applies to.
            strSql.Append(" order by a.flow_id");
            return strSql.ToString();

        }
        #endregion
        //集次卡
        #region 集次卡充值通知

        public System.Data.DataTable GetjiciSave(string beginTitem, string endTitem, int allsalehh)
        {

            // Returns pending punch-card recharge rows within the date range and hour window. The
            // breakpoint comes from t_rm_vip_stored with argument "0". Which SQL runs depends on
            // the product check inside getjiciSaveSql.
            string littleId = getBreakpo("t_rm_vip_stored", "0");
            DataTable dt = new DataTable();
            ModSqlExecute sqlExecute = new ModSqlExecute();
            SqlParameter[] stringParms =   { 
                     new SqlParameter("@allsalehh", allsalehh),
                     new SqlParameter("@point", littleId),
                     new SqlParameter("@beginTitem", beginTitem ?? ""),
                     new SqlParameter("@endTitem", endTitem ?? "")
            };
            sqlExecute.Add(new SqlTranParm { strSql = getjiciSaveSql(beginTitem, endTitem, allsalehh, littleId), Parm = stringParms });
            dt = sqlExecute.SelectData();

            return dt;
        }
        //集次卡包充值通知
        public System.Data.DataTable GetJiciPackageSave(string beginTitem, string endTitem, int allsalehh)
        {
            // Same flow for package recharges, with the breakpoint from t_rm_vip_stored_package
            // and getJiciPackageSaveSql as the builder.
            string littleId = getBreakpo("t_rm_vip_stored_package", "0");
            DataTable dt = new DataTable();
            ModSqlExecute sqlExecute = new ModSqlExecute();
            SqlParameter[] stringParms =   { 
                     new SqlParameter("@allsalehh", allsalehh),
                     new SqlParameter("@point", littleId),
                     new SqlParameter("@beginTitem", beginTitem ?? ""),
                     new SqlParameter("@endTitem", endTitem ?? "")
            };
            sqlExecute.Add(new SqlTranParm { strSql = getJiciPackageSaveSql(beginTitem, endTitem, allsalehh, littleId), Parm = stringParms });
            dt = sqlExecute.SelectData();

            return dt;
        }
        //会员方案取得积分和储值
        /// <summary>
        /// 获取待发送的会员方案取得积分和储值消息
        /// </summary>
        /// <param name="beginTitem">开始时间</param>
        /// <param name="endTitem">结束时间</param>
        /// <param name="allsalehh">有效小时数</param>
        /// <returns></returns>
        public System.Data.DataTable GetVipFaPlanList(string beginTitem, string endTitem, int allsalehh)
        {
            // Selects pending oper_type 'Z' messages no older than allsalehh hour boundaries. LEFT
            // JOIN keeps a message even when no member matches its card_id, so card_no, mobile and
            // vip_name can come back null. len(card_id) > 0 drops null card_id values and, because
            // LEN ignores trailing blanks, all-blank ones too. No ORDER BY is given, so row order
            // is not fixed.
            string strSql = " select " +
                        "t_rm_vip_info.card_id,t_rm_vip_info.card_no,t_rm_vip_info.mobile,t_rm_vip_info.vip_name," +
                        "mess_t_vip_message.flow_amt,mess_t_vip_message.flow_id" +
                        " from mess_t_vip_message left join t_rm_vip_info on mess_t_vip_message.card_id = t_rm_vip_info.card_id  " +
                        "where oper_type='Z' and send_flag='0' and len(mess_t_vip_message.card_id)>0  and datediff( hh, mess_t_vip_message.oper_date, GETDATE())<=@allsalehh ";
            System.Data.DataTable dt = new System.Data.DataTable();
            // Only @allsalehh is bound. beginTitem and endTitem do not reach this query.
            ModSqlExecute sqlExecute = new ModSqlExecute();
            SqlParameter[] stringParms =   { 
                     new SqlParameter("@allsalehh", allsalehh)
            };
            sqlExecute.Add(new SqlTranParm { strSql = strSql, Parm = stringParms });
            dt = sqlExecute.SelectData();
            return dt;
        }
        //更新消息包
        /// <summary>
        /// 更新一条Message表的发送结果，方便二次发送
        /// </summary>
        /// <param name="flowid">流水号</param>
        /// <param name="content">内容</param>
        /// <param name="sendflage">短信发送标识 1成功，2失败</param>
        /// <param name="sendwxflage">微信发送标识 1成功，2失败</param>
        /// <param name="palnno">方案号</param>
        /// <returns></returns>
        public bool Updatemess_t_vip_message(string flowid, string content, string sendflage, string sendwxflage, string palnno = "")
        {
            // All five parameters are always bound, whether or not the SQL text refers to them.
            ModSqlExecute sqlExecute = new ModSqlExecute();
            SqlParameter[] stringParms =   { 
                     new SqlParameter("@flowid", flowid),
                     new SqlParameter("@content", content),
                     new SqlParameter("@sendflage", sendflage),
                     new SqlParameter("@sendwxflage", sendwxflage),
                     new SqlParameter("@palnno", palnno)
            };
            // mess and send_flag are always overwritten. Per the parameter notes, send_flag '1'
            // means sent and '2' means failed; the selects in this class pick up only '0'.
            StringBuilder sb = new StringBuilder("update mess_t_vip_message set mess=@content ,send_flag=@sendflage ");
            // An empty sendwxflage leaves send_flag_wx as stored, and an empty palnno leaves
            // plan_no as stored. Each is set only when the caller passes a value.
            if (!string.IsNullOrEmpty(sendwxflage))
            {
                sb.Append(",send_flag_wx=@sendwxflage ");
            }
            if (!string.IsNullOrEmpty(palnno))
            {
                sb.Append(",plan_no=@palnno ");
            }
            // flow_id is the only key, so exactly the rows with that flow_id change. Zero matching
            // rows still make a valid statement.
            sb.Append("where flow_id=@flowid ");
            sqlExecute.Add(new SqlTranParm { strSql = sb.ToString(), Parm = stringParms });


            bool IsSucce = false;
            IsSucce = sqlExecute.SubmitChanges();
            return IsSucce;
        }
        /// <summary>
        /// 更新一条发送计划的信息
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="flow_id"></param>
        /// <returns></returns>
        public bool UpdateVipFaPlanMessage(string cardId,string flow_id)
        {
            // Marks one 'Z' plan message as sent by setting send_flag to '1'. Both card_id and
            // flow_id must match. A null argument becomes an empty string, which matches only rows
            // actually holding an empty value.
            ModSqlExecute sqlExecute = new ModSqlExecute();
            SqlParameter[] stringParms =   { 
                     new SqlParameter("@cardId", cardId ?? ""),
                     new SqlParameter("@flow_id", flow_id ?? "")
            };
            sqlExecute.Add(new SqlTranParm { strSql = " update mess_t_vip_message set send_flag = '1' where card_id = @cardId and flow_id=@flow_id", Parm = stringParms });

            bool IsSucce = false;
            IsSucce = sqlExecute.SubmitChanges();
            return IsSucce;
        }
        /// <summary>
        /// 获取满足条件的集次卡充值SQL
        /// </summary>
        /// <returns>Model.Vip_infoInfo</returns>
        private string getjiciSaveSql(string beginTitem, string endTitem, int allsalehh, string point)
        {
            // The default query reads t_rm_vip_stored directly with approve_flag '1', the date
            // range and the hour window. It does not use @point or look at the message queue. Its
            // flow_no is the stored sheet number.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(@" SELECT b.sheet_no AS flow_no, tel_no AS mobile,cust_no as card_id,cust_name as vip_name,oper_date FROM
                            t_rm_vip_stored B                            
                            WHERE 1=1 ");
            strSql.Append(" and approve_flag='1' ");
            strSql.Append(" and b.oper_date >= @beginTitem and b.oper_date <= @endTitem ");
            strSql.Append(" and datediff( hh, b.oper_date, GETDATE())<=@allsalehh");
            // The product list mixes exact-case comparisons with one lowercased comparison. For
            // any match the default SQL is discarded and replaced with a queue-based query.
            if (Model.GlobalVar.AppCode == Model.ProductInfo.ehopYYT6_DB_Name || Model.GlobalVar.AppCode == Model.ProductInfo.ehopEWEIGHT5_DB_Name || Model.GlobalVar.AppCode == Model.ProductInfo.ehopESHOP5_DB_Name || Model.GlobalVar.AppCode == Model.ProductInfo.ehopEBEAUTY5_DB_Name || Model.GlobalVar.AppCode == Model.ProductInfo.ehopFS5_DB_Name || Model.GlobalVar.AppCode == Model.EProducts.eBeauty5_5.ToString() || Model.GlobalVar.AppCode.ToLower() == Model.ProductInfo.eShopXN6_DB_Name.ToLower())
            {
                // Clear empties the builder so the replacement query does not follow the default
                // text.
                strSql.Clear();
                // The replacement starts from pending oper_type 'C' messages. It inner-joins the
                // member, branch, stored sheet (by flow_no = sheet_no) and service info, so a
                // message missing any of these rows is not returned. valid_date is returned twice,
                // the second time as expire_date.
                strSql.Append("select distinct A.flow_id, A.flow_no,B.mobile,B.card_id,B.vip_name,a.oper_date,C.branch_name,D.valid_date , ");
                strSql.Append("E.server_name,D.valid_date as expire_date ");
                strSql.Append(" from mess_t_vip_message A inner join t_rm_vip_info B ");
                strSql.Append("on A.card_id=B.card_id inner join t_bd_branch_info C ON A.branch_no=C.branch_no ");
                strSql.Append("INNER JOIN t_rm_vip_stored D ON A.flow_no=D.sheet_no INNER JOIN t_rm_vip_storedinfo E ");
                strSql.Append("ON D.server_no=E.server_no ");
                strSql.Append("where D.approve_flag='1' ");
                // The breakpoint applies to the message flow_id here, unlike the savelist query,
                // which bounds the savelist flow_id.
                if (!string.IsNullOrEmpty(point))
                {
                    strSql.Append(" and A.flow_id>@point ");
                }
                strSql.Append(" and D.oper_date >= @beginTitem and D.oper_date <= @endTitem ");
                strSql.Append(" and A.oper_type='C'");
                strSql.Append(" and datediff( hh, D.oper_date, GETDATE())<=@allsalehh and A.send_flag='0' order by A.flow_id");
            }
            return strSql.ToString();
        }
        /// <summary>
        /// Selects pending oper_type 'A' package messages whose package sheet is approved and
        /// inside the date range and hour window. Each package is joined to every one of its detail
        /// rows. A package with three services therefore returns three rows with the same flow_id,
        /// one per server_name, because no DISTINCT is applied.
        /// </summary>
        private string getJiciPackageSaveSql(string beginTitem, string endTitem, int allsalehh, string point)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.Append("select A.flow_id,A.flow_no,B.mobile,B.card_id,B.vip_name,A.oper_date ,dt.default_valid_date,st.server_name ");
            strSql.Append("from mess_t_vip_message A inner join t_rm_vip_info B ON A.card_id=B.card_id ");
            strSql.Append("inner join t_rm_vip_stored_package C ON C.sheet_no=A.flow_no inner join t_rm_vip_packageinfo_detail dt on c.package_no=dt.package_no ");
            strSql.Append(" inner join t_rm_vip_storedinfo st on dt.server_no=st.server_no ");
            strSql.Append("WHERE C.approve_flag='1' ");
            strSql.Append("and C.oper_date >= @beginTitem and C.oper_date <= @endTitem ");
            strSql.Append("and A.oper_type='A'");
            strSql.Append(" and datediff( hh, C.oper_date, GETDATE())<=@allsalehh and A.send_flag='0'  ");
            // The optional @point bound is appended after the send_flag condition and before ORDER
            // BY, so it joins the WHERE clause with AND.
            if (!string.IsNullOrEmpty(point))
            {
                strSql.Append(" and A.flow_id>@point ");
            }
            strSql.Append(" ORDER BY  A.flow_id ");
            return strSql.ToString();
        }
        /// <summary>
        /// 判断会员是否已经关注
        /// </summary>
        /// <param name="cardId"></param>
        /// <returns></returns>
        public bool IsOpenID(string cardId)
        {
            object count;
            // ISNULL turns a null openid into an empty string. A member whose openid is null or
            // empty therefore reads as not followed.
            string sql = "select ISNULL(openid,'') from t_rm_vip_info where card_id=@cardId ";
            count = DBHelper.GetScalar(sql.ToString(), new SqlParameter[] { new SqlParameter("@cardId", cardId ?? "") });
            // Returns true only when the scalar converts to a non-empty string.
            if (System.Convert.ToString(count) != "") { return true; } else { return false; };
        }
       
        #endregion

        /// <summary>
        /// 根据积分查询会员信息
        /// </summary>
        /// <param name="score">积分</param>
        /// <returns>DataTable</returns>
        public System.Data.DataTable GetVipSaveScore(int score)
        {
            // Runs the query from getVipSaveSql with no parameters and returns its table. The
            // score argument is passed on to the builder.
            DataTable dt = new DataTable();
            ModSqlExecute sqlExecute = new ModSqlExecute();
            sqlExecute.Add(new SqlTranParm { strSql = getVipSaveSql(score), Parm = null });
            dt = sqlExecute.SelectData();
            return dt;
        }

        /// <summary>
        /// 更新消息表的发送标识
        /// </summary>
        /// <param name="flow_id">流水号</param>
        /// <param name="status">发送标识</param>
        /// <param name="content">内容</param>
        /// <returns>bool</returns>
        public bool UpdateMess_t_vip_message(string flow_id, string status, string content)
        {
            // Sets send_flag and mess by flow_id alone, with no card_id check. Unlike the
            // card-keyed updates, the arguments are bound without replacing null with an empty
            // string.
            string sql = "UPDATE mess_t_vip_message SET send_flag=@status,mess=@mess WHERE flow_id=@flow_id ";
            SqlParameter[] parms = {
                 new SqlParameter("@status", status),
                 new SqlParameter("@flow_id", flow_id),
                 new SqlParameter("@mess", content)
            };
            ModSqlExecute sqlExecute = new ModSqlExecute();
            sqlExecute.Add(new SqlTranParm { strSql = sql, Parm = parms });
            bool IsSucc = sqlExecute.SubmitChanges();
            return IsSucc;

        }

        /// <summary>
        /// 获取储值金额满足条件的的增加金额的数据
        /// </summary>
        /// <returns>Model.Vip_infoInfo</returns>
        private string getVipSaveSql(int score)
        {
            // Selects pending oper_type 'D' messages for active members, with residual_amt from
            // the member row. The inner join to t_rm_vip_type drops members whose card_type has no
            // matching type_id row.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  distinct ms.flow_id,select_flag = '0',v.card_id,v.card_no,v.vip_name,v.vip_tel,v.social_id,");
            strSql.Append("v.mobile,v.vip_add,v.live_place,v.residual_amt ");
            strSql.Append(" from t_rm_vip_info v inner join t_rm_vip_type tp on v.card_type=tp.type_id ");
            strSql.Append(" inner join mess_t_vip_message ms on v.card_id=ms.card_id ");
            strSql.Append("where v.card_status='0' and ms.send_flag='0' and ms.oper_type='D' order by ms.flow_id ");

            return strSql.ToString();
        }



        /// <summary>
        /// 获取新开卡信息
        /// </summary>
        /// <returns></returns>
        /// 
        public System.Data.DataTable GetVipNewCard()
        {
            StringBuilder strSql = new StringBuilder();
            // Selects pending oper_type '8' messages joined to members by an implicit join in the
            // WHERE clause. There is no time window and no ORDER BY, so every unsent row is
            // returned in no fixed order.
            string sql = "select b.flow_id,b.card_id,a.card_no,a.vip_name,a.mobile,b.oper_date from mess_t_vip_message b,t_rm_vip_info a where b.card_id=a.card_id and oper_type = '8' and send_flag='0'  ";

            DataTable dt = new DataTable();
            ModSqlExecute sqlExecute = new ModSqlExecute();
            sqlExecute.Add(new SqlTranParm { strSql = sql, Parm = null });
            dt = sqlExecute.SelectData();

            return dt;
        }
        /// <summary>
        /// 获取赠送优惠券信息
        /// </summary>
        /// <returns></returns>
        /// 
        public System.Data.DataTable GetVipGift(int allsalehh)
        {
            StringBuilder strSql = new StringBuilder();
            // Selects pending oper_type '3' messages whose oper_date is within allsalehh hour
            // boundaries of now. giv_acc_num is unqualified, so it comes from whichever of the two
            // tables has that column.
            string sql = "select b.flow_id,b.card_id,a.card_no,a.vip_name,a.mobile,giv_acc_num from mess_t_vip_message b,t_rm_vip_info a where b.card_id=a.card_id and oper_type = '3' and send_flag='0' and datediff( hh, b.oper_date, GETDATE())<=@allsalehh ";
            DataTable dt = new DataTable();
            ModSqlExecute sqlExecute = new ModSqlExecute();
            SqlParameter[] parms = {
                 new SqlParameter("@allsalehh", allsalehh)
            };
            sqlExecute.Add(new SqlTranParm { strSql = sql, Parm = parms });
            dt = sqlExecute.SelectData();

            return dt;
        }

        /// <summary>
        /// 获取发送短信需要的数据
        /// </summary>
        /// <returns>Model.ehop_config_infoInfo</returns>
        public System.Data.DataTable GetMessageInfo()
        {
            // Returns a single-row table of messaging settings read from t_sys_system. It takes no
            // parameters.
            DataTable dt = new DataTable();
            ModSqlExecute sqlExecute = new ModSqlExecute();
            sqlExecute.Add(new SqlTranParm { strSql = getObjpoDataListSql3(), Parm = null });
            dt = sqlExecute.SelectData();
            return dt;

        }

        /// <summary>
        /// 获取发送短信需要的数据
        /// </summary>
        /// <returns>Model.ehop_config_infoInfo</returns>
        private string getObjpoDataListSql3()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" SELECT                                                                                                        ");
            // Each column is a scalar subquery matched on trimmed, uppercased sys_var_id, so case
            // and surrounding spaces in the stored key do not matter. A missing key yields NULL in
            // that column. Two rows matching one key make SQL Server raise a subquery error
            // instead of returning a row.
            strSql.Append("(SELECT sys_var_value FROM t_sys_system WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'mess_supplier' ) ) ))  as 'mess_supplier' ,");
            strSql.Append("(SELECT sys_var_value FROM t_sys_system WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'link_net_ref' ) ) ) ) as 'link_net_ref' ,");
            strSql.Append("(SELECT sys_var_value FROM t_sys_system WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'link_net_user' ) ) )) as 'link_net_user' ,");
            strSql.Append("(SELECT sys_var_value FROM t_sys_system WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'link_net_pass' ) ) )) as 'link_net_pass' , ");
            strSql.Append("(SELECT sys_var_value FROM t_sys_system WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'link_net_id' ) ) )) as 'link_net_id' , ");
            strSql.Append("(SELECT sys_var_value FROM t_sys_system WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'link_net_messname' ) ) )) as 'link_net_messname' ");
            return strSql.ToString();
        }

        /// <summary>
        /// 更新短信信息状态
        /// </summary>
        /// <param name="cardId">CardId</param>
        /// <param name="flowId">FlowId</param>
        public bool UpdateStatus1(string cardId, string flowId, string content)
        {
            // Delegates unchanged to the private UpdateStatus, which marks the row sent and stores
            // the text.
            return UpdateStatus(cardId, flowId, content);
        }

        /// <summary>
        /// 更新短信信息状态
        /// </summary>
        /// <param name="cardId">CardId</param>
        /// <param name="flowId">FlowId</param>
        public bool UpdateMessStatus(string cardId, string flowId, string content, string send_flag_wx)
        {
            ModSqlExecute sqlExecute = new ModSqlExecute();
            SqlParameter[] stringParms =   { 
                     new SqlParameter("@content", content ?? ""),
                     new SqlParameter("@send_flag_wx", send_flag_wx ?? ""),
                     new SqlParameter("@cardId", cardId ?? ""),
                     new SqlParameter("@flowId", flowId ?? "")
            };
            // Marks the row sent with send_flag '1' and stores both the text and the given
            // send_flag_wx. The row must match card_id and flow_id, and null arguments are bound
            // as empty strings.
            sqlExecute.Add(new SqlTranParm { strSql = "update mess_t_vip_message set send_flag = '1' , mess=@content, send_flag_wx=@send_flag_wx  where card_id = @cardId and flow_id=@flowId ", Parm = stringParms });

            bool IsSucce = false;
            IsSucce = sqlExecute.SubmitChanges();
            return IsSucce;
        }
        /// <summary>
        /// 更新短信信息状态
        /// </summary>
        /// <param name="flowid">流水号</param>
        /// <param name="status">发送标识</param>
        /// <param name="content">内容</param>
        public bool UppdateVip_messStatus(string flowid, string status, string content)
        {
            ModSqlExecute sqlExecute = new ModSqlExecute();
            SqlParameter[] stringParms =   { 
                     new SqlParameter("@flowid", flowid),
                     new SqlParameter("@status", status),
                     new SqlParameter("@content", content)             
            };
            // Writes any status and text by flow_id alone. Nulls are not replaced here.
            sqlExecute.Add(new SqlTranParm { strSql = "update mess_t_vip_message set send_flag = @status , mess=@content  where flow_id=@flowid ", Parm = stringParms });

            bool IsSucce = false;
            IsSucce = sqlExecute.SubmitChanges();
            return IsSucce;
        }

        /// <summary>
        /// 更新短信信息状态
        /// </summary>
        /// <param name="cardId">CardId</param>
        /// <param name="flow_id">FlowId</param>
        private bool UpdateStatus(string cardId, string flow_id, string content)
        {
            ModSqlExecute sqlExecute = new ModSqlExecute();
            SqlParameter[] stringParms =   { 
                     new SqlParameter("@content", content ?? ""),
                     new SqlParameter("@cardId", cardId ?? ""),
                     new SqlParameter("@flow_id", flow_id ?? "")
            };
            // Fixed send_flag '1' together with mess. The row must match both card_id and flow_id.
            sqlExecute.Add(new SqlTranParm { strSql = "update mess_t_vip_message set send_flag = '1' , mess=@content  where card_id = @cardId and flow_id=@flow_id ", Parm = stringParms });

            bool IsSucce = false;
            IsSucce = sqlExecute.SubmitChanges();
            return IsSucce;
        }
        /// <summary>
        /// 更新储值记录的完成标识
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="flowId"></param>
        /// <returns></returns>
        public bool UpdateStatus2(string cardId, string flowId)
        {
            ModSqlExecute sqlExecute = new ModSqlExecute();
            SqlParameter[] stringParms =   { 
                     new SqlParameter("@cardId", cardId ?? ""),
                     new SqlParameter("@flowId", flowId ?? "")
            };
            // Updates t_rm_vip_savelist, not the message queue. It sets com_flag to '1' on the
            // savelist row with that card and savelist flow_id, the flow_id column returned by
            // getCardSaveSql rather than msflowid.
            sqlExecute.Add(new SqlTranParm { strSql = "update t_rm_vip_savelist set com_flag = '1' where card_id = @cardId and flow_id=@flowId", Parm = stringParms });

            bool IsSucce = false;
            IsSucce = sqlExecute.SubmitChanges();
            return IsSucce;
        }

        /// <summary>
        /// 新增优惠券发送情况
        /// </summary>
        /// <param name="cardId"></param>
        /// <returns></returns>
        public bool InsertNewGiftGrant(string cardId, string flowNo, string flow_amt)
        {
            ModSqlExecute sqlExecute = new ModSqlExecute();
            SqlParameter[] stringParms =   { 
                     new SqlParameter("@cardId", cardId ?? ""),
                     new SqlParameter("@flowNo", flowNo ?? ""),
                     new SqlParameter("@flow_amt", flow_amt ?? "")
            };
            // string.Format puts "G" into both placeholders, so mess_type and oper_type are both
            // 'G'. send_flag '1' records the row as already sent. oper_date is set by the server
            // and branch_no is fixed at '0000'.
            sqlExecute.Add(new SqlTranParm { strSql = string.Format("Insert into mess_t_vip_message(mess_type,send_flag,oper_date,branch_no,card_id,oper_type,flow_no,flow_amt)values('{0}','1',GETDATE(),'0000',@cardId,'{0}',@flowNo,@flow_amt)", "G"), Parm = stringParms });
            bool IsSucce = false;
            IsSucce = sqlExecute.SubmitChanges();
            return IsSucce;
        }
        /// <summary>
        /// 新增优惠券发送情况（微信）
        /// </summary>
        /// <param name="cardId"></param>
        /// <returns></returns>
        public bool InsertNewGiftGrantWX(string cardId, string flowNo, string flow_amt)
        {
            ModSqlExecute sqlExecute = new ModSqlExecute();
            SqlParameter[] stringParms =   { 
                     new SqlParameter("@cardId", cardId ?? ""),
                     new SqlParameter("@flowNo", flowNo ?? ""),
                     new SqlParameter("@flow_amt", flow_amt ?? "")
            };
            // Same row as InsertNewGiftGrant except send_flag is '0', so the 'G' row stays marked
            // as unsent.
            sqlExecute.Add(new SqlTranParm { strSql = string.Format("Insert into mess_t_vip_message(mess_type,send_flag,oper_date,branch_no,card_id,oper_type,flow_no,flow_amt)values('{0}','0',GETDATE(),'0000',@cardId,'{0}',@flowNo,@flow_amt)", "G"), Parm = stringParms });
            bool IsSucce = false;
            IsSucce = sqlExecute.SubmitChanges();
            return IsSucce;
        }

        /// <summary>
        /// 新增会员生日提醒发送情况
        /// </summary>
        /// <param name="cardId"></param>
        /// <returns></returns>
        public bool InsertNewVipBirthday(string cardId,string sendYear,string operType)
        {
            ModSqlExecute sqlExecute = new ModSqlExecute();
            SqlParameter[] stringParms =   { 
                     new SqlParameter("@operType", operType ?? ""),
                     new SqlParameter("@cardId", cardId ?? ""),
                     new SqlParameter("@sendYear", sendYear ?? "")
            };
            // Records a birthday notice as already sent (send_flag '1'). The send_year stored here
            // is what GetVipBirthdaySendYear counts to decide whether a notice has already gone
            // out.
            sqlExecute.Add(new SqlTranParm { strSql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag ,branch_no ,card_id,send_year) values('2',@operType,'1','0000',@cardId,@sendYear)", Parm = stringParms });
            bool IsSucce = false;
            IsSucce = sqlExecute.SubmitChanges();
            return IsSucce;

        }
        public bool InsertNewPlusVipBirthday(string cardId,string sendYear,string operType)
        {
            ModSqlExecute sqlExecute = new ModSqlExecute();
            SqlParameter[] stringParms =   { 
                     new SqlParameter("@operType", operType ?? ""),
                     new SqlParameter("@cardId", cardId ?? ""),
                     new SqlParameter("@sendYear", sendYear ?? "")
            };
            // Like InsertNewVipBirthday but also sets send_flag_wx to '2' while send_flag is '1'.
            sqlExecute.Add(new SqlTranParm { strSql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag,send_flag_wx,branch_no ,card_id,send_year) values('2',@operType,'1','2','0000',@cardId,@sendYear)", Parm = stringParms });
            bool IsSucce = false;
            IsSucce = sqlExecute.SubmitChanges();
            return IsSucce;

        }
        #region 提升策略
        public bool InsertJugleWX(string cardId, string operType, string mess)
        {
            ModSqlExecute sqlExecute = new ModSqlExecute();
            string strSql = "";
            // Queues a message with caller text and send_flag '0', branch fixed at '0000'. The
            // overload below takes the branch from the caller.
            strSql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag,branch_no ,card_id,mess) values('2',@operType,'0','0000',@cardId,@mess)";
            SqlParameter[] stringParms =   { 
                     new SqlParameter("@operType", operType ?? ""),
                     new SqlParameter("@cardId", cardId ?? ""),
                     new SqlParameter("@mess", mess ?? "")
            };
            sqlExecute.Add(new SqlTranParm { strSql = strSql, Parm = stringParms });
            bool IsSucce = false;
            IsSucce = sqlExecute.SubmitChanges();
            return IsSucce;

        }
        public bool InsertJugleWX(string cardId, string operType, string mess,string branchNo)
        {
            ModSqlExecute sqlExecute = new ModSqlExecute();
            string strSql = "";
            // Same insert with branch_no taken from branchNo; a null branchNo is stored as an
            // empty string.
            strSql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag,branch_no ,card_id,mess) values('2',@operType,'0',@branchNo,@cardId,@mess)";
            SqlParameter[] stringParms =   { 
                     new SqlParameter("@operType", operType ?? ""),
                     new SqlParameter("@branchNo", branchNo ?? ""),
                     new SqlParameter("@cardId", cardId ?? ""),
                     new SqlParameter("@mess", mess ?? "")
            };
            sqlExecute.Add(new SqlTranParm { strSql = strSql, Parm = stringParms });
            bool IsSucce = false;
            IsSucce = sqlExecute.SubmitChanges();
            return IsSucce;

        }
        #endregion
        /// <summary>
        /// 新增会员生日提醒发送情况(店短信)
        /// </summary>
        /// <param name="cardId"></param>
        /// <returns></returns>
        public bool InsertNewVipBirthdayWx(string cardId, string sendYear, string operType)
        {
            ModSqlExecute sqlExecute = new ModSqlExecute();
            SqlParameter[] stringParms =   { 
                     new SqlParameter("@operType", operType ?? ""),
                     new SqlParameter("@cardId", cardId ?? ""),
                     new SqlParameter("@sendYear", sendYear ?? "")
            };
            // Birthday row with send_flag '0' and no send_flag_wx value, so it stays marked as
            // unsent. send_year is recorded as in the sent variant.
            sqlExecute.Add(new SqlTranParm { strSql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag ,branch_no ,card_id,send_year) values('2',@operType,'0','0000',@cardId,@sendYear)", Parm = stringParms });
            bool IsSucce = false;
            IsSucce = sqlExecute.SubmitChanges();
            return IsSucce;
        }
      /// <summary>
      /// 新增会员生日提醒发送情况(微信)
      /// </summary>
      /// <param name="cardId"></param>
      /// <param name="sendYear"></param>
      /// <param name="operType"></param>
      /// <returns></returns>
        public bool InsertNewPlusVipBirthdayWx(string cardId, string sendYear, string operType)
        {
            ModSqlExecute sqlExecute = new ModSqlExecute();
            SqlParameter[] stringParms =   { 
                     new SqlParameter("@operType", operType ?? ""),
                     new SqlParameter("@cardId", cardId ?? ""),
                     new SqlParameter("@sendYear", sendYear ?? "")
            };
            // Sets send_flag to '2' and send_flag_wx to '0', the reverse of
            // InsertNewPlusVipBirthday.
            sqlExecute.Add(new SqlTranParm { strSql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag,send_flag_wx,branch_no ,card_id,send_year) values('2',@operType,'2','0','0000',@cardId,@sendYear)", Parm = stringParms });
            bool IsSucce = false;
            IsSucce = sqlExecute.SubmitChanges();
            return IsSucce;

        }
        /// <summary>
        /// 插入或更新会员本月可用积分
        /// </summary>
        /// <param name="cardId">会员卡Id</param>
        /// <returns>bool</returns>
        public bool InsertNewVipScore(string cardId, string type, int score)
        {
            ModSqlExecute sqlExecute = new ModSqlExecute();
            string sql = "";
            SqlParameter[] countParms = {
                 new SqlParameter("@type", type ?? ""),
                 new SqlParameter("@cardId", cardId ?? "")
            };
            // Counts existing rows for this oper_type and card before writing. The count decides
            // between updating and inserting, so each card normally keeps one row per type.
            int c = Convert.ToInt32(DBHelper.GetScalar("select count(1) from mess_t_vip_message where oper_type=@type and card_id=@cardId", countParms));
            // When rows exist, every row for that card and type gets the new acc_num. Example:
            // score 120 writes acc_num='120'. The insert branch adds a row with send_flag '1' and
            // the same quoted number.
            if (c > 0)
                sql = "update  mess_t_vip_message set acc_num='" + score + "' where card_id = @cardId and oper_type=@type";
            else
                sql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag ,branch_no ,card_id,acc_num) values('2',@type,'1','0000',@cardId,'" + score + "')";
            // A new parameter array is built for the write rather than reusing countParms; it
            // holds the same type and cardId values.
            SqlParameter[] stringParms =   { 
                     new SqlParameter("@type", type ?? ""),
                     new SqlParameter("@cardId", cardId ?? "")
            };
            sqlExecute.Add(new SqlTranParm { strSql = sql, Parm = stringParms });
            bool IsSucce = false;
            IsSucce = sqlExecute.SubmitChanges();
            return IsSucce;
        }
        /// <summary>
        /// 插入会员本月可用积分
        /// </summary>
        /// <param name="cardId">会员卡Id</param>
        /// <returns>bool</returns>
        public bool InsertNewVipScoreWx(string cardId, string type, int score)
        {
            ModSqlExecute sqlExecute = new ModSqlExecute();
            string sql = "";
            // Always inserts, even if a row for this card and type already exists. send_flag '0'
            // leaves the row marked as unsent.
            sql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag ,branch_no ,card_id,acc_num) values('2',@type,'0','0000',@cardId,'" + score + "')";
            SqlParameter[] stringParms =   { 
                     new SqlParameter("@type", type ?? ""),
                     new SqlParameter("@cardId", cardId ?? "")
            };
            sqlExecute.Add(new SqlTranParm { strSql = sql, Parm = stringParms });
            bool IsSucce = false;
            IsSucce = sqlExecute.SubmitChanges();
            return IsSucce;
        }
        /// <summary>
        /// 新增会员上月可用积分发送情况
        /// </summary>
        /// <param name="cardId"></param>
        /// <returns></returns>
        public bool InsertCardIdScore(string cardId, string type)
        {
            ModSqlExecute sqlExecute = new ModSqlExecute();
            SqlParameter[] stringParms =   { 
                     new SqlParameter("@type", type ?? ""),
                     new SqlParameter("@cardId", cardId ?? "")
            };
            // Inserts a marker row with send_flag '1' and no acc_num. It records that this card
            // and type were handled.
            sqlExecute.Add(new SqlTranParm { strSql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag ,branch_no ,card_id) values('2',@type,'1','0000',@cardId)", Parm = stringParms });
            bool IsSucce = false;
            IsSucce = sqlExecute.SubmitChanges();
            return IsSucce;

        }
        /// <summary>
        /// 查询是否已经发送
        /// </summary>
        /// <param name="cardId"></param>
        /// <returns></returns>
        public bool GetVipBirthdaySendYear(string cardId, string YearNow)
        {
            object count;
            string sql = "select count(1) from mess_t_vip_message where send_year=@YearNow";
            // cardId must not be null because Trim is called on it. An all-blank cardId leaves out
            // both the card and the oper_type '7' filter, so the count covers every row with that
            // send_year.
            if (cardId.Trim() != "")
            {
                sql = sql + " and  oper_type = '7' and card_id=@cardId";
            }
            SqlParameter[] parms = {
                 new SqlParameter("@YearNow", YearNow ?? ""),
                 new SqlParameter("@cardId", cardId)
            };
            count = DBHelper.GetScalar(sql.ToString(), parms);
            // Returns true when no matching row exists, meaning the notice has not been recorded
            // yet. Example: one stored row for this card, type '7' and year gives a count of 1 and
            // returns false.
            if (Convert.ToInt16(count) == 0) { return true; } else { return false; };
        }
        /// <summary>
        /// 查询是否已经发送店短信
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="YearNow"></param>
        /// <returns></returns>
        public bool GetPlusVipBirthdaySendYear(string cardId, string YearNow)
        {
            object count;
            string sql = "select count(1) from mess_t_vip_message where send_year=@YearNow";
            // Same shape as GetVipBirthdaySendYear, but the card filter goes with oper_type 'E'. A
            // blank cardId again counts every row of that send_year, whatever the type.
            if (cardId.Trim() != "")
            {
                sql = sql + " and  oper_type = 'E' and card_id=@cardId";
            }
            SqlParameter[] parms = {
                 new SqlParameter("@YearNow", YearNow ?? ""),
                 new SqlParameter("@cardId", cardId)
            };
            count = DBHelper.GetScalar(sql.ToString(), parms);
            // True means no row was found, so the caller may insert and send. Any count above zero
            // returns false.
            if (Convert.ToInt16(count) == 0) { return true; } else { return false; };
        }
    }
}
