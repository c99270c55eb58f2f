/*
 * Reads and writes the SQL Server message tables for VIP notices, sales summaries and the send
 * log. Most checks count rows in mess_t_vip_message for a card and flow or year and return true
 * only when the count is zero, meaning no matching record exists yet. The log methods fill a
 * Messageflow and insert it into t_ms_mess_flow, using the parameters from GetPara, through
 * ModSqlExecute.SubmitChanges. GetBranchSaleData picks one of two SQL builders by
 * GlobalVar.AppCode to total today's sales, cost and profit. The remainder-integral pair lists
 * unsent 'R' messages past a breakpoint and tests whether a score was already recorded for a card.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Model;
using DAL;

namespace BLL
{
    public partial class DataOfSqlServer
    {

        /// <summary>
        /// 发送消费赠送券
        /// </summary>
        public bool GetVipGift_Overdate(string cardId,string giftcert_no)
        {
            // Counts rows of oper_type 'T' with send_flag '1' for this card and flow number, then
            // returns true only for a zero count. Null arguments are sent as empty strings rather
            // than as nulls.
            Object response;
            // The 1=1 lets every later condition be appended with a leading "and" without a
            // special case for the first one.
            string SqlStr1 = "select count(1) from mess_t_vip_message where 1=1 ";
            string SqlStr = SqlStr1;
            SqlStr += " and  oper_type = 'T' and card_id=@card_id AND flow_no=@flow_no AND send_flag='1'  ";
            response = DBHelper.GetScalar(SqlStr.ToString(), new SqlParameter[] {
                new SqlParameter("@card_id", cardId ?? ""),
                new SqlParameter("@flow_no", giftcert_no ?? "")
            });
            if (Convert.ToInt16(response) == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// cardId must not be null because Trim is called on it. With a non-blank card the count
        /// covers only oper_type 'B' rows for that card in the year. With a blank card it counts
        /// every row of the year, whatever its type.
        /// </summary>
        public bool GetBabyBirthdaySendYear(string cardId, string YearNow)
        {

            Object response;
            string SqlStr = "select count(1) from mess_t_vip_message where send_year=@send_year";
            if (cardId.Trim() != "")
            {
                SqlStr += " and  oper_type = 'B' and card_id=@card_id";
            }

            response = DBHelper.GetScalar(SqlStr.ToString(), new SqlParameter[] {
                new SqlParameter("@send_year", YearNow ?? ""),
                new SqlParameter("@card_id", cardId)
            });
            if (Convert.ToInt16(response) == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Returns the acc_num column rather than a count. With a non-blank card it keeps 'J' rows
        /// whose acc_num equals the score, concatenated as a quoted literal, so a score of 500
        /// gives acc_num='500'. With a blank card there is no WHERE, so every row's acc_num comes
        /// back. cardId must be non-null for Trim.
        /// </summary>
        public DataTable GetVipSendScore(string cardId, int score)
        {
            string SqlStr = "select acc_num from mess_t_vip_message";
            if (cardId.Trim() != "")
            {
                SqlStr += " where  oper_type = 'J' and card_id=@card_id and acc_num='" + score + "'";
            }
            DataTable vipquery = new DataTable();
            ModSqlExecute PackMulti = new ModSqlExecute();
            PackMulti.Add(new SqlTranParm { strSql = SqlStr, Parm = new SqlParameter[] { new SqlParameter("@card_id", cardId) } });
            vipquery = PackMulti.SelectData();
            return vipquery;
        }

        /// <summary>
        /// 验证储值余额信息是否已发送
        /// </summary>
        public DataTable GetVipStoredAmt(string cardId, int score)
        {
            // TOP 1 without ORDER BY, so when several rows match, which one is returned is not
            // fixed. An empty table means the card has no 'D' row at or below the amount.
            string SqlStr = "select top 1 acc_num from mess_t_vip_message";
            
            if (cardId.Trim() != "")
            {
                // The comparison is <=, so for a score of 100 a stored 80 matches but a stored 120
                // does not.
                SqlStr += " where  oper_type = 'D' and card_id=@card_id and acc_num <= " + score + "";
            }
            DataTable vipquery = new DataTable();
            ModSqlExecute PackMulti = new ModSqlExecute();
            PackMulti.Add(new SqlTranParm { strSql = SqlStr, Parm = new SqlParameter[] { new SqlParameter("@card_id", cardId) } });
            vipquery = PackMulti.SelectData();
            return vipquery;
        }

        /// <summary>
        /// The four parameters are accepted but not used in the SQL; the period is always today by
        /// server time. Each branch-day row contributes so_amt + pos_amt - pos_ret_amt, so 100 + 50
        /// - 10 adds 140. All three sums are cast to decimal(16,2).
        /// </summary>
        private string GetBranchSaleData1(string beginDate, string endDate,
            string branch_no, string branchtype)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" select ");
            strSql.Append(" convert(decimal(16,2),sum( b.so_amt + b.pos_amt - b.pos_ret_amt )) as so_amt ,");
            strSql.Append(" convert(decimal(16,2),sum( b.avg_cost_amt)) as avg_cost_amt, ");
            strSql.Append(" convert(decimal(16,2),sum( b.avg_profit_amt)) as avg_profit_amt ");
            strSql.Append(" from t_da_jxc_daysum b ");
            strSql.Append(" where ");
            // Style 20 yields yyyy-mm-dd, so the string compare keeps only
            // today. Branch '0000' and rows with no movement are left out.
            strSql.Append(" CONVERT(varchar(10),b.oper_date,20) = CONVERT(varchar(10),getdate(),20)  and (b.pos_qty <> 0 or b.pos_ret_qty <> 0 or b.pos_send_qty <> 0 or b.so_qty<> 0 or b.so_amt<> 0) and b.branch_no <>'0000'  ");
            return strSql.ToString();
        }
        /// <summary>
        /// 该方法属于eshop专用
        /// </summary>
        private string GetBranchSaleData2(string beginDate, string endDate,
           string branch_no, string branchtype)
        {
            // Sums today's 'PT' flow rows, taking only the first ten characters of style 121, the
            // date part. Rows with sale_way 'B' are negated in every total. Items with supplier
            // flag 'A', or with no item row because of the left join, cost real_qty * cost_price
            // and keep the stored profit_amt. Other items split the amount by sup_rate: 200 at a
            // rate of 0.2 gives cost 160 and profit 40. Parameters are unused here too.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"SELECT convert(decimal(16,2),sum(case sale_way when 'B' then -1*t_im_flow.sheet_amt else t_im_flow.sheet_amt end )) as so_amt,
                            avg_cost_amt = convert(decimal(16,2),sum((case isnull(t_bd_item_info.item_sup_flag,'A') 
	                             when 'A' then (case sale_way when 'B' then (-1*real_qty* cost_price) else (real_qty* cost_price) end)
	                             else (case sale_way  when 'B' then -1*sheet_amt else sheet_amt end)*(1-isnull(t_bd_item_info.sup_rate,0)) end ))),---销售成本  
                            avg_profit_amt=convert(decimal(16,2),sum((case isnull(t_bd_item_info.item_sup_flag,'A') when 'A' then profit_amt  else (case sale_way  when 'B' then -1*sheet_amt else sheet_amt end)*isnull(t_bd_item_info.sup_rate,0)  end )))  ---毛利 
                            from t_im_flow 
                            left outer join t_bd_item_info on t_im_flow.item_no = t_bd_item_info.item_no
                            WHERE CONVERT(varchar(10),t_im_flow.oper_date,121) = CONVERT(varchar(10),getdate(),121)
                            and (t_im_flow.trans_no='PT')");
            return strSql.ToString();
        }
        /// <summary>
        /// 获取当日汇总信息
        /// </summary>
        public DataTable GetBranchSaleData(string beginDate, string endDate,
            string branch_no, string branchtype)
        {
            DataTable dt = new DataTable();
            ModSqlExecute PackMulti = new ModSqlExecute();
            // Only the exact code "eBeauty5" reads the daily summary table; any other code reads
            // the item flow. Parm is null because neither query has parameters. The result is one
            // row of sums, which SQL Server returns as NULLs when no row qualifies.
            if (GlobalVar.AppCode == "eBeauty5")
            {
                PackMulti.Add(new SqlTranParm { strSql = GetBranchSaleData1(beginDate, endDate, branch_no, branchtype), Parm = null });
            }
            else
            {
                PackMulti.Add(new SqlTranParm { strSql = GetBranchSaleData2(beginDate, endDate, branch_no, branchtype), Parm = null });
            }
            dt = PackMulti.SelectData();
            return dt;
        }

        /// <summary>
        /// 保存日志
        /// </summary>
        public void InsertLog(string content, string mobile, string memo, string cust_name)
        {
            // Fixes region "1" and oper_id "1001" and stamps both dates with the current time. The
            // row goes through InsertMessageSendLog, so it is stored with wx_flag '1'. The bool
            // result of the insert is discarded, so a failure is not reported to the caller.
            // Fields not set here keep whatever a new Messageflow holds.
            Messageflow messflow = new Messageflow();
            messflow.memo = memo;
            messflow.mess = content;
            messflow.mobile = mobile;
            messflow.send_date = Convert.ToDateTime(DateTime.Now);
            messflow.oper_date = Convert.ToDateTime(DateTime.Now);
            messflow.region = "1";
            messflow.cust_name = cust_name;
            messflow.oper_id = "1001";
            InsertMessageSendLog(messflow);
        }

        /// <summary>
        /// 保存日志
        /// </summary>
        public void InsertLog(string content, string mobile, string memo, string cust_name, string card_id)
        {
            // Same fields as the four-argument overload plus card_id, but it writes through
            // InsertMessageSendLogWx, whose insert has no wx_flag column. InsertLogWX below takes
            // the opposite route, so these names do not tell which path sets the flag.
            Messageflow messflow = new Messageflow();
            messflow.memo = memo;
            messflow.mess = content;
            messflow.mobile = mobile;
            messflow.send_date = Convert.ToDateTime(DateTime.Now);
            messflow.oper_date = Convert.ToDateTime(DateTime.Now);
            messflow.region = "1";
            messflow.cust_name = cust_name;
            messflow.oper_id = "1001";
            messflow.card_id = card_id;
            InsertMessageSendLogWx(messflow);
        }

        /// <summary>
        /// Pairs the SQL from InsertNewMessageLog with the twelve parameters from GetPara and
        /// submits them with TranType.Serve. Only SqlException is turned into false; any other
        /// exception reaches the caller.
        /// </summary>
        public bool InsertMessageSendLogWx(Messageflow model)
        {
            try
            {
                ModSqlExecute modSelect = new ModSqlExecute();

                SqlParameter[] parameters = GetPara(model);
                modSelect.Add(new SqlTranParm { strSql = this.InsertNewMessageLog(), Parm = parameters });
                return (modSelect.SubmitChanges(TranType.Serve));
            }
            catch (SqlException ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 保存微信日志
        /// </summary>
        public void InsertLogWX(string content, string mobile, string memo, string cust_name, string card_id)
        {
            // Builds the same Messageflow as the five-argument InsertLog but inserts through
            // InsertMessageSendLog, which writes wx_flag '1'.
            Messageflow messflow = new Messageflow();
            messflow.memo = memo;
            messflow.mess = content;
            messflow.mobile = mobile;
            messflow.send_date = Convert.ToDateTime(DateTime.Now);
            messflow.oper_date = Convert.ToDateTime(DateTime.Now);
            messflow.region = "1";
            messflow.cust_name = cust_name;
            messflow.oper_id = "1001";
            messflow.card_id = card_id;
            InsertMessageSendLog(messflow);
        }

        /// <summary>
        /// 保存消费日志
        /// </summary>
        public bool InsertMessageSendLog(Messageflow model)
        {
            // Only a SqlException becomes false; other exceptions propagate to the caller.
            try
            {
                ModSqlExecute modSelect = new ModSqlExecute();

                SqlParameter[] parameters = GetPara(model);

                StringBuilder strSql = new StringBuilder();
                // wx_flag is a literal '1' in the SQL, not a parameter, so the twelve parameters
                // from GetPara cover every other column and can be shared with the insert that
                // omits wx_flag.
                strSql.Append("insert into t_ms_mess_flow (cust_no,group_no,mobile,oper_id,oper_date,send_date,mess,region,mess_id,memo,cust_name,card_id,wx_flag)");
                strSql.Append("values(@cust_no,@group_no,@mobile,@oper_id,@oper_date,@send_date,@mess,@region,@mess_id,@memo,@cust_name,@card_id,'1')");
                modSelect.Add(new SqlTranParm { strSql = strSql.ToString(), Parm = parameters });

                return (modSelect.SubmitChanges(TranType.Serve));
            }
            catch (SqlException ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 配置参数
        /// </summary>
        public SqlParameter[] GetPara(Messageflow model)
        {
            // The parameters are created and assigned by index, so position 0 to 11 must stay in
            // step with the assignments below. Inserting or reordering one entry would shift
            // values into the wrong columns. Both insert statements rely on these exact twelve
            // names.
            SqlParameter[] para = new SqlParameter[]{ new SqlParameter("@cust_no",SqlDbType.Char,20),
                    new SqlParameter("@group_no",SqlDbType.Char,4),
                    new SqlParameter("@mobile",SqlDbType.VarChar,20),
                    new SqlParameter("@oper_id",SqlDbType.VarChar,6),
                    new SqlParameter("@oper_date",SqlDbType.DateTime,20),
                    new SqlParameter("@send_date",SqlDbType.DateTime,20),
                    new SqlParameter("@mess",SqlDbType.VarChar,4000),
                    new SqlParameter("@region",SqlDbType.Char,1),
                    new SqlParameter("@mess_id",SqlDbType.Decimal),
                    new SqlParameter("@memo",SqlDbType.VarChar,100) ,
                    new SqlParameter("@cust_name",SqlDbType.VarChar,20),
                    new SqlParameter("@card_id",SqlDbType.VarChar,20)
                    };
            para[0].Value = model.cust_no;
            para[1].Value = model.group_no;
            para[2].Value = model.mobile;
            para[3].Value = model.oper_id;
            para[4].Value = model.oper_date;
            para[5].Value = model.send_date;
            para[6].Value = model.mess;
            para[7].Value = model.region;
            para[8].Value = model.mess_id;
            para[9].Value = model.memo;
            para[10].Value = model.cust_name;
            para[11].Value = model.card_id;

            return para;
        }


        /// <summary>
        /// insert into t_ms_mess_flow
        /// </summary>
        private string InsertNewMessageLog()
        {
            // Same column list as InsertMessageSendLog minus wx_flag, so that column gets whatever
            // the table supplies for an omitted column.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into t_ms_mess_flow (cust_no,group_no,mobile,oper_id,oper_date,send_date,mess,region,mess_id,memo,cust_name,card_id)");
            strSql.Append("values(@cust_no,@group_no,@mobile,@oper_id,@oper_date,@send_date,@mess,@region,@mess_id,@memo,@cust_name,@card_id)");
            return strSql.ToString();
        }


        /// <summary>
        /// 发送赠送卷 给该手机号发过，返回false,没有发过 返回true
        /// </summary>
        public bool GetGiftGrantFromMess(string cardId, string flowNo)
        {
            // Unlike GetVipGift_Overdate there is no oper_type or send_flag filter. Any row for
            // this card and flow, of any type and sent or not, makes it return false.
            string SqlStr = "select count(1) from mess_t_vip_message where card_id=@card_id and flow_no=@flow_no";

            Object response = DBHelper.GetScalar(SqlStr.ToString(), new SqlParameter[] {
                new SqlParameter("@card_id", cardId ?? ""),
                new SqlParameter("@flow_no", flowNo ?? "")
            });
            if (Convert.ToInt32(response) == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 发送寄存取货信息
        /// </summary>
        public bool GetjiciGrantFromMess(string cardId, string flowNo, DateTime operdate)
        {
            // operdate is placed into the SQL text by string.Format with DateTime's default
            // ToString, so the literal follows the current culture's format and SQL Server must be
            // able to parse it. Card and flow are real parameters, and nulls become empty strings.
            string SqlStr = string.Format("select count(1) from mess_t_vip_message where card_id=@card_id and flow_no=@flow_no and oper_date='{0}'",
                                    operdate);
            // The oper_type 'C' filter is added only for the listed product codes; the last
            // comparison ignores case through ToLower. Any other code counts rows of every type
            // for the card, flow and time.
            if (GlobalVar.AppCode == ProductInfo.ehopYYT6_DB_Name || GlobalVar.AppCode == ProductInfo.ehopEWEIGHT5_DB_Name
                || GlobalVar.AppCode == ProductInfo.ehopESHOP5_DB_Name || GlobalVar.AppCode == ProductInfo.ehopEBEAUTY5_DB_Name
                || GlobalVar.AppCode.ToLower() == ProductInfo.eShopXN6_DB_Name.ToLower())
            {
                SqlStr += " and oper_type='C'";
            }
            Object response = DBHelper.GetScalar(SqlStr.ToString(), new SqlParameter[] {
                new SqlParameter("@card_id", cardId ?? ""),
                new SqlParameter("@flow_no", flowNo ?? "")
            });
            if (Convert.ToInt32(response) == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 发送寄存取货信息（消息流水表中oper_type='A'）
        /// </summary>
        public bool GetJiciPackageGrantFromMess(string cardId, string flowNo, DateTime operdate)
        {
            // Same check as GetjiciGrantFromMess but always limited to oper_type 'A', whatever the
            // product code.
            string SqlStr = string.Format("select count(1) from mess_t_vip_message where card_id=@card_id and flow_no=@flow_no and oper_date='{0}' and oper_type='A'",
                                    operdate);
            Object response = DBHelper.GetScalar(SqlStr.ToString(), new SqlParameter[] {
                new SqlParameter("@card_id", cardId ?? ""),
                new SqlParameter("@flow_no", flowNo ?? "")
            });
            if (Convert.ToInt32(response) == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 负责美容系统 消费清会员信息
        /// </summary>
        public bool GetjcqhGrantFromMess(string cardId, string flowNo, DateTime operdate, bool jcFlag)
        {
            // Both sides are rendered as yyyy-MM-dd HH:mm:ss (style 120 on the server), so times
            // match to the second and fractions are ignored: 15:30:45.250 matches a stored
            // 15:30:45.900. mess_type is 'H' when jcFlag is true, otherwise 'Q'.
            string SqlStr = string.Format("select count(1) from mess_t_vip_message where  card_id=@card_id and flow_no=@flow_no and CONVERT(varchar(100), oper_date, 120)='{0}'  and  mess_type='{1}'  ",
                                   operdate.ToString("yyyy-MM-dd HH:mm:ss"), jcFlag ? "H" : "Q");
            Object response = DBHelper.GetScalar(SqlStr.ToString(), new SqlParameter[] {
                new SqlParameter("@card_id", cardId ?? ""),
                new SqlParameter("@flow_no", flowNo ?? "")
            });
            if (Convert.ToInt32(response) == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 发送返利消息
        /// </summary>
        public bool GetfanliGrantFromMess(string cardId, string flowNo, DateTime operdate, string mess)
        {
            // Matches to the second as in GetjcqhGrantFromMess, but counts only rows with
            // send_flag '1' whose message text equals mess exactly. An unsent row with the same
            // text does not block sending.
            string SqlStr = string.Format("select count(1) from mess_t_vip_message where card_id=@card_id and flow_no=@flow_no and CONVERT(varchar(100), oper_date, 120)='{0}' and send_flag='1'  and mess=@mess ",
                                             operdate.ToString("yyyy-MM-dd HH:mm:ss"));
            Object response = DBHelper.GetScalar(SqlStr.ToString(), new SqlParameter[] {
                new SqlParameter("@card_id", cardId ?? ""),
                new SqlParameter("@flow_no", flowNo ?? ""),
                new SqlParameter("@mess", mess ?? "")
            });
            if (Convert.ToInt32(response) == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

    /// <summary>
    /// getBreakpo's result is used only as a lower bound. When it is non-empty, only messages with
    /// a larger flow_id are listed, and rows come in ascending flow_id order. Cards must have
    /// status '0', a start date already reached and a type with acc_flag '1', and the message must
    /// be an unsent mess_type 'r', oper_type 'R' row. RemainderIntegral is acc_num - dec_num, so
    /// 300 - 120 gives 180; if either value is null it becomes 0.
    /// </summary>
    public DataTable GetRemainderIntegral(int score) {
      string obj = getBreakpo("t_rm_vip_info", "1"); 
      DataTable table = new DataTable(); 
      StringBuilder builder = new StringBuilder(); 
      builder.Append("select  distinct A.flow_id, select_flag = '0',B.card_id,B.card_no,B.vip_name,B.vip_tel,b.social_id,b.mobile,b.vip_add,b.live_place,isnull(b.acc_num-b.dec_num,0) AS RemainderIntegral "); 
      builder.Append("from mess_t_vip_message A INNER JOIN t_rm_vip_info B ON A.card_id=B.card_id INNER JOIN t_rm_vip_type C ON B.card_type=C.type_id "); 
      builder.Append(" where B.card_status='0' and B.vip_start_date <=getdate() and C.acc_flag='1' AND A.mess_type='r' and A.oper_type='R' and A.send_flag='0'  "); 
      if (!string.IsNullOrEmpty(obj)) { 
        builder.Append("and A.flow_id>@point "); 
      } 
      builder.Append(" ORDER BY A.flow_id "); 
      ModSqlExecute execute = new ModSqlExecute(); 
      SqlParameter[] parameterArray = new SqlParameter[] { 
        new SqlParameter("@point", obj), 
        new SqlParameter("@score", score) 
       }; 
      execute.Add(new SqlTranParm { 
        strSql = builder.ToString(), 
        Parm = parameterArray 
       }); 
      table = execute.SelectData(); 
      return table; 
    } 
    /// <summary>
    /// Returns true when at least one row comes back. With a non-blank card that means an 'R' row
    /// whose acc_num equals the quoted score, such as acc_num='180'. With a blank card there is no
    /// WHERE, so any row at all in the table gives true. cardId must be non-null for Trim.
    /// </summary>
    public bool IsSendRemainderIntegralMessage(string cardId, int score) { 
      string commandText = "select acc_num from mess_t_vip_message"; 
      if (cardId.Trim() != "") { 
        commandText = commandText + " where  oper_type = 'R' and card_id=@card_id and acc_num='" + score + "'"; 
      } 
      DataTable table = new DataTable(); 
      ModSqlExecute execute = new ModSqlExecute(); 
      execute.Add(new SqlTranParm { 
        strSql = commandText, 
        Parm = new SqlParameter[] { new SqlParameter("@card_id", cardId) } 
       }); 
      table = execute.SelectData(); 
      return (table.Rows.Count > 0); 
    }

    }
}
