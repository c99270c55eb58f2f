/*
 * Builds and runs SQL Server queries for member messaging. It fills deposit and pickup
 * placeholders in SMS templates, reads pending gift-certificate and stored-value change rows, and
 * tracks per-list resume points ("breakpoints"). It also checks for duplicate sends, writes rows
 * to mess_t_vip_message, and sets com_flag '1' on source rows once they are handled. Most methods
 * follow one pattern: create a fresh ModSqlExecute, Add one SqlTranParm of SQL plus parameters,
 * then call SelectData or SubmitChanges. A few call DBHelper or SqlHelper directly. The list
 * readers take their lower flow-id bound from getBreakpo, and Putmess_t_sys_breakpoint writes
 * those values.
 */
using DAL;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace BLL
{
    public partial class DataOfSqlServer
    {
        /// <summary>
        /// Maps a stored-value card type code to its display text. "1" gives 专项储值卡 and "2" gives
        /// 专项赠送储值卡. Any other value gives 通用储值卡, and that includes null, because "1".Equals(null)
        /// is false. The parameter itself is reused as the result.
        /// </summary>
        private string GetSaveTypeDes(string saveType)
        {
            if ("1".Equals(saveType))
            {
                saveType = "专项储值卡";
            }
            else if ("2".Equals(saveType))
            {
                saveType = "专项赠送储值卡";
            }
            else
            {
                saveType = "通用储值卡";
            }
            return saveType;
        }


        /// <summary>
        /// 替换储值寄存短信模板中字段—— 寄存详单、取货详单、寄存余额
        /// </summary>
        /// <param name="str"></param>
        /// <param name="flowNo"></param>
        /// <param name="card_id">卡号/卡编号</param>
        /// <returns></returns>
        public string GetJcqhReplaceStr(string str, string flowNo, string card_id, string card_no)
        {
            // Fills the deposit placeholder with text built from the t_rm_tend_luggage_info rows
            // of one flow number. A row matches by either card number or card id, and rows whose
            // memo is 计次充值寄存 are left out. sell_way 'A' rows feed #jc_detail and 'B' rows feed
            // #qh_detail. Each row adds its item name, the deposit or pickup quantity and the
            // remaining quantity. For example, item X deposited 5 with 2 left gives
            // "X，寄存数量5.00，剩余数量2.00；". Null flowNo, card_no or card_id are bound as empty strings.
            string reStr = string.Empty;
            string Sql = string.Empty;
            DataTable dt = new DataTable();

            // When str holds both placeholders, the deposit detail is filled first on its own,
            // so each placeholder gets the text of its own rows.
            if (str.Contains("#jc_detail") && str.Contains("#qh_detail"))
            {
                str = str.Replace("#jc_detail", GetJcqhReplaceStr("#jc_detail", flowNo, card_id, card_no));
            }
            if (str.Contains("#jc_detail"))
            {
                Sql = @"select a.item_no,b.item_name,a.limit_qty as jc_qty from t_rm_tend_luggage_info a left join t_bd_item_info b on a.item_no=b.item_no 
                    where a.sell_way='A'  and  a.flow_no=  @flow_no  and  (a.card_no= @card_no or  a.card_no=@card_id) AND a.memo != '计次充值寄存' ";
            }
            if (str.Contains("#qh_detail"))
            {
                Sql = @"select a.item_no,b.item_name,a.limit_qty as jc_qty from t_rm_tend_luggage_info a left join t_bd_item_info b on a.item_no=b.item_no 
                    where a.sell_way='B'  and  a.flow_no=  @flow_no  and (a.card_no= @card_no or a.card_no=@card_id) AND a.memo != '计次充值寄存'";
            }

            // Runs the single query chosen above. Every query in this method goes through
            // SelectJcqhData, and each call gets its own ModSqlExecute.
            dt = SelectJcqhData(Sql,
                new SqlParameter("@flow_no", flowNo ?? ""),
                new SqlParameter("@card_no", card_no ?? ""),
                new SqlParameter("@card_id", card_id ?? ""));

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    #region 寄存剩余数量
                    String iteno = string.Empty;
                    String item_name = string.Empty;
                    String jc_qty = string.Empty;
                    String qh_qty = string.Empty;
                    String sy_qty = string.Empty;

                    // An empty or DBNull column stays an empty string, because DBNull.ToString()
                    // returns "". A row with no item name therefore still adds its "，寄存数量..."
                    // text.
                    if (!string.IsNullOrEmpty(dr["item_no"].ToString()))
                    {
                        iteno = dr["item_no"].ToString();
                    }
                    if (!string.IsNullOrEmpty(dr["item_name"].ToString()))
                    {
                        item_name = dr["item_name"].ToString();
                    }
                    if (str.Contains("#jc_detail"))
                    {
                        if (!string.IsNullOrEmpty(dr["jc_qty"].ToString()))
                        {
                            // The "N2" format gives two decimals with group separators in the
                            // current culture. For example, 5 becomes "5.00", and 1234.5 becomes
                            // "1,234.50" where the comma is the group separator.
                            jc_qty = Convert.ToDouble(dr["jc_qty"]).ToString("N2");
                        }
                        reStr += item_name + "，寄存数量" + jc_qty;
                    }
                    if (str.Contains("#qh_detail"))
                    {
                        // The pickup quantity is re-read per item from sell_way 'B' rows of this
                        // flow and card, and the first returned row supplies limit_qty. When
                        // jc_qty is empty no lookup is made, so the text reads "取货数量" with no
                        // number.
                        if (!string.IsNullOrEmpty(dr["jc_qty"].ToString()))
                        {
                            Sql = @"SELECT limit_qty as qh_qty  FROM t_rm_tend_luggage_info a 
                                WHERE  a.sell_way='B' and  a.flow_no=  @flow_no  and (a.card_no= @card_no or  a.card_no =@card_id) and a.item_no=@item_no AND a.memo != '计次充值寄存'";
                            DataTable dqh = SelectJcqhData(Sql,
                                new SqlParameter("@flow_no", flowNo ?? ""),
                                new SqlParameter("@card_no", card_no ?? ""),
                                new SqlParameter("@card_id", card_id ?? ""),
                                new SqlParameter("@item_no", iteno ?? ""));
                            if (dqh.Rows.Count > 0 && !string.IsNullOrEmpty(dqh.Rows[0]["qh_qty"].ToString()))
                            {
                                qh_qty = Convert.ToDouble(dqh.Rows[0]["qh_qty"]).ToString("N2");
                            }
                        }
                        reStr += item_name + "，取货数量" + qh_qty;
                    }

                    // Reads the other2 values for this flow and item, with no card or memo filter.
                    // GROUP BY returns one row per distinct value, and NULL also forms a group, so
                    // any matching row yields at least one result row here.
                    string sqlString = @"select other2 from  t_rm_tend_luggage_info 
                                    where flow_no=@flow_no and item_no=@item_no  group by other2 ";
                    DataTable dtxh = SelectJcqhData(sqlString,
                        new SqlParameter("@flow_no", flowNo ?? ""),
                        new SqlParameter("@item_no", iteno ?? ""));
                    SqlParameter[] syParam;
                    // When other2 rows exist, remaining = SUM(limit_qty) - SUM(real_qty) over all
                    // rows whose flow_no equals the first other2 value, filtered by item only. A
                    // DBNull other2 becomes "" through ToString. Example: rows with limit 10/real
                    // 3 and limit 5/real 0 give 15 - 3 = 12, shown as "12.00". If every real_qty
                    // is NULL, the SUM is NULL, the result is empty, and the fallback below runs.
                    if (dtxh != null && dtxh.Rows.Count > 0)
                    {
                        Sql = @"select (SUM(a.limit_qty)-sum(a.real_qty)) as sy_qty  from t_rm_tend_luggage_info as a
                        WHERE 1=1  and item_no=@item_no and a.flow_no=@flow_no ";
                        syParam = new SqlParameter[] {
                            new SqlParameter("@item_no", iteno ?? ""),
                            new SqlParameter("@flow_no", dtxh.Rows[0][0].ToString())
                        };
                    }
                    else
                    {
                        // With no rows for this flow and item, the remaining amount comes from
                        // rows whose flow_no appears as the other2 of a row in this flow. A NULL
                        // real_qty counts as 0, and only the first returned row is used.
                        Sql = @"select  isnull((limit_qty-isnull(real_qty,0)),0)  as sy_qty  from  t_rm_tend_luggage_info                 
                                where 1=1  and item_no=@item_no 
                                AND flow_no IN (SELECT other2 FROM t_rm_tend_luggage_info WHERE flow_no=@flow_no) AND memo != '计次充值寄存' ";
                        syParam = new SqlParameter[] {
                            new SqlParameter("@item_no", iteno ?? ""),
                            new SqlParameter("@flow_no", flowNo ?? "")
                        };
                    }

                    DataTable qht = SelectJcqhData(Sql, syParam);
                    // The fallback runs when the remaining-quantity query returns no row or NULL.
                    // It sums limit_qty for this flow and item, and writes "0.00" if that sum is
                    // empty too.
                    if (qht.Rows.Count > 0 && !string.IsNullOrEmpty(qht.Rows[0]["sy_qty"].ToString()))
                    {
                        sy_qty = Convert.ToDouble(qht.Rows[0]["sy_qty"]).ToString("N2");
                    }
                    else
                    {
                        Sql = @"SELECT sum(limit_qty) as sy_qty  FROM t_rm_tend_luggage_info a 
                            WHERE    a.flow_no=  @flow_no  and item_no=@item_no   AND a.memo != '计次充值寄存'";
                        qht = SelectJcqhData(Sql,
                            new SqlParameter("@flow_no", flowNo ?? ""),
                            new SqlParameter("@item_no", iteno ?? ""));
                        if (qht.Rows.Count > 0 && !string.IsNullOrEmpty(qht.Rows[0]["sy_qty"].ToString()))
                        {
                            sy_qty = Convert.ToDouble(qht.Rows[0]["sy_qty"]).ToString("N2");
                        }
                        else
                        {
                            sy_qty = "0.00";
                        }
                    }
                    #endregion

                    reStr += "，剩余数量" + sy_qty + "；";
                }
                // TrimEnd removes every trailing '；'. The last item's separator is dropped, while
                // the separators between items stay.
                reStr = reStr.TrimEnd('；');
            }

            // Only one placeholder is left here. With no rows, reStr is empty and the placeholder
            // is simply removed.
            str = str.Replace("#jc_detail", reStr).Replace("#qh_detail", reStr);
            return str;
        }

        /// <summary>
        /// Wraps one parameterized SELECT in a new ModSqlExecute and returns its table. The params
        /// array lets callers list SqlParameters inline in any number.
        /// </summary>
        private DataTable SelectJcqhData(string sql, params SqlParameter[] param)
        {
            ModSqlExecute modSql = new ModSqlExecute();
            modSql.Add(new SqlTranParm { strSql = sql, Parm = param });
            return modSql.SelectData();
        }

        /// <summary>
        /// Reads queued SMS rows not yet flagged (region NULL or '0') whose memo is not 微信发送. On
        /// any exception it returns the empty table created first, so a failed read and an empty
        /// queue look the same to the caller.
        /// </summary>
        public DataTable GetWaitForSendFlow()
        {
            DataTable dt = new DataTable();
            try
            {
                string sql = "select flow_id,mobile,mess from t_ms_mess_flow where isnull(region,'0') ='0' and isnull(memo,'')<>N'微信发送'";
                dt = DBHelper.GetData(sql, "dt").Tables[0];
                return dt;
            }
            catch
            {
                return dt;
            }
        }
        /// <summary>
        /// Marks one queued row as handled. Setting region to '1' takes the row out of
        /// GetWaitForSendFlow, and send_date gets DateTime.Now as text in the current culture's
        /// format. Returns true whenever ExecuteSql comes back without throwing.
        /// </summary>
        public bool UpdateSendFlag(decimal flowId)
        {
            string nowTime = DateTime.Now.ToString();
            string sql = "update t_ms_mess_flow set region = '1',send_date='" + nowTime + "' where flow_id = " + flowId.ToString();
            SqlHelper.ExecuteSql(sql);
            return true;
        }

        /// <summary>
        /// 获取赠送品类短信
        /// </summary>
        /// <param name="allsalehh">推送短信的有效期</param>
        /// <returns></returns>
        public DataTable GetGiftBrantDataList(int allsalehh)
        {
            // The offline list resumes from breakpoint id t_rm_gift_certificate with type "0". The
            // online list uses type "1", so the two lists advance independently.
            string Breakpo = getBreakpo("t_rm_gift_certificate", "0");

            DataTable dt = new DataTable();
            ModSqlExecute modSql = new ModSqlExecute();

            SqlParameter[] param = new SqlParameter[2];
            param[0] = new SqlParameter();
            param[0].SqlDbType = SqlDbType.Int;
            param[0].ParameterName = "@allsalehh";
            param[0].Value = allsalehh;
            param[1] = new SqlParameter();
            param[1].SqlDbType = SqlDbType.Int;
            param[1].ParameterName = "@Breakpo";
            // A stored breakpoint must parse as an Int32, or Convert.ToInt32 throws a
            // FormatException. With no stored value, 0 is bound. The SQL builder adds the Flow_id
            // filter only when the breakpoint string is non-empty.
            param[1].Value = Breakpo == "" ? 0 : Convert.ToInt32(Breakpo);

            // The SQL text is built from the same breakpoint string that was bound above, so the
            // presence of the filter and the bound value come from one source.
            modSql.Add(new SqlTranParm { Parm = param, strSql = getGiftBrantDataList(allsalehh, Breakpo) });
            dt = modSql.SelectData();
            return dt;
        }

        /// <summary>
        /// 获取赠送品类短信
        /// </summary>
        /// <param name="allsalehh">推送短信的有效期</param>
        /// <returns></returns>
        public DataTable GetOnlineGiftBrantDataList(int allsalehh)
        {
            DataTable dt = new DataTable();
            ModSqlExecute modSql = new ModSqlExecute();
            // Same steps as GetGiftBrantDataList, but it reads breakpoint type "1" and builds the
            // online SQL, which only keeps cards with an openid.
            string Breakpo = getBreakpo("t_rm_gift_certificate", "1");
            SqlParameter[] param = new SqlParameter[2];
            param[0] = new SqlParameter();
            param[0].SqlDbType = SqlDbType.Int;
            param[0].ParameterName = "@allsalehh";
            param[0].Value = allsalehh;
            param[1] = new SqlParameter();
            param[1].SqlDbType = SqlDbType.Int;
            param[1].ParameterName = "@Breakpo";
            param[1].Value = Breakpo == "" ? 0 : Convert.ToInt32(Breakpo);

            modSql.Add(new SqlTranParm { Parm = param, strSql = getOnlineGiftBrantDataList(allsalehh, Breakpo) });
            dt = modSql.SelectData();
            return dt;
        }

        /// <summary>
        /// 获取储值变更消费金额
        /// </summary>
        /// <returns></returns>
        public DataTable GetMarkingSendDataList(String beginTitem, string endTitem, int allsalehh)
        {
            // The savelist and acclist sides each have their own breakpoint, both with type "0".
            // They are bound as strings and compared with flow_id by SQL Server. An empty
            // breakpoint puts no lower flow_id bound on that side.
            string sav_flow_id = getBreakpo("t_rm_vip_savelist", "0");
            string acc_flow_id = getBreakpo("t_rm_vip_acclist", "0");

            DataTable dt = new DataTable();
            ModSqlExecute modSql = new ModSqlExecute();
            SqlParameter[] param = new SqlParameter[]
            {
                new SqlParameter("@allsalehh",allsalehh),
                new SqlParameter("@sav_flow_id",sav_flow_id),
                new SqlParameter("@acc_flow_id",acc_flow_id)
            };
            // allsalehh is bound as @allsalehh and limits both change tables to rows from the last
            // allsalehh hours.
            modSql.Add(new SqlTranParm { Parm = param, strSql = getGiftBrantDataListSQL(beginTitem, endTitem, allsalehh, sav_flow_id, acc_flow_id) });
            dt = modSql.SelectData();
            return dt;
        }

        /// <summary>
        /// 保存消息断点标志
        /// </summary>
        /// <param name="breakpoint_id">断点名称</param>
        /// <param name="breakpoint_val">断点值</param>
        /// <param name="Type_describe">断点描述</param>
        /// <param name="Breakpoint_type">断点类型</param>
        /// <returns></returns>
        public bool Putmess_t_sys_breakpoint(string breakpoint_id, string breakpoint_val, string Type_describe, string Breakpoint_type)
        {
            // Upserts one breakpoint row keyed by breakpoint_id plus Breakpoint_type.
            // checkBreakpoin decides between INSERT and UPDATE, and each runs through its own
            // ModSqlExecute. All four values are bound as NVarChar(50), so longer text is cut to
            // that size by the parameter. Any exception yields false instead of propagating.
            try
            {
                SqlParameter[] param = new SqlParameter[4];
                param[0] = new SqlParameter();
                param[0].ParameterName = "@breakpoint_id";
                param[0].SqlDbType = System.Data.SqlDbType.NVarChar;
                param[0].Size = 50;
                param[0].Value = breakpoint_id;
                param[1] = new SqlParameter();
                param[1].ParameterName = "@breakpoint_val";
                param[1].SqlDbType = System.Data.SqlDbType.NVarChar;
                param[1].Size = 50;
                param[1].Value = breakpoint_val;
                param[2] = new SqlParameter();
                param[2].ParameterName = "@Type_describe";
                param[2].SqlDbType = System.Data.SqlDbType.NVarChar;
                param[2].Size = 50;
                param[2].Value = Type_describe;
                param[3] = new SqlParameter();
                param[3].ParameterName = "@Breakpoint_type";
                param[3].SqlDbType = System.Data.SqlDbType.NVarChar;
                param[3].Size = 50;
                param[3].Value = Breakpoint_type;

                string strSql;
                ModSqlExecute modSql;
                if (!checkBreakpoin(breakpoint_id, Breakpoint_type))////没有则新增
                {
                    strSql = @"INSERT INTO mess_t_sys_breakpoint(breakpoint_id,breakpoint_val,Type_describe,Oper_date,Breakpoint_type)
                                                   VALUES(@breakpoint_id,@breakpoint_val,@Type_describe,GETDATE(),@Breakpoint_type)";
                    modSql = new ModSqlExecute();
                    modSql.Add(new SqlTranParm { strSql = strSql, Parm = param });
                    modSql.SubmitChanges();
                }
                else
                {
                    // The UPDATE changes only breakpoint_val. Type_describe and Oper_date keep the
                    // values written by the first INSERT.
                    strSql = "UPDATE mess_t_sys_breakpoint SET breakpoint_val=@breakpoint_val WHERE breakpoint_id=@breakpoint_id AND Breakpoint_type=@Breakpoint_type";
                    modSql = new ModSqlExecute();
                    modSql.Add(new SqlTranParm { strSql = strSql, Parm = param });
                    modSql.SubmitChanges();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }
        /// <summary>
        /// 查询断点是否存在
        /// </summary>
        /// <param name="breakpoint_id">断点表键值</param>
        /// <param name="Breakpoint_type">断点类型</param>
        /// <returns></returns>
        public bool checkBreakpoin(string breakpoint_id, string Breakpoint_type)
        {
            // Returns true when at least one breakpoint row matches both the id and the type. TOP
            // 1 limits the read to a single row.
            bool IsExist = false;

            string strSql = @"select  top 1 * from mess_t_sys_breakpoint where breakpoint_id=@breakpoint_id and Breakpoint_type=@Breakpoint_type ";
            ModSqlExecute modsql = new ModSqlExecute();
            SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@breakpoint_id",breakpoint_id),
                 new SqlParameter("@Breakpoint_type",Breakpoint_type)
            };
            modsql.Add(new SqlTranParm { strSql = strSql, Parm = param });
            DataTable dt = modsql.SelectData();
            if (dt.Rows.Count > 0)
            {
                IsExist = true;
            }
            return IsExist;

        }
        /// <summary>
        /// 返回对应断点键表的值
        /// </summary>
        /// <param name="breakpoint_id">断点表键值</param>
        /// <param name="Breakpoint_type">断点类型</param>
        /// <returns></returns>
        public string getBreakpo(string breakpoint_id, string Breakpoint_type)
        {
            // Returns the stored value for an id and type, or "" when no row exists or the value
            // is NULL; both the SQL isnull and the DBNull check guard this. The list builders in
            // this file read "" as no lower bound on flow ids.
            string breakpoint_val = string.Empty;
            string strSql = @"select  isnull(breakpoint_val,'') as breakpoint_val from mess_t_sys_breakpoint where breakpoint_id=@breakpoint_id and Breakpoint_type=@Breakpoint_type";

            ModSqlExecute modsql = new ModSqlExecute();
            SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@breakpoint_id",breakpoint_id),
                 new SqlParameter("@Breakpoint_type",Breakpoint_type)
            };
            modsql.Add(new SqlTranParm { strSql = strSql, Parm = param });
            DataTable dt = modsql.SelectData();
            if (dt.Rows.Count > 0)
            {
                breakpoint_val = dt.Rows[0]["breakpoint_val"] == DBNull.Value ? "" : dt.Rows[0]["breakpoint_val"].ToString();

            }
            return breakpoint_val;
        }
        /// <summary>
        /// 获取赠送品类短信sql  线下
        /// </summary>
        /// <param name="allsalehh"></param>
        /// <returns></returns>
        private string getGiftBrantDataList(int allsalehh, string Breakpo)
        {
            // Builds the offline gift-certificate query. It returns up to 2000 distinct active
            // certificates: status '1' and no flow_no. They must be created within the last
            // @allsalehh hours, on cards with status '0', a non-empty mobile and no openid.
            DateTime dt = DateTime.Now;
            dt = dt.AddDays(-3);
            string beginTitem = dt.ToShortDateString();


            dt = DateTime.Now;
            dt = dt.AddDays(1);
            string endTitem = dt.ToShortDateString();

            StringBuilder strSql = new StringBuilder();

            // giftBase.[week] is read as seven '1' flags for Monday through Sunday, so "1010000"
            // gives "星期一,星期三," with a trailing comma. cert_type codes 0, 1 and 2 map to text, and
            // any other code maps to 未确定; the raw code is also returned as gift_kind.
            string sSql = string.Format (@"select distinct top 2000 gift.Flow_id,vip.vip_name,vip.mobile,vip.card_id,gift.giftcert_no,gift.cert_code,Convert(varchar(10),gift.begin_date,120) begin_date,Convert(varchar(10),gift.end_date,120) end_date,gift.gift_money
                                        ,giftBase.cert_type as gift_kind , consume_amt ,

	                                     (case when substring(giftBase.[week],1,1)='1' then '星期一,' else '' end )
                                        +(case when substring(giftBase.[week],2,1)='1' then '星期二,' else '' end )
                                        +(case when substring(giftBase.[week],3,1)='1' then '星期三,' else '' end )
                                        +(case when substring(giftBase.[week],4,1)='1' then '星期四,' else '' end )
                                        +(case when substring(giftBase.[week],5,1)='1' then '星期五,' else '' end )
                                        +(case when substring(giftBase.[week],6,1)='1' then '星期六,' else '' end )
                                        +(case when substring(giftBase.[week],7,1)='1' then '星期日,' else '' end ) as [week]

                                        ,case giftBase.cert_type when '0' then '代金券' when '1' then '领用券' when '2' then '折扣券' else '未确定' end as cert_type,giftBase.memo
                                from t_rm_gift_certificate gift with (nolock)  
                                inner join t_rm_vip_info vip with (nolock) on gift.card_id=vip.card_id
                                join t_rm_giftcert_baseinfo giftBase on gift.cert_code=giftBase.cert_code
                                left join (select flow_no,card_id,send_flag,send_flag_wx from mess_t_vip_message where   oper_type = 'G' ) c
                                    on gift.card_id=c.card_id and gift.giftcert_no=c.flow_no 
                                where gift.status = '1'  and ISNULL(gift.flow_no,'')=''
                                  and isnull(vip.mobile,'')<>'' and vip.card_status = '0' and gift.oper_date>=dateadd(hh,-@allsalehh,getdate())
                                  and isnull(vip.openid,'')=''
                                    AND ((ISNULL(c.send_flag,'0')!='1' and ISNULL(c.send_flag_wx,'0')!='2') OR 
                                        (ISNULL(c.send_flag,'0')!='1' and ISNULL(c.send_flag_wx,'0')!='1'))  ",
                                    "G", beginTitem, endTitem);
            // Type 'G' message rows are left joined by card and certificate number. A certificate
            // with no message row passes, because ISNULL turns the missing flags into '0'.
            // send_flag_wx can't equal both '1' and '2', so the OR reduces to send_flag not being
            // '1'.
            strSql.Append(sSql);
            // With a breakpoint, only Flow_id values above it come back. ORDER BY Flow_id returns
            // them in ascending order, so the highest id of a batch is the last row.
            if (!string.IsNullOrEmpty(Breakpo))
            {
                strSql.Append(@" and Flow_id>@Breakpo");
            }
            strSql.Append(" ORDER BY gift.Flow_id");
            return strSql.ToString();
        }


        /// <summary>
        /// 获取赠送品类短信sql  线上
        /// </summary>
        /// <param name="allsalehh"></param>
        /// <returns></returns>
        private string getOnlineGiftBrantDataList(int allsalehh, string Breakpo)
        {
            // Online variant of the gift query. It returns at most 1000 rows without DISTINCT,
            // keeps only cards with an openid, and reads the base-info and message tables WITH
            // (NOLOCK) as well. The creation time must fall between the date three days back and
            // tomorrow. These are short-date strings in the current culture, formatted into {1}
            // and {2}. It must also be within @allsalehh hours by DATEDIFF.
            DateTime dt = DateTime.Now;
            dt = dt.AddDays(-3);
            string beginTitem = dt.ToShortDateString();


            dt = DateTime.Now;
            dt = dt.AddDays(1);
            string endTitem = dt.ToShortDateString();

            StringBuilder strSql = new StringBuilder();

            // DATEDIFF(hh, ...) counts hour boundaries crossed, not elapsed time. With @allsalehh
            // = 2, a row from 09:59 checked at 11:30 gives 2 and passes.
            string sSql = string.Format(@"select top 1000 gift.Flow_id,vip.vip_name,vip.mobile,vip.card_id,gift.giftcert_no,gift.cert_code,Convert(varchar(10),gift.begin_date,120) begin_date,Convert(varchar(10),gift.end_date,120) end_date,gift.gift_money
                                        ,giftBase.cert_type as gift_kind , consume_amt ,

	                                     (case when substring(giftBase.[week],1,1)='1' then '星期一,' else '' end )
                                        +(case when substring(giftBase.[week],2,1)='1' then '星期二,' else '' end )
                                        +(case when substring(giftBase.[week],3,1)='1' then '星期三,' else '' end )
                                        +(case when substring(giftBase.[week],4,1)='1' then '星期四,' else '' end )
                                        +(case when substring(giftBase.[week],5,1)='1' then '星期五,' else '' end )
                                        +(case when substring(giftBase.[week],6,1)='1' then '星期六,' else '' end )
                                        +(case when substring(giftBase.[week],7,1)='1' then '星期日,' else '' end ) as [week]

                                        ,case giftBase.cert_type when '0' then '代金券' when '1' then '领用券' when '2' then '折扣券' else '未确定' end as cert_type,giftBase.memo
                                from t_rm_gift_certificate gift with (nolock)  
                                inner join t_rm_vip_info vip with (nolock) on gift.card_id=vip.card_id
                                join t_rm_giftcert_baseinfo giftBase  with (nolock) on gift.cert_code=giftBase.cert_code
                                left join (select flow_no,card_id,send_flag,send_flag_wx from mess_t_vip_message  with (nolock)where   oper_type = 'G' ) c
                                    on gift.card_id=c.card_id and gift.giftcert_no=c.flow_no 
                                where gift.status = '1' and gift.oper_date between '{1}' and '{2}' and ISNULL(gift.flow_no,'')=''
                                  and isnull(vip.mobile,'')<>'' and vip.card_status = '0'  and datediff( hh, gift.oper_date, GETDATE())<=@allsalehh
                                  and isnull(vip.openid,'')<>''
                                    AND ((ISNULL(c.send_flag,'0')!='1' and ISNULL(c.send_flag_wx,'0')!='2') OR 
                                        (ISNULL(c.send_flag,'0')!='1' and ISNULL(c.send_flag_wx,'0')!='1'))  ",
                                    "G", beginTitem, endTitem);
            strSql.Append(sSql);
            if (!string.IsNullOrEmpty(Breakpo))
            {
                strSql.Append(@" and Flow_id>@Breakpo");
            }
            strSql.Append(" ORDER BY gift.Flow_id");
            return strSql.ToString();
        }



        /// <summary>
        /// 获取储值变更消费金额
        /// </summary>
        /// <returns></returns>
        private string getGiftBrantDataListSQL(String beginTitem, string endTitem, int allsalehh, string sav_flow_id, string acc_flow_id)
        {
            // Besides the joins described below, each output row carries select_flag '0'. Rows are
            // ordered by the savelist flow id, then the acclist flow id, and NULL ids sort first
            // in SQL Server.
            StringBuilder strSql = new StringBuilder();

            // Savelist rows and acclist rows are both left joined, on card_id
            // only. A member with 2 pending savelist rows and 3 pending acclist rows gives 6 rows,
            // and DISTINCT keeps all of them because the flow ids differ. A member with only
            // acclist rows is returned with NULL savelist columns. Both sides take oper_type '8', com_flag '0' and rows
            // within allsalehh hours. Eshop5UpdateStatus2 and Eshop5UpdateStatus3 set com_flag
            // '1', which takes rows out. Missing amounts read as 0.
            strSql.Append("select distinct select_flag = '0',A.card_id,A.card_no,vip_name,vip_tel,mobile,b.flow_id as sav_flow_id, isnull(b.consum_amt,0) consum_amt,c.flow_id as acc_flow_id,isnull(c.acc_num,0) acc_num ");
            strSql.Append(" FROM t_rm_vip_info as A with(nolock) left join   (select card_id,flow_no,flow_id,consum_amt from  t_rm_vip_savelist   with(nolock) where card_id is not null and oper_type = '8' and com_flag = '0'   and datediff( hh, ope_date, GETDATE())<=@allsalehh ");
            // The breakpoint filter sits inside the savelist derived table, so it limits only the
            // savelist side. The acclist filter below works the same way.
            if (!string.IsNullOrEmpty(sav_flow_id))
            {
                strSql.Append(" and flow_id>@sav_flow_id ");
            }
            strSql.Append(") b on A.card_id=b.card_id  left join  (select card_id,flow_no,flow_id,acc_num from  t_rm_vip_acclist   with(nolock) where card_id is not null and oper_type = '8' and com_flag = '0'  and datediff( hh, ope_date, GETDATE())<=@allsalehh ");
            if (!string.IsNullOrEmpty(acc_flow_id))
            {
                strSql.Append(" and flow_id>@acc_flow_id ");
            }
            strSql.Append(") c on A.card_id=c.card_id  where A.card_status = '0'  and (b.flow_id is not null or c.flow_id is not null) order by b.flow_id,c.flow_id");
            return strSql.ToString();
        }

        /// <summary>
        /// 判断该分钟是否已经发送过微刊，防止同一时间同一客户多次纪念日短信
        /// </summary>
        /// <param name="dtime"></param>
        /// <param name="card_id"></param>
        /// <returns></returns>
        public bool IsSendWeiXin(DateTime dtime, string card_id)
        {
            // Checks whether a mess_type '2' message already exists for this card within the same
            // minute. The minute is formatted as yyyy-MM-dd HH:mm, which has the same 16-character
            // shape as CONVERT style 120 cut to varchar(16). The scalar is passed to
            // Convert.ToInt32: 0 gives false (null also becomes 0), and any other value gives
            // true.
            string countsql = string.Format(@"select * from    mess_t_vip_message  with(nolock)  where mess_type='2' and CONVERT(varchar(16), oper_date, 120)='{0}' and card_id=@card_id ",
                                                dtime.ToString("yyyy-MM-dd HH:mm"));

            StringBuilder strSql = new StringBuilder();
            strSql.Append(countsql);

            SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@card_id", card_id ?? "")
            };
            object obj = DBHelper.GetScalar(strSql.ToString(), param);

            if (Convert.ToInt32(obj) == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 判断该分钟是否已经发送过微刊，防止同一时间同一客户多次纪念日短信
        /// </summary>
        /// <param name="dtime"></param>
        /// <param name="card_id"></param>
        /// <returns></returns>
        public bool IsSendWeiXinJueCe(DateTime dtime, string card_id, string mess)
        {
            // Same per-minute check as IsSendWeiXin, but it also requires mess to equal the given
            // text. Different message texts sent to one card in the same minute don't block each
            // other.
            string countsql = string.Format(@"select * from    mess_t_vip_message  with(nolock) where mess_type='2' and CONVERT(varchar(16), oper_date, 120)='{0}' and card_id=@card_id and mess= @mess ",
                                                dtime.ToString("yyyy-MM-dd HH:mm"));

            StringBuilder strSql = new StringBuilder();
            strSql.Append(countsql);

            SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@card_id", card_id ?? ""),
                new SqlParameter("@mess", mess ?? "")
            };
            object obj = DBHelper.GetScalar(strSql.ToString(), param);

            if (Convert.ToInt32(obj) == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }



        /// <summary>
        /// 判断该分钟是否已经发送过微刊，防止同一时间同一客户多次纪念日短信
        /// </summary>
        /// <param name="dtime"></param>
        /// <param name="card_id"></param>
        /// <returns></returns>
        public bool IsSendDuanXinJueCe(DateTime dtime, string card_id, string mess)
        {
            // Same check as IsSendWeiXinJueCe, but against mess_type 'K' rows.
            string countsql = string.Format(@"select * from    mess_t_vip_message  with(nolock) where mess_type='K' and CONVERT(varchar(16), oper_date, 120)='{0}' and card_id=@card_id and mess= @mess ",
                                                dtime.ToString("yyyy-MM-dd HH:mm"));

            StringBuilder strSql = new StringBuilder();
            strSql.Append(countsql);

            SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@card_id", card_id ?? ""),
                new SqlParameter("@mess", mess ?? "")
            };
            object obj = DBHelper.GetScalar(strSql.ToString(), param);

            if (Convert.ToInt32(obj) == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }


        /// <summary>
        /// 充值发送微信掌上财富
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="type"></param>
        /// <param name="score"></param>
        /// <returns></returns>
        public bool Eshop5InsertNewVipScoreWx(String cardId, string type, int score)
        {
            // Always inserts a new mess_type '2' row for the card. The row gets send_flag '1',
            // branch '0000', the score in acc_num and send_flag_wx '0'. The method returns what
            // SubmitChanges returns.
            ModSqlExecute tran = new ModSqlExecute();
            string strSql = "";
            strSql = @"Insert into mess_t_vip_message(mess_type,oper_type,send_flag ,branch_no ,card_id,acc_num,send_flag_wx) values('2',@oper_type,'1','0000',@card_id,@acc_num,'0')";
            SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@card_id", cardId ?? ""),
                new SqlParameter("@oper_type", type ?? ""),
                new SqlParameter("@acc_num", score)
            };
            tran.Add(new SqlTranParm { strSql = strSql, Parm = param });
            bool reBool = false;
            reBool = tran.SubmitChanges();
            return reBool;
        }

        /// <summary>
        /// 充值发送营销消息插入该方法
        /// </summary>
        /// <param name="cardId">会员卡</param>
        /// <param name="type">操作类型</param>
        /// <param name="score">本次发送的储值</param>
        /// <returns></returns>
        public bool Eshop5InsertNewVipScore(string cardId, string type, int score)
        {
            // Keeps one message state per card and oper_type. If any matching row exists, all of
            // them get the new acc_num and send_flag_wx '2'. Otherwise a row is inserted like
            // Eshop5InsertNewVipScoreWx, except send_flag_wx is '2'. The count goes through
            // DBHelper and the write goes through ModSqlExecute, as separate calls.
            ModSqlExecute tran = new ModSqlExecute();

            string strSql = "";
            SqlParameter[] countParam = new SqlParameter[] {
                new SqlParameter("@oper_type", type ?? ""),
                new SqlParameter("@card_id", cardId ?? "")
            };
            int count = Convert.ToInt32(DBHelper.GetScalar(@"select count(1) from mess_t_vip_message where oper_type=@oper_type and card_id=@card_id", countParam));
            if (count > 0)
            {
                strSql = "update  mess_t_vip_message set acc_num=@acc_num,send_flag_wx='2' where card_id = @card_id and oper_type=@oper_type   ";
            }
            else
            {
                strSql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag ,branch_no ,card_id,acc_num,send_flag_wx) values('2',@oper_type,'1','0000',@card_id,@acc_num,'2')";
            }
            SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@card_id", cardId ?? ""),
                new SqlParameter("@oper_type", type ?? ""),
                new SqlParameter("@acc_num", score)
            };
            tran.Add(new SqlTranParm { strSql = strSql, Parm = param });
            bool reBool = false;
            reBool = tran.SubmitChanges();
            return reBool;
        }

        /// <summary>
        /// 充值发送消息
        /// </summary>
        public bool Eshop5UpdateStatus1(string cardId, string flowId, bool isSendSmsAndWx)
        {
            // Sets send_flag to '1' on the message row matched by card and flow id. send_flag_wx
            // becomes '0' when isSendSmsAndWx is true and '2' when it is false.
            ModSqlExecute tran = new ModSqlExecute();
            SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@card_id", cardId ?? ""),
                new SqlParameter("@flow_id", flowId ?? "")
            };
            tran.Add(new SqlTranParm { strSql = string.Format("update mess_t_vip_message set send_flag = '1',send_flag_wx='{0}' where card_id = @card_id and flow_id=@flow_id", isSendSmsAndWx ? "0" : "2"), Parm = param });
            bool reBool = false;
            reBool = tran.SubmitChanges();
            return reBool;
        }
        /// <summary>
        /// 礼券过期消息提示
        /// </summary>
        /// <returns></returns>
        public bool Eshop5InsertNewGift_Overdate(string cardId, string giftcert_no, string content, string operType, string gift_money)
        {
            // Inserts a certificate-expiry message. operType fills both mess_type and oper_type,
            // the certificate number goes into flow_no and gift_money into flow_amt. It writes
            // send_flag_wx '2'; Eshop5InsertNewGift_OverdateWX writes the same row with '0'.
            ModSqlExecute tran = new ModSqlExecute();
            SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@oper_type", operType ?? ""),
                new SqlParameter("@card_id", cardId ?? ""),
                new SqlParameter("@mess", content ?? ""),
                new SqlParameter("@flow_no", giftcert_no ?? ""),
                new SqlParameter("@flow_amt", gift_money ?? "")
            };
            tran.Add(new SqlTranParm { strSql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag ,branch_no ,card_id,mess, flow_no,send_flag_wx,flow_amt) values(@oper_type,@oper_type,'1','0000',@card_id,@mess,@flow_no,'2',@flow_amt )", Parm = param });
            bool reBool = false;
            reBool = tran.SubmitChanges();
            return reBool;
        }

        /// <summary>
        /// 微信礼券过期消息提示
        /// </summary>
        /// <returns></returns>
        public bool Eshop5InsertNewGift_OverdateWX(string cardId, string giftcert_no, string content, string operType, string gift_money)
        {
            ModSqlExecute tran = new ModSqlExecute();
            SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@oper_type", operType ?? ""),
                new SqlParameter("@card_id", cardId ?? ""),
                new SqlParameter("@mess", content ?? ""),
                new SqlParameter("@flow_no", giftcert_no ?? ""),
                new SqlParameter("@flow_amt", gift_money ?? "")
            };
            tran.Add(new SqlTranParm { strSql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag ,branch_no ,card_id,mess,flow_no, send_flag_wx,flow_amt) values(@oper_type,@oper_type,'1','0000',@card_id,@mess,@flow_no,'0',@flow_amt )", Parm = param });
            bool reBool = false;
            reBool = tran.SubmitChanges();
            return reBool;
        }


        /// <summary>
        /// 插入会员生日
        /// </summary>
        /// <returns></returns>
        public bool Eshop5InsertNewVipBirthday(string cardId, String sendYear, String operType)
        {
            // Inserts a birthday message with mess_type '2', the send year and send_flag_wx '2'.
            // Eshop5InsertNewVipBirthdayWx differs only in writing send_flag_wx '0'.
            ModSqlExecute tran = new ModSqlExecute();
            SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@oper_type", operType ?? ""),
                new SqlParameter("@card_id", cardId ?? ""),
                new SqlParameter("@send_year", sendYear ?? "")
            };
            tran.Add(new SqlTranParm { strSql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag ,branch_no ,card_id,send_year,send_flag_wx) values('2',@oper_type,'1','0000',@card_id,@send_year,'2')", Parm = param });
            bool reBool = false;
            reBool = tran.SubmitChanges();
            return reBool;
        }

        /// <summary>
        /// 插入会员升降级消息
        /// </summary>
        /// <returns></returns>
        public bool Eshop5InsertNewVipGradeWX(string cardId, string branch_no, DateTime operdate, string content)
        {
            // Inserts a grade-change message. mess_type 'VU' and oper_type 'V' are fixed literals
            // formatted into the SQL, and oper_date comes from the caller. The row gets send_flag
            // '1' and send_flag_wx '0'.
            ModSqlExecute tran = new ModSqlExecute();
            SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@oper_date", operdate),
                new SqlParameter("@branch_no", branch_no ?? ""),
                new SqlParameter("@card_id", cardId ?? ""),
                new SqlParameter("@mess", content ?? "")
            };
            tran.Add(new SqlTranParm
            {
                strSql = string.Format(@"Insert into mess_t_vip_message(mess_type,send_flag,oper_date,branch_no,card_id,oper_type,send_flag_wx ,mess)values('{0}','1',@oper_date,@branch_no,@card_id,'{1}','0',@mess)", "VU", "V"),
                Parm = param
            });
            bool reBool = false;
            reBool = tran.SubmitChanges();
            return reBool;
        }


        /// <summary>
        /// 插入会员生日微信消息
        /// </summary>
        /// <returns></returns>
        public bool Eshop5InsertNewVipBirthdayWx(string cardId, String sendYear, String operType)
        {
            ModSqlExecute tran = new ModSqlExecute();
            SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@oper_type", operType ?? ""),
                new SqlParameter("@card_id", cardId ?? ""),
                new SqlParameter("@send_year", sendYear ?? "")
            };
            tran.Add(new SqlTranParm { strSql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag ,branch_no ,card_id,send_year,send_flag_wx) values('2',@oper_type,'1','0000',@card_id,@send_year,'0')", Parm = param });
            bool reBool = false;
            reBool = tran.SubmitChanges();
            return reBool;
        }


        /// <summary>
        /// 充值发送消息
        /// </summary>
        public bool Eshop5UpdateStatus2(string cardId, string flowId, bool isSendSmsAndWx)
        {
            // Sets com_flag '1' on the savelist row matched by card and flow id.
            // getGiftBrantDataListSQL keeps only com_flag '0', so the row no longer appears there.
            ModSqlExecute tran = new ModSqlExecute();
            SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@card_id", cardId ?? ""),
                new SqlParameter("@flow_id", flowId ?? "")
            };
            tran.Add(new SqlTranParm { strSql = "update t_rm_vip_savelist set com_flag = '1' where card_id = @card_id and flow_id=@flow_id", Parm = param });
            bool reBool = false;
            reBool = tran.SubmitChanges();
            return reBool;
        }
        /// <summary>
        /// Same com_flag update on t_rm_vip_savelist, but matched by flow_no instead of flow_id.
        /// Every savelist row of the card with that flow number is marked.
        /// </summary>
        public bool Eshop5UpdateSaveFlow_no(string cardId, string flow_no, bool isSendSmsAndWx)
        {
            ModSqlExecute tran = new ModSqlExecute();
            SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@card_id", cardId ?? ""),
                new SqlParameter("@flow_no", flow_no ?? "")
            };
            tran.Add(new SqlTranParm { strSql = "update t_rm_vip_savelist set com_flag = '1' where card_id = @card_id and flow_no=@flow_no", Parm = param });
            bool reBool = false;
            reBool = tran.SubmitChanges();
            return reBool;
        }

        /// <summary>
        /// Returns false when a message with this flow_no and oper_type '0' already records
        /// savelist_amt at or above score, and true otherwise. For example, a stored 100 gives
        /// false for score 80 and true for score 120.
        /// </summary>
        public bool Isxiaofczandflow_no(string flow_no, double score)
        {
            bool isok = true;
            ModSqlExecute modSql = new ModSqlExecute();
            string strSql = @"select 1 from mess_t_vip_message where flow_no=@flow_no and oper_type='0' and savelist_amt>=@score ";

            SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@flow_no", flow_no),
                new SqlParameter("@score", score)
            };
            modSql.Add(new SqlTranParm { strSql = strSql, Parm = param });
            DataTable dt = modSql.SelectData();
            if (dt.Rows.Count > 0)
            {
                isok = false;
            }
            return isok;
        }

        /// <summary>
        /// Sets com_flag '1' on the t_rm_payflow rows of this card and flow number.
        /// </summary>
        public bool Eshop5UpdateStatus10(string cardId, string flowNo, bool isSendSmsAndWx)
        {
            ModSqlExecute tran = new ModSqlExecute();
            SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@card_id", cardId ?? ""),
                new SqlParameter("@flow_no", flowNo ?? "")
            };
            tran.Add(new SqlTranParm { strSql = "update t_rm_payflow set com_flag = '1' where card_id = @card_id and flow_no=@flow_no", Parm = param });
            bool reBool = false;
            reBool = tran.SubmitChanges();
            return reBool;
        }

        /// <summary>
        /// 储值寄存
        /// </summary>
        public bool Eshop5UpdateStatus11(string cardNo, string flowNo, bool isSendSmsAndWx)
        {
            // Sets com_flag '1' on the deposit rows in t_rm_tend_luggage_info, matched by card_no
            // (not card_id) and flow number.
            ModSqlExecute tran = new ModSqlExecute();
            SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@card_no", cardNo ?? ""),
                new SqlParameter("@flow_no", flowNo ?? "")
            };
            tran.Add(new SqlTranParm { strSql = "update t_rm_tend_luggage_info set com_flag = '1' where card_no = @card_no and flow_no=@flow_no", Parm = param });
            bool reBool = false;
            reBool = tran.SubmitChanges();
            return reBool;
        }
        /// <summary>
        /// 消费扣款
        /// </summary>
        public bool Eshop5UpdateStatus2(string cardId, string flowNo)
        {
            // Overload without the bool. It runs the same savelist update by card_id and flow_no
            // as Eshop5UpdateSaveFlow_no.
            ModSqlExecute tran = new ModSqlExecute();
            SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@card_id", cardId ?? ""),
                new SqlParameter("@flow_no", flowNo ?? "")
            };
            tran.Add(new SqlTranParm { strSql = "update t_rm_vip_savelist set com_flag = '1' where card_id = @card_id and flow_no=@flow_no", Parm = param });
            bool reBool = false;
            reBool = tran.SubmitChanges();
            return reBool;
        }
        /// <summary>
        /// 累计变更
        /// </summary>
        public bool Eshop5UpdateStatus3(string cardId, string flowId, bool isSendSmsAndWx)
        {
            // Sets com_flag '1' on the acclist row matched by card and flow id, which takes it out
            // of the acclist side of getGiftBrantDataListSQL.
            ModSqlExecute tran = new ModSqlExecute();
            SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@card_id", cardId ?? ""),
                new SqlParameter("@flow_id", flowId ?? "")
            };
            tran.Add(new SqlTranParm { strSql = "update t_rm_vip_acclist set com_flag = '1' where card_id = @card_id and flow_id=@flow_id", Parm = param });
            bool reBool = false;
            reBool = tran.SubmitChanges();
            return reBool;
        }

    }
}
