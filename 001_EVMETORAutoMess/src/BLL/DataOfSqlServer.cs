/*
 * Data access for an automatic member-messaging service on SQL Server. It tests the connection,
 * reads sales totals, operators, settings and the candidate members for each kind of notice, fills
 * the '#' tokens of message templates, and records what has been queued or sent. Most readers
 * build SQL text and pass it to a new ModSqlExecute, whose SelectData returns a DataTable; writers
 * add one parameterised statement and call SubmitChanges, and scalar checks go through
 * DBHelper.GetScalar. mess_t_vip_message is the shared record: candidate queries leave out cards
 * and flows that already have a row of the matching oper_type or mess_type, and the Insert and
 * Update methods write those rows or set com_flag so a notice is not produced twice.
 * t_ms_mess_flow is the send log, where region '0' or NULL marks a waiting message and '1' a sent
 * one; GlobalVar.AppCode and AppName choose between SQL variants.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using EVMETOR.AutoMess.Comm;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Data.SqlClient;
using EVMETOR.AutoMess.Model;
using ChineseCalendar = JalviNo.CalteNo.Common.ChineseCalendar;

namespace EVMETOR.AutoMess.BLL
{
    /// <summary>
    /// 数据提取
    /// </summary>
    public class DataOfSqlServer
    {
        /// <summary>
        /// 测试数据库连接
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <param name="dbName"></param>
        /// <returns></returns>
        public bool TestConnection(string ipAddress, string dbName)
        {
            // The connection is created before the try so that the catch can dispose it. The port
            // setting then decides which host and catalog the connection string names.
            System.Data.SqlClient.SqlConnection SqlConnection1 = null;
            string SConnectionString;
            // Only port "1433" uses the caller's ipAddress and dbName. Any other port ignores both
            // arguments and builds 'ServerName,port' with GlobalVar.DataBase, so with a custom
            // port the test always checks the configured server, whatever is passed in.
            if (GlobalVar.ServerPort.Trim().Equals("1433"))
            {
                // Connect Timeout=5 limits the wait to five seconds, so an unreachable host fails
                // the test quickly. Workstation ID and Application Name only label the session on
                // the server.
                SConnectionString = "Data Source=" + ipAddress.Trim() + ";Initial Catalog=" + dbName.Trim() + ";User ID=" + GlobalVar.DbLogin.Trim() + ";Password=" + GlobalVar.DbPassword.Trim() + ";Connect Timeout=5;Workstation ID= " + Dns.GetHostName().Trim() + ";Application Name=MMSSENDER";
            }
            else
            {
                SConnectionString = "Data Source=" + GlobalVar.ServerName.Trim() + "," + GlobalVar.ServerPort.Trim() + ";Initial Catalog=" + GlobalVar.DataBase.Trim() + ";User ID=" + GlobalVar.DbLogin.Trim() + ";Password=" + GlobalVar.DbPassword.Trim() + ";Connect Timeout=5;Workstation ID= " + Dns.GetHostName().Trim() + ";Application Name=MMSSENDER";
            }
            SqlConnection1 = new System.Data.SqlClient.SqlConnection();
            SqlConnection1.ConnectionString = SConnectionString;
            try
            {
                // Opening is the whole test. Any exception is logged with its full ToString text
                // and reported as false. A successful Open is closed at once and reported as true.
                SqlConnection1.Open();
            }
            catch (Exception ex)
            {
                // The early return skips the Close below, so the connection is released here.
                SqlConnection1.Dispose();
                ErrorLog.WriteErrorLog("连接数据库错误记录：" + ex.ToString());
                return false;
            }
            SqlConnection1.Close();
            return true;
        }

        /// <summary>
        /// 获取短信条数
        /// </summary>
        /// <returns></returns>
        public long GetMessageCount()
        {
            DataTable source_data = new DataTable();
            // Counts log rows with region '1'. UpdateSendFlag and InsertLog write that value for
            // sent messages, so rows still waiting with region '0' or NULL are not counted.
            string sql_comm = @"select count(*) from t_ms_mess_flow where region='1' ";
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            modsql.Add(new SqlTranParm() { strSql = sql_comm, Parm = null });
            source_data = modsql.SelectData();
            long count = 0;
            // A null table or one with no rows leaves count at 0. A DBNull cell prints as an empty
            // string, TryParse fails on it, and the result is also 0.
            if (source_data != null && source_data.Rows.Count >= 1)
            {
                long.TryParse(source_data.Rows[0][0].ToString(), out count);
            }
            return count;
        }

        /// <summary>
        /// 获取远程通知操作员
        /// </summary>
        /// <returns></returns>
        public DataTable GetNoteRmp()
        {
            // Lists operators with decision_flag '1' and a non-empty mobile. authority turns role
            // branch 1 into '总部', 2 into '区域' and any other value into '自营店'. The join runs over
            // the operator's roles, so an operator with two roles comes back twice.
            string strSql = @"select case r.branch when 1 Then '总部' when 2 Then '区域' ELSE '自营店' END AS authority ,p.mobile,p.area_no,p.branch_no,p.oper_id
                            from t_sys_operator p
                            inner join t_sys_oper_roles pr on pr.oper_id=p.oper_id 
                            inner join t_sys_role r on r.role_id=pr.role_id 
                            where decision_flag='1' and ISNULL(mobile,'')<>''";
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            modsql.Add(new SqlTranParm() { strSql = strSql, Parm = null });
            // The result of SelectData replaces the empty DataTable created above and is returned
            // as is.
            getDT = modsql.SelectData();
            return getDT;
        }

        /// <summary>
        /// 获取微信推送操作员
        /// </summary>
        /// <returns></returns>
        public DataTable GetWxrmp()
        {
            // Same query as GetNoteRmp, but it selects openid and requires openid instead of
            // mobile. An operator who has only a mobile number is not listed.
            string strSql = @"select case r.branch when 1 Then '总部' when 2 Then '区域' ELSE '自营店' END AS authority ,p.openid,p.area_no,p.branch_no,p.oper_id
                            from t_sys_operator p
                            inner join t_sys_oper_roles pr on pr.oper_id=p.oper_id 
                            inner join t_sys_role r on r.role_id=pr.role_id 
                            where decision_flag='1' and ISNULL(openid,'')<>''";
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            modsql.Add(new SqlTranParm() { strSql = strSql, Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }

        /// <summary>
        /// 获取微信推送操作员 权限各个门店都有一个超级管理员 什么权限都有
        /// </summary>
        /// <returns></returns>
        public DataTable GetWxAndSmsrmp()
        {
            // Requires both openid and mobile and returns both columns, so only operators who
            // would appear in both GetNoteRmp and GetWxrmp are listed.
            string strSql = @"select case r.branch when 1 Then '总部' when 2 Then '区域' ELSE '自营店' END AS authority ,p.openid,p.area_no,p.branch_no,p.oper_id,p.mobile
                            from t_sys_operator p
                            inner join t_sys_oper_roles pr on pr.oper_id=p.oper_id 
                            inner join t_sys_role r on r.role_id=pr.role_id 
                            where decision_flag='1' and ISNULL(openid,'')<>''  and ISNULL(mobile,'')<>''";
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            modsql.Add(new SqlTranParm() { strSql = strSql, Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }

        /// <summary>
        /// 获取当日销售
        /// </summary>
        /// <returns></returns>
        public DataTable GetSaleData(List<string> branchlst)
        {
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            // GetSaleDateSql builds the text. An empty branch list without "ALL" produces an empty
            // string, and that string is what gets queued here.
            modsql.Add(new SqlTranParm() { strSql = GetSaleDateSql(branchlst), Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }
        /// <summary>
        /// 获取当日销售门店数据
        /// </summary>
        /// <param name="branchlst"></param>
        /// <returns></returns>
        private string GetSaleDateSql(List<string> branchlst)
        {
            string sql_comm = "";
            string wherestr = "";
            // Builds a quoted IN list: {"0001","0002"} becomes ('0001','0002'). TrimEnd removes
            // the trailing comma before the closing parenthesis is added. The list is built even
            // when "ALL" is present, although the "ALL" branch does not use it.
            if (branchlst.Count > 0)
            {
                wherestr = "(";
                foreach (string item in branchlst)
                {
                    wherestr = wherestr + "'" + item + "',";
                }
                wherestr = wherestr.TrimEnd(',');
                wherestr += ")";
            }
            // "ALL" anywhere in the list takes precedence and totals every branch. Otherwise the
            // list filters on the first four characters of branch_no. An empty list matches
            // neither case and sql_comm stays empty.
            if (branchlst.Contains("ALL"))
            {
                // Totals today's 'PT' flow rows, where today means oper_date and getdate() share
                // the same yyyy-mm-dd text. sale_way 'B' rows count negative, so a sale of 100 and
                // a 'B' row of 30 give so_amt 70. Cost is real_qty * cost_price under the same
                // sign rule, and profit is the sum of profit_amt.
                sql_comm = @"SELECT convert(decimal(16,2),sum(case sale_way when 'B' then -1*t_im_flow.sheet_amt else t_im_flow.sheet_amt end )) as so_amt,
                      avg_cost_amt = convert(decimal(16,2),sum(case sale_way when 'B' then (-1*real_qty* cost_price) else (real_qty* cost_price) end)),---销售成本  
                      avg_profit_amt=convert(decimal(16,2),sum(profit_amt))  ---毛利 
                            from t_im_flow 
                            left outer join t_bd_item_info on t_im_flow.item_no = t_bd_item_info.item_no
                            WHERE CONVERT(varchar(10),t_im_flow.oper_date,121) = CONVERT(varchar(10),getdate(),121)
                            and (t_im_flow.trans_no='PT')";
            }
            else if (!string.IsNullOrEmpty(wherestr))
            {
                // Same three totals, limited to branches whose four-character prefix appears in
                // wherestr. The list is appended directly after 'in'.
                sql_comm = @"SELECT convert(decimal(16,2),sum(case sale_way when 'B' then -1*t_im_flow.sheet_amt else t_im_flow.sheet_amt end )) as so_amt,
                     avg_cost_amt = convert(decimal(16,2),sum(case sale_way when 'B' then (-1*real_qty* cost_price) else (real_qty* cost_price) end)),---销售成本  
                     avg_profit_amt=convert(decimal(16,2),sum(profit_amt))  ---毛利 
                            from t_im_flow 
                            left outer join t_bd_item_info on t_im_flow.item_no = t_bd_item_info.item_no
                            WHERE CONVERT(varchar(10),t_im_flow.oper_date,121) = CONVERT(varchar(10),getdate(),121)
                            and (t_im_flow.trans_no='PT') AND LEFT(t_im_flow.branch_no,4) in " + wherestr;
            }

            return sql_comm;
        }


        /// <summary>
        /// 根据区域获取门店
        /// </summary>
        /// <param name="area"></param>
        /// <returns></returns>
        public DataTable GetBranchByArea(string area)
        {
            // Returns every branch_no whose branch_clsno equals area. The area text is formatted
            // into the quoted literal.
            string strSql = string.Format("select branch_no from t_bd_branch_info where branch_clsno='{0}'", area);
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            modsql.Add(new SqlTranParm() { strSql = strSql, Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }

        /// <summary>
        /// 根据区域获取门店带有使用权限的
        /// </summary>
        /// <param name="area"></param>
        /// <returns></returns>
        public DataTable GetBranchByAreaBranchNo(string area)
        {
            // Builds today's midnight as text from the local clock without zero padding, so month
            // 3 is written '3-' rather than '03-'. The text becomes the lower bound of the sale
            // window below.
            DateTime nowtime = DateTime.Now;
            string year = nowtime.Year + "-";
            string month = nowtime.Month + "-";
            string day = nowtime.Day.ToString();
            string nowtimes = year + month + day + " 00:00:00 ";
            // The WHERE on b.oper_date keeps only branches in the area that have at least one
            // t_rm_saleflow row between midnight and now. Results are grouped by the
            // four-character prefix, so several branch numbers that share a prefix come back as
            // one row.
            string strSql = string.Format(@"select left(a.branch_no,4) as branch_no  
                                        from t_bd_branch_info a
                                        left join  t_rm_saleflow b on b.branch_no = a.branch_no

                                        where a.branch_clsno='{0}' and b.oper_date >= '{1}'  AND b.oper_date <= getdate()    

                                        group by left(a.branch_no,4) ", area, nowtimes);

            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            modsql.Add(new SqlTranParm() { strSql = strSql, Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }
        /// <summary>
        /// 获取所有有效的门店
        /// </summary>
        /// <returns></returns>
        public DataTable GetEffectiveBranchNos()
        {

            // Same midnight text as GetBranchByAreaBranchNo, from the local clock with unpadded
            // month and day.
            DateTime nowtime = DateTime.Now;
            string year = nowtime.Year + "-";
            string month = nowtime.Month + "-";
            string day = nowtime.Day.ToString();
            string nowtimes = year + month + day + " 00:00:00 ";
            // Returns the four-character prefix of every branch with a sale flow since midnight,
            // across all areas, one row per prefix.
            string strSql = @" select left(a.branch_no,4) as branch_no 
                            from t_bd_branch_info a
                            left join  t_rm_saleflow b on b.branch_no = a.branch_no 
                            where  b.oper_date >= '" + nowtimes + "' AND b.oper_date <= getdate()  group by left(a.branch_no,4) ";

            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            modsql.Add(new SqlTranParm() { strSql = strSql, Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }

        /// <summary>
        /// 根据门店获取当日销售数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetBranchSaleData(List<string> branchlist)
        {
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            string sql_comm = "";
            string wherestr = "";
            // IN list is built the same way as in GetSaleDateSql. An empty list without "ALL"
            // leaves sql_comm empty, and that text is still added and executed below.
            if (branchlist.Count > 0)
            {
                wherestr = "(";
                foreach (string item in branchlist)
                {
                    wherestr = wherestr + "'" + item + "',";
                }
                wherestr = wherestr.TrimEnd(',');
                wherestr += ")";
            }
            if (branchlist.Contains("ALL"))
            {
                // Per-prefix totals with a supplier split. Items whose item_sup_flag is 'A' or
                // missing use real_qty * cost_price and profit_amt. Other items split the signed
                // amount by sup_rate: a sale of 100 at sup_rate 0.2 gives cost 80 and profit 20,
                // and a 'B' row of 100 gives -80 and -20. branch_name comes from
                // dbo.fn_get_branch_name on the prefix.
                sql_comm = @"SELECT  LEFT(t_im_flow.branch_no,4)  AS branch_no,
                            dbo.fn_get_branch_name(LEFT(t_im_flow.branch_no,4)) AS branch_name,
                            convert(decimal(16,2),sum(case sale_way when 'B' then -1*t_im_flow.sheet_amt else t_im_flow.sheet_amt end )) as so_amt,
                            avg_cost_amt = convert(decimal(16,2),sum((case isnull(t_bd_item_info.item_sup_flag,'A') 
	                             when 'A' then (case sale_way when 'B' then (-1*real_qty* cost_price) else (real_qty* cost_price) end)
	                             else (case sale_way  when 'B' then -1*sheet_amt else sheet_amt end)*(1-isnull(t_bd_item_info.sup_rate,0)) end ))),---销售成本  
                            avg_profit_amt=convert(decimal(16,2),sum((case isnull(t_bd_item_info.item_sup_flag,'A') when 'A' then profit_amt  else (case sale_way  when 'B' then -1*sheet_amt else sheet_amt end)*isnull(t_bd_item_info.sup_rate,0)  end )))  ---毛利 
                            from t_im_flow 
                            left outer join t_bd_item_info on t_im_flow.item_no = t_bd_item_info.item_no
                            WHERE CONVERT(varchar(10),t_im_flow.oper_date,121) = CONVERT(varchar(10),getdate(),121)
                            and (t_im_flow.trans_no='PT')  GROUP BY LEFT(t_im_flow.branch_no,4) ";
            }
            else if(!string.IsNullOrEmpty(wherestr))
            {
                // Same per-prefix query, with the prefixes in wherestr applied before grouping.
                sql_comm = @"SELECT LEFT(t_im_flow.branch_no,4)  AS branch_no,
                            dbo.fn_get_branch_name(LEFT(t_im_flow.branch_no,4)) AS branch_name,
                            convert(decimal(16,2),sum(case sale_way when 'B' then -1*t_im_flow.sheet_amt else t_im_flow.sheet_amt end )) as so_amt,
                            avg_cost_amt = convert(decimal(16,2),sum((case isnull(t_bd_item_info.item_sup_flag,'A') 
	                             when 'A' then (case sale_way when 'B' then (-1*real_qty* cost_price) else (real_qty* cost_price) end)
	                             else (case sale_way  when 'B' then -1*sheet_amt else sheet_amt end)*(1-isnull(t_bd_item_info.sup_rate,0)) end ))),---销售成本  
                            avg_profit_amt=convert(decimal(16,2),sum((case isnull(t_bd_item_info.item_sup_flag,'A') when 'A' then profit_amt  else (case sale_way  when 'B' then -1*sheet_amt else sheet_amt end)*isnull(t_bd_item_info.sup_rate,0)  end )))  ---毛利 
                            from t_im_flow 
                            left outer join t_bd_item_info on t_im_flow.item_no = t_bd_item_info.item_no
                            WHERE CONVERT(varchar(10),t_im_flow.oper_date,121) = CONVERT(varchar(10),getdate(),121)
                            and (t_im_flow.trans_no='PT') AND LEFT(t_im_flow.branch_no,4) in " + wherestr + "  GROUP BY LEFT(t_im_flow.branch_no,4) ";
            }

            modsql.Add(new SqlTranParm() { strSql = sql_comm, Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }

        /// <summary>
        /// 使用ID读取System表中的子系统标识
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="strSystemValue"></param>
        /// <returns></returns>
        public string GetSystemValue(string systemId, string strSystemValue)
        {
            // strSystemValue is the fallback. It is returned unchanged when systemId is the empty
            // string or no value comes back, and replaced by the stored value otherwise.
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // Only the exact empty string skips the query. A null systemId differs from "" and is
            // sent through NewPara as an empty value.
            if (systemId != "")
            {
                strSql.Append(" SELECT sys_var_value ");
                strSql.Append(" FROM t_sys_system    ");
                strSql.Append(" WHERE sys_var_id =@sys_var_id ");

                //执行查询
                object result = DBHelper.GetScalar(strSql.ToString(), new SqlParameter[] { NewPara("@sys_var_id", systemId) });
                //返回查询结果
                if (result != null)
                {
                    strSystemValue = result.ToString();
                }
            }
            return strSystemValue;
        }

        /// <summary>
        /// 设置短信平台的相关配置信息
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="varValue"></param>
        /// <returns></returns>
        public bool SetSystemValue(string systemId, string varValue)
        {
            try
            {
                string strSql = null;
                object ob = null;
                
                // Upsert in two round trips. It first counts the rows with this id; none leads to
                // an INSERT with an empty sys_var_name, one or more to an UPDATE of every row with
                // that id.
                strSql = "SELECT count(1) FROM t_sys_system WHERE sys_var_id =@sys_var_id";
                ob = DBHelper.GetScalar(strSql.ToString(), new SqlParameter[] { NewPara("@sys_var_id", systemId) });
                // Convert.ToInt16 reads the count from the scalar, and zero selects the INSERT
                // text.
                if (Convert.ToInt16(ob) == 0)
                {
                    strSql = "Insert into t_sys_system (sys_var_id, sys_var_value,sys_var_name) values (@sys_var_id, @sys_var_value,'')";
                }
                else
                {
                    strSql = "Update t_sys_system set sys_var_value = @sys_var_value WHERE sys_var_id =@sys_var_id";
                }
                // Both parameters are bound every time, because the INSERT and the UPDATE each use
                // both names.
                DBHelper.ExecuteCommand(strSql, NewPara("@sys_var_id", systemId), NewPara("@sys_var_value", varValue));
            }
            catch (Exception ex)
            {
                // Any failure goes to the caller, so true is returned only after ExecuteCommand
                // has completed.
                throw ex;
            }

            return true;
        }

        /// <summary>
        /// 获取名称
        /// </summary>
        /// <returns></returns>
        public string GetCustomName()
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            string name = "";
            // TOP 1 without ORDER BY takes whichever customer row the server returns first. With
            // several rows in t_sys_customer, which name comes back is not fixed.
            strSql.Append(" SELECT top 1 name ");
            strSql.Append(" FROM t_sys_customer    ");

            //执行查询
            object result = DBHelper.GetScalar(strSql.ToString());
            //返回查询结果
            if (result != null)
            {
                name = result.ToString();
            }
            return name;
        }

        /// <summary>
        /// 自动发送信息时获得Message对象的方法
        /// </summary>
        /// <returns></returns>
        public DataTable GetMessageInfoAuto()
        {
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            // The result is a single row whose columns are the auto-send settings chosen by
            // getObjpoDataListSql for the current AppCode.
            modsql.Add(new SqlTranParm() { strSql = getObjpoDataListSql(), Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }
        /// <summary>
        /// 自动发送信息的参数设置数据提取
        /// </summary>
        /// <returns></returns>
        private string getObjpoDataListSql()
        {
            StringBuilder v_sql = new StringBuilder();
            // AppCode is lower-cased and compared with three literals and two constants. A match
            // gets the long column list; any other code gets the short list, which has no
            // consumer_jici, marking_send, vip_useday or the later *_save columns. Code reading
            // those columns must allow for that.
            if (GlobalVar.AppCode.ToLower() == "ebeauty5" || GlobalVar.AppCode.ToLower() == "eshop5" || GlobalVar.AppCode.ToLower() == "eshopfs5" || GlobalVar.AppCode.ToLower() == EVMETOR.AutoMess.Model.Constant.ehop_EBEAUTY5_5_DB_Name || GlobalVar.AppCode.ToLower() == ProductInfo.ehopYYT6_DB_Name.ToLower())
            {
                v_sql.Append(" SELECT                                                                                                        ");
                // Each column is a scalar subquery on mess_t_sys_system that matches sys_var_id
                // ignoring case and outer spaces. A missing setting gives NULL unless it is
                // wrapped in isnull. An id stored twice returns two values, which SQL Server
                // rejects in a scalar subquery, so each id must appear at most once.
                v_sql.Append("(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'daysum') ) )) as 'daysum',");
                v_sql.Append("(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'vip'  ) ) )) as 'vip', ");
                v_sql.Append("(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'vipbabybirthday'  ) ) )) as 'vipbabybirthday', ");
                v_sql.Append("(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'acc_num') ) )) as 'acc_num', ");
                v_sql.Append("(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'remainderIntegral') ) )) as 'remainderIntegral', ");
                v_sql.Append("(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'consumer_auto') ) )) as 'consumer_auto', ");
                v_sql.Append("(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'auto_time') ) )) as  'auto_time' , ");
                v_sql.Append("(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'savecard_pay') ) )) as  'savecard_pay' , ");
                v_sql.Append("(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'card_save') ) )) as  'card_save' , ");
                v_sql.Append("(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'card_little') ) )) as  'card_little' , ");
                // time_Start and time_end fall back to '09:00' and '19:00' when the setting is
                // absent.
                v_sql.Append("isnull((SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'time_Start') ) )),'09:00') as  'time_Start' , ");
                v_sql.Append("isnull((SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'time_end') ) )),'19:00') as  'time_end' , ");
                // link_net_messname is the one column read from t_sys_system instead of
                // mess_t_sys_system.
                v_sql.Append("(SELECT sys_var_value   FROM t_sys_system WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'link_net_messname' ) ) )) as 'link_net_messname', ");
                // vip_new and vip_giv3 fall back to an empty string rather than NULL.
                v_sql.Append(" isnull((SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'vip_new') ) )),'') as  'vip_new' , ");
                v_sql.Append(" isnull((SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'vip_giv3') ) )),'') as  'vip_giv3', ");
                // When saleSMS_sendTitem is absent, the default is a 'start/end' pair. The start
                // is 24 hours before now, as style 121 cut to 16 characters (yyyy-mm-dd hh:mi).
                // The end is a fixed far-future minute, and '/' separates the two.
                v_sql.Append(@" isnull((SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'saleSMS_sendTitem') ) ))
                            ,CONVERT(varchar(16),DATEADD(hh,-24,GETDATE()),121)+'/2099-01-01 23:59') as  'saleSMS_sendTitem',   ");
                v_sql.Append("(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'gift_grant') ) )) as 'gift_grant', ");
                v_sql.Append("(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'consumer_jici') ) )) as 'consumer_jici', ");
                v_sql.Append("(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'jici_save') ) )) as 'jici_save' ");
                v_sql.Append(",(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'marking_send') ) )) as 'marking_send'");
                v_sql.Append(",(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'fanli_save') ) )) as 'fanli_save' ");
                v_sql.Append(",(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'gift_overdate') ) )) as 'gift_overdate' ");
                v_sql.Append(",(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'vip_useday') ) )) as 'vip_useday' ");
                v_sql.Append(",(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'vip_sale_single') ) )) as 'vip_sale_single' ");
                v_sql.Append(",(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'jc_save') ) )) as 'jc_save' ");
                v_sql.Append(",(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'qh_save') ) )) as 'qh_save' ");
                v_sql.Append(",(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'th_save') ) )) as 'th_save' ");
                v_sql.Append(",(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'vip_grade') ) )) as 'vip_grade' ");
                v_sql.Append(",(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'vip_iteminstructions') ) )) as 'vip_iteminstructions' ");
                v_sql.Append(",(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'clearmsg_save') ) )) as 'clearmsg_save' ");
                v_sql.Append(",(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'vipbirthday_save') ) )) as 'vipbirthday_save' ");
                // When AppCode equals ProductInfo.ehopYYT6_DB_Name, plusvip_save and
                // plusvip_overdate are appended after the shared long list.
                if (GlobalVar.AppCode.ToLower() == ProductInfo.ehopYYT6_DB_Name.ToLower())
                {
                    v_sql.Append(",(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'plusvip_save') ) )) as 'plusvip_save' ");
                    v_sql.Append(",(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'plusvip_overdate') ) )) as 'plusvip_overdate' ");
                }
            }
            else
            {
                // The short list repeats the long one's columns up to gift_grant and then adds
                // only vip_sale_single and gift_overdate.
                v_sql.Remove(0, v_sql.Length);
                v_sql.Append(" SELECT                                                                                                        ");
                v_sql.Append("(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'daysum') ) )) as 'daysum',");
                v_sql.Append("(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'vip'  ) ) )) as 'vip', ");
                v_sql.Append("(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'vipbabybirthday'  ) ) )) as 'vipbabybirthday', ");
                v_sql.Append("(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'acc_num') ) )) as 'acc_num', ");
                v_sql.Append("(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'remainderIntegral') ) )) as 'remainderIntegral', ");
                v_sql.Append("(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'consumer_auto') ) )) as 'consumer_auto', ");
                v_sql.Append("(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'auto_time') ) )) as  'auto_time' , ");
                v_sql.Append("(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'savecard_pay') ) )) as  'savecard_pay' , ");
                v_sql.Append("(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'card_save') ) )) as  'card_save' , ");
                v_sql.Append("(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'card_little') ) )) as  'card_little' , ");
                v_sql.Append("isnull((SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'time_Start') ) )),'09:00') as  'time_Start' , ");
                v_sql.Append("isnull((SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'time_end') ) )),'19:00') as  'time_end' , ");
                v_sql.Append("(SELECT sys_var_value   FROM t_sys_system WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'link_net_messname' ) ) )) as 'link_net_messname', ");
                v_sql.Append(" isnull((SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'vip_new') ) )),'') as  'vip_new' , ");
                v_sql.Append(" isnull((SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'vip_giv3') ) )),'') as  'vip_giv3', ");
                v_sql.Append(@" isnull((SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'saleSMS_sendTitem') ) ))
                            ,CONVERT(varchar(16),DATEADD(hh,-24,GETDATE()),121)+'/2099-01-01 23:59') as  'saleSMS_sendTitem',   ");
                v_sql.Append("(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'gift_grant') ) )) as 'gift_grant' ");
                v_sql.Append(",(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'vip_sale_single') ) )) as 'vip_sale_single' ");
                v_sql.Append(",(SELECT sys_var_value   FROM mess_t_sys_system  WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'gift_overdate') ) )) as 'gift_overdate' ");

            }
            return v_sql.ToString();
        }

        /// <summary>
        /// 购买指定金额的会员,获得手机号码
        /// </summary>
        /// <param name="price">金额</param>
        /// <param name="beginTime">开始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <returns></returns>
        public DataTable GetObjpoAllList4(int price, string beginTime, string endTime)
        {
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            // beginTime and endTime go into the SQL as text and are compared with the message
            // rows' oper_date on the server.
            modsql.Add(new SqlTranParm() { strSql = getObjpoDataListSql4(price, beginTime, endTime), Parm = null });

            getDT = modsql.SelectData();
            return getDT;
        }


        /// <summary>
        /// 购买指定金额的会员,获得手机号码
        /// </summary>
        /// <param name="price">金额</param>
        /// <returns></returns>
        private string getObjpoDataListSql4(int price, string beginTitem, string endTitem)
        {
            StringBuilder v_sql = new StringBuilder();
            // Joins active cards (card_status '0') to message rows of oper_type '0' or 'F' that
            // are still unsent (send_flag '0'). DISTINCT removes repeated rows, and select_flag
            // starts every row at '0'.
            v_sql.Append(" SELECT distinct select_flag = '0',A.card_id,A.card_no,vip_name,vip_tel,social_id,mobile,vip_add,live_place,b.card_id as card_id ,b.flow_no as flow_no,b.flow_id as flow_id                                                          ");
            v_sql.Append(" FROM t_rm_vip_info as A ,                                               ");
            // flow_amt must be at least price. price is written as a quoted literal, so with price
            // 50 the test reads flow_amt >= '50' and the server converts the text for the
            // comparison.
            v_sql.Append(" (select card_id,flow_no,flow_id,oper_date  from  mess_t_vip_message  where card_id is not null and (oper_type = '0' or oper_type='F') and send_flag = '0' and  flow_amt >='" + price + "') as  b WHERE  A.card_status = '0' AND   (A.card_id = b.card_id ) ");
            // The window includes both ends and is applied to the message row's oper_date.
            v_sql.Append(" and b.oper_date >= '" + beginTitem + "' and b.oper_date <= '" + endTitem + "' ");
            return v_sql.ToString();
        }

        /// <summary>
        /// 获取手机绑定短信提示内容
        /// </summary>
        /// <param name="beginTitem"></param>
        /// <param name="endTitem"></param>
        /// <returns></returns>
        private string GetMobilePayMessSql(string beginTitem, string endTitem)
        {
            // Selects unsent 'P' message rows in the window; a missing send_flag counts as '0'.
            // They are joined to t_sys_operator through card_id = oper_id, so the mobile returned
            // is the operator's. Eshop5UpdateMobilePayMessDuanXin marks such a row sent.
            string sql = @"SELECT a.card_id,oper_name,b.mobile ,mess,flow_id 	from mess_t_vip_message a 
		                inner join t_sys_operator b on a.card_id=b.oper_id 
		                where isnull(a.send_flag,'0')='0' and a.oper_type='P' 
                       and a.oper_date >= '" + beginTitem + "' and a.oper_date <= '" + endTitem + "'  ";
            return sql;
        }

        /// <summary>
        /// Shop5会员促销处理过按金额购买会员
        /// </summary>
        /// <param name="price"></param>
        /// <param name="beginTitem"></param>
        /// <param name="endTitem"></param>
        /// <returns></returns>
        private string getObjpoDataListSqliShop4(decimal price, string beginTitem, string endTitem)
        {
            StringBuilder v_sql = new StringBuilder();
            // Three-way join: an active member, a pending '0' or 'F' message row, and a payflow
            // row with sell_way 'A' for the same card. Unlike getObjpoDataListSql4, the amount
            // test uses the payflow's sale_amount (missing read as 0) and the window uses the
            // payflow's oper_date.
            v_sql.Append(" SELECT distinct select_flag = '0',A.card_id,A.card_no,vip_name,vip_tel,social_id,mobile,vip_add,live_place,b.card_id as card_id ,b.flow_no as flow_no,b.flow_id as flow_id                                                          ");
            v_sql.Append(" FROM t_rm_vip_info as A ,                                               ");
            v_sql.Append(" (select card_id,flow_no,flow_id from  mess_t_vip_message  where card_id is not null  ");
            v_sql.Append("   and (oper_type = '0' or oper_type='F') and send_flag = '0') as  b, ");
            v_sql.Append(" (select isnull(sale_amount,0) as sale_money,card_id, flow_no,oper_date  from t_rm_payflow where card_id is not null and sell_way='A'  )  as c ");
            v_sql.Append("  WHERE  A.card_status = '0' AND (A.card_id = b.card_id ) and (A.card_id = c.card_id) ");
            // c.flow_no = b.flow_no ties the payment to the flow the message was written for. A
            // large payment on another flow of the same card does not qualify.
            v_sql.Append("  and (c.card_id = b.card_id) and c.sale_money >='" + price + "' and c.flow_no = b.flow_no ");
            v_sql.Append(" and c.oper_date >= '" + beginTitem + "' and c.oper_date <= '" + endTitem + "' ");
            return v_sql.ToString();

        }


        /// <summary>
        /// 购买指定金额的会员,获得手机号码
        /// </summary>
        /// <param name="price">金额</param>
        /// <param name="beginTitem">开始日期</param>
        /// <param name="endTitem">结束日期</param>
        /// <returns></returns>
        public DataTable GetObjpoAllListiShop4(decimal price, string beginTitem, string endTitem)
        {
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            // price stays a decimal here, so a fractional threshold such as 99.5 reaches the SQL
            // literal unchanged.
            modsql.Add(new SqlTranParm() { strSql = getObjpoDataListSqliShop4(price, beginTitem, endTitem), Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }
        /// <summary>
        /// 发送提示
        /// </summary>
        /// <param name="beginTitem"></param>
        /// <param name="endTitem"></param>
        /// <returns></returns>
        public DataTable GetMobilePayMess(string beginTitem, string endTitem)
        {
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            // Each pending 'P' row comes back with card_id, oper_name, the operator's mobile, mess
            // and flow_id.
            modsql.Add(new SqlTranParm() { strSql = GetMobilePayMessSql(beginTitem, endTitem), Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }


        /// <summary>
        /// 返利余额
        /// </summary>
        /// <returns></returns>
        private string getObjpoDataListSqlfanli(string beginTitem, string endTitem)
        {
            StringBuilder sbSql = new StringBuilder();
            // Returns rebate rows in the window whose own send_flag is '1', joined to the message
            // for the same card with flow_no equal to voucher_no. A rebate is returned only when
            // such a message exists with send_flag other than '1' and with mess equal to send_cnt
            // or empty. voucher_no is returned under the name flow_no.
            sbSql.Append(@"
                select a.voucher_no AS flow_no,  mobile,a.card_id, vip_name,a.oper_date,b.flow_id,b.mess
                from t_rm_vip_rebate a 
                left join mess_t_vip_message b on a.card_id= b.card_id and a.voucher_no=b.flow_no 
                left join t_rm_vip_info c on a.card_id=c.card_id

                where a.oper_date >= '" + beginTitem + "' and a.oper_date <= '" + endTitem + @"'

                AND b.send_flag<>'1' AND a.send_flag='1'  AND (a.send_cnt=b.mess or isnull(b.mess,'')='')
            ");
            return sbSql.ToString();
        }

        /// <summary>
        /// 几次余额
        /// </summary>
        /// <param name="count">次数</param>
        /// <returns></returns>
        private string getObjpoDataListSqlijici(int count, string beginTitem, string endTitem)
        {
            StringBuilder v_sql = new StringBuilder();
            // Reads stored-service sale flows with their stored sheet. server_name and the
            // consuming branch name come from correlated subqueries. tel_no, cust_no and cust_name
            // are renamed mobile, card_id and vip_name, the column names the other candidate
            // queries return.
            v_sql.Append(@" SELECT a.sheet_no AS flow_no, tel_no AS mobile,cust_no as card_id,cust_name as vip_name,a.oper_date,a.flow_id,a.branch_no as consum_branch_no,b.valid_date as expire_date,
                            (SELECT s.server_name FROM t_rm_vip_storedinfo s WHERE s.server_no=b.server_no) AS server_name,
                            (SELECT r.branch_name FROM t_bd_branch_info r WHERE r.branch_no=a.branch_no) AS consum_branch_name FROM
                            t_rm_vip_stored_saleflow  a
                            LEFT JOIN t_rm_vip_stored B
                            ON a.sheet_no=b.sheet_no
                            WHERE 1=1 ");
            // The window applies to the sale flow's oper_date and includes both ends.
            v_sql.Append(" and a.oper_date >= '" + beginTitem + "' and a.oper_date <= '" + endTitem + "' ");
            // consume_count must be strictly greater than count. With count 3, a flow with
            // consume_count 4 is returned and one with 3 is not.
            v_sql.Append("  AND consume_count>'" + count + "' ");
            return v_sql.ToString();
        }

        /// <summary>
        /// 余额返利处理
        /// </summary>
        /// <param name="beginTitem"></param>
        /// <param name="endTitem"></param>
        /// <returns></returns>
        public DataTable GetObjpoAllListfanli(string beginTitem, string endTitem)
        {
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            // There is no threshold here: every rebate in the window that passes the message test
            // is returned.
            modsql.Add(new SqlTranParm() { strSql = getObjpoDataListSqlfanli(beginTitem, endTitem), Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }
        /// <summary>
        /// 几次余额余额达到多少次
        /// </summary>
        /// <param name="price"></param>
        /// <param name="beginTitem"></param>
        /// <param name="endTitem"></param>
        /// <returns></returns>
        public DataTable GetObjpoAllListijici(int price, string beginTitem, string endTitem)
        {
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            // price is passed on as the consume_count threshold of getObjpoDataListSqlijici.
            modsql.Add(new SqlTranParm() { strSql = getObjpoDataListSqlijici(price, beginTitem, endTitem), Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }

        /// <summary>
        /// 卡片充值提示
        /// </summary>
        /// <param name="beginTitem">开始时间</param>
        /// <param name="endTitem">结束时间</param>
        /// <returns></returns>
        public DataTable GetCardPay(string beginTitem, string endTitem)
        {
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            // UpdateStatus2 later sets com_flag '1' on the savelist row, which takes it out of
            // this result.
            modsql.Add(new SqlTranParm() { strSql = getCardPaySql(beginTitem, endTitem), Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }


        private string getCardPaySql(string beginTitem, string endTitem)
        {
            StringBuilder v_sql = new StringBuilder();
            // One row per card and flow. Oper_type '5' savelist rows still at com_flag '0' are
            // grouped, so several entries on one flow collapse into one. flow_id is the largest in
            // the group, and msflowid is the largest mess_t_vip_message flow_id for the same card
            // and flow, or NULL when there is none.
            v_sql.Append(" SELECT distinct select_flag = '0',A.card_id,A.card_no,vip_name,vip_tel,social_id,mobile,vip_add,live_place,b.card_id as card_id,b.flow_no as flow_no,MAX(b.flow_id) as flow_id,(select max(flow_id) from mess_t_vip_message where card_id=b.card_id and flow_no=b.flow_no) as msflowid ");
            v_sql.Append(" FROM t_rm_vip_info as A  left join t_rm_vip_savelist b on a.card_id=b.card_id ");
            // Only cards that have a qualifying savelist row are returned, and the window applies
            // to ope_date.
            v_sql.Append(" WHERE b.card_id is not null and b.oper_type = '5' and b.com_flag = '0' and  a.card_status = '0' ");
            v_sql.Append(" and b.ope_date >= '" + beginTitem + "' and b.ope_date <= '" + endTitem + "' ");
            // The flow must also appear in t_rm_saleflow; a savelist row without a sale flow is
            // not reported.
            v_sql.Append(" and exists(select 1 from t_rm_saleflow where flow_no=b.flow_no) ");
            v_sql.Append(" group by A.card_id,A.card_no,vip_name,vip_tel,social_id,mobile,vip_add,live_place,b.card_id,b.flow_no ");
            // Newest first, ordered by the group's largest flow_id.
            v_sql.Append(" order by max(b.flow_id) desc ");
            return v_sql.ToString();
        }

        /// <summary>
        /// 计次卡充值提示
        /// </summary>
        /// <param name="beginTitem"></param>
        /// <param name="endTitem"></param>
        /// <returns></returns>
        public DataTable GetCardJcList(string beginTitem, string endTitem)
        {
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            // is_jc true selects sell_way 'A' luggage rows and tests them against existing 'H'
            // messages.
            modsql.Add(new SqlTranParm() { strSql = getCardJcqhSql(beginTitem, endTitem, true), Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }

        /// <summary>
        /// 计次卡充值提示
        /// </summary>
        /// <param name="beginTitem"></param>
        /// <param name="endTitem"></param>
        /// <returns></returns>
        public DataTable GetCardQhList(string beginTitem, string endTitem)
        {
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            // is_jc false selects sell_way 'B' luggage rows and tests them against existing 'Q'
            // messages.
            modsql.Add(new SqlTranParm() { strSql = getCardJcqhSql(beginTitem, endTitem, false), Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }
        /// <summary>
        /// 计次取货卡充值
        /// </summary>
        /// <param name="beginTitem"></param>
        /// <param name="endTitem"></param>
        /// <param name="is_jc">true为寄存，false为取货</param>
        /// <returns></returns>
        private string getCardJcqhSql(string beginTitem, string endTitem, bool is_jc)
        {
            StringBuilder v_sql = new StringBuilder();
            // Luggage rows are matched to members by card_no, not card_id. branch_name is looked
            // up on the first four characters of the luggage row's branch_no.
            v_sql.Append(" SELECT distinct select_flag = '0',A.card_id,A.card_no,vip_name,vip_tel,social_id,mobile,vip_add,live_place,b.flow_no as flow_no,b.flow_id as flow_id,b.item_no as item_no,b.other2,b.oper_date,b.branch_no ,branch_name=(select top 1 branch_name  FROM dbo.t_bd_branch_info WHERE branch_no=left(b.branch_no,4))     ");
            v_sql.Append(" FROM t_rm_vip_info as A ,   ");
            if (is_jc)
            {
                // Rows need a non-empty card_no, com_flag '0' or missing, and a memo other than
                // the fixed marker text. A NULL memo also fails the != test and is left out.
                v_sql.Append(" (select card_no,flow_no,flow_id,oper_date,item_no,other2,branch_no  from  t_rm_tend_luggage_info  where  ISNULL(card_no,'')<>''  and (sell_way = 'A' )  AND  ISNULL(com_flag,'0') = '0' AND memo!='计次充值寄存')  as  b  ");
            }
            else
            {
                v_sql.Append(" (select card_no,flow_no,flow_id,oper_date,item_no,other2,branch_no  from  t_rm_tend_luggage_info  where  ISNULL(card_no,'')<>''  and ( sell_way = 'B')  AND  ISNULL(com_flag,'0') = '0' AND memo!='计次充值寄存')  as  b  ");
            }
            v_sql.Append(" WHERE  A.card_status = '0' AND   (A.card_no = b.card_no ) ");
            // The window applies to the luggage row's oper_date and includes both ends.
            v_sql.Append(" and b.oper_date >= '" + beginTitem + "' and b.oper_date <= '" + endTitem + "' ");
            if (is_jc)
            {
                // Leaves out flows that already have an 'H' message dated inside the same window.
                // Eshop5InsertNewjcqhGrant and Eshop5InsertWXNewjcqhGrant write such rows when
                // jcFlag is true, so each flow is reported once per window.
                v_sql.Append("  and b.flow_no not in (select flow_no from mess_t_vip_message where oper_type='H' and oper_date >='" + beginTitem + "' and oper_date <= '" + endTitem + "' )  ");
            }
            else
            {
                // Same exclusion for 'Q' messages, which the same insert methods write when jcFlag
                // is false.
                v_sql.Append("  and b.flow_no not in (select flow_no from mess_t_vip_message where oper_type='Q' and oper_date >= '" + beginTitem + "' and oper_date <= '" + endTitem + "' )  ");
            }
            return v_sql.ToString();
        }

        /// <summary>
        /// 会员退货提示
        /// </summary>
        /// <param name="beginTitem"></param>
        /// <param name="endTitem"></param>
        /// <returns></returns>
        public DataTable GetCardThList(string beginTitem, string endTitem)
        {
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            // Eshop5UpdateStatus10 closes the matching payflow rows by setting com_flag '1', which
            // takes them out of this result.
            modsql.Add(new SqlTranParm() { strSql = getCardThSql(beginTitem, endTitem), Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }
        /// <summary>
        /// 会员退货提示
        /// </summary>
        /// <param name="beginTitem"></param>
        /// <param name="endTitem"></param>
        /// <returns></returns>
        private string getCardThSql(string beginTitem, string endTitem)
        {
            StringBuilder v_sql = new StringBuilder();
            // Payflow rows with sell_way 'B' and com_flag '0' or missing are joined to pending '0'
            // or 'F' message rows with the same card and flow_no. The message's flow_id is
            // returned twice, as flow_id and as msflowid.
            v_sql.Append(" SELECT distinct select_flag = '0',A.card_id,A.card_no,vip_name,vip_tel,social_id,mobile,vip_add,live_place,b.flow_no as flow_no,c.flow_id as flow_id,c.flow_id as msflowid    ");
            v_sql.Append(" FROM t_rm_vip_info as A ,   ");
            v_sql.Append(" (select card_no,card_id,flow_no,flow_id,oper_date from  t_rm_payflow  where  ISNULL(card_id,'')<>''  and  sell_way = 'B' and  ISNULL(com_flag,'0') = '0'  ) as  b    ");
            v_sql.Append(" , (select card_id,flow_no,flow_id from  mess_t_vip_message  where card_id is not null  " +
                "                    and (oper_type = '0' or oper_type='F') and send_flag = '0') as  c ");
            v_sql.Append(" WHERE  A.card_status = '0' AND   (A.card_id = b.card_id )   and (c.card_id = b.card_id)  AND c.flow_no=b.flow_no");
            // The window applies to the payflow's oper_date.
            v_sql.Append(" and b.oper_date >= '" + beginTitem + "' and b.oper_date <= '" + endTitem + "' ");
            return v_sql.ToString();
        }

        /// <summary>
        /// 会员升级提醒
        /// </summary>
        /// <param name="beginTitem"></param>
        /// <param name="endTitem"></param>
        /// <returns></returns>
        public DataTable GetVipUpgradeList(string beginTitem, string endTitem)
        {
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            // Each row carries card_id, vip_name, mobile, the member's branch_no, the record's
            // oper_date and flow_id.
            modsql.Add(new SqlTranParm() { strSql = GetVipUpgradeSql(beginTitem, endTitem), Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }
        /// <summary>
        /// 会员升级提醒sql
        /// </summary>
        /// <param name="beginTitem"></param>
        /// <param name="endTitem"></param>
        /// <returns></returns>
        private string GetVipUpgradeSql(string beginTitem, string endTitem)
        {
            StringBuilder v_sql = new StringBuilder();
            // Combines automatic upgrade records and manual grade records, each in the window by
            // its oper_date. A record is kept only when its flow_id is the largest for that card
            // in the member's current branch_no, so each source gives at most one row per card.
            v_sql.Append(@"select * from (
	                            SELECT  a.card_id ,b.vip_name ,b.mobile,b.branch_no ,a.oper_date ,a.flow_id   
	                            FROM t_rm_vipupgrade_record a  
	                            INNER JOIN t_rm_vip_info b ON a.card_id = b.card_id 

	                            WHERE a.oper_date >= '" + beginTitem + @"'  AND a.oper_date <= '" + endTitem + @"' 
                                    and  flow_id =(select max(flow_id) from t_rm_vipupgrade_record where card_id=a.card_id and branch_no=b.branch_no)  

	                            union all

	                            SELECT  a.card_id ,b.vip_name ,b.mobile,b.branch_no ,a.oper_date ,a.flow_id   
	                            FROM t_rm_vip_manualgrade_record a  
	                            INNER JOIN t_rm_vip_info b ON a.card_id = b.card_id 

	                            WHERE a.oper_date >= '" + beginTitem + @"'  AND a.oper_date <='" + endTitem + @"' 
                                    and flow_id =(select max(flow_id) from t_rm_vip_manualgrade_record where card_id=a.card_id and branch_no=b.branch_no)  
                            )as w 
                            where not exists(select top 1 card_id from mess_t_vip_message where  card_id=w.card_id  and CONVERT(varchar(100), oper_date, 120)=CONVERT(varchar(100), w.oper_date , 120) 
                                  and  ((send_flag='1'  and send_flag_wx='2' ) or (send_flag='1'  and send_flag_wx='1' )) and  mess_type='VU') ");
            // A record is dropped when a 'VU' message with send_flag '1' and send_flag_wx '1' or
            // '2' exists for the card at the same oper_date to the second (style 120).
            // InsertNewVipUpgrade writes such a row with '2'. Eshop5InsertNewVipGradeWX writes
            // send_flag_wx '0', which suppresses the card only once that flag becomes '1'.
            return v_sql.ToString();
        }

        /// <summary>
        /// 同生日销售通知
        /// </summary>
        /// <param name="day"></param>
        /// <returns></returns>
        public DataTable GetObjpoAllList2(int day)
        {
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            // day is the look-ahead: members whose birthday falls between today and today plus day
            // are returned.
            modsql.Add(new SqlTranParm() { strSql = getObjpoDataListSql2(day), Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }

        /// <summary>
        /// 超市收款异动提示
        /// </summary>
        /// <param name="day"></param>
        /// <returns></returns>
        public DataTable GetObjpoAllList13(int day)
        {
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            // day is how far ahead of today a certificate's end_date may lie and still be
            // reported.
            modsql.Add(new SqlTranParm() { strSql = getObjpoDataListSql13(day), Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }

        public DataTable GetVipMsgAllList(int day)
        {
            DataTable getDT = new DataTable();
            StringBuilder sbSql = new StringBuilder();
            // Selects up to 1000 message ids due for cleanup. Rows qualify when older than day day
            // boundaries with send_flag or send_flag_wx '1', or older than 15 boundaries with
            // either flag still '0'. DateDiff(dd, ...) counts midnights crossed, so with day 30 a
            // row from 31 midnights ago qualifies. DeleteVipMsgAllList uses the same WHERE, so
            // this result previews what one delete removes.
            sbSql.Append(" select top 1000 flow_id from mess_t_vip_message as a ");
            sbSql.Append(" where (DateDiff(dd,a.oper_date,GETDATE())>" + day + " and (a.send_flag='1' or send_flag_wx='1')) ");
            sbSql.Append(" or (DateDiff(dd,a.oper_date,GETDATE())>15 and (a.send_flag='0' or a.send_flag_wx='0')) ");

            string sql_comm = sbSql.ToString();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            modsql.Add(new SqlTranParm() { strSql = sql_comm, Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }

        /// <summary>
        /// 清理会员提示
        /// </summary>
        /// <param name="day"></param>
        /// <returns></returns>
        public bool DeleteVipMsgAllList(int day)
        {
            StringBuilder sbSql = new StringBuilder();
            // limit caps one call at 1000 rows. TOP without ORDER BY picks any 1000 matching ids,
            // so a larger backlog takes repeated calls.
            int limit = 1000;
            sbSql.Append(" delete mess_t_vip_message where flow_id in( ");
            sbSql.Append(" select top " + limit + "  flow_id  from mess_t_vip_message as a ");
            sbSql.Append(" where (DateDiff(dd,a.oper_date,GETDATE())>" + day + " and (a.send_flag='1' or send_flag_wx='1')) ");
            // The 15-day rule for rows still marked '0' is fixed and does not depend on day.
            sbSql.Append(" or (DateDiff(dd,a.oper_date,GETDATE())>15 and (a.send_flag='0' or a.send_flag_wx='0')) ");
            sbSql.Append(" ) ");


            string sql_comm = sbSql.ToString();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            modsql.Add(new SqlTranParm() { strSql = sql_comm, Parm = null });
            bool flag = false;
            // The SubmitChanges result is passed through as the method's answer.
            flag = modsql.SubmitChanges();
            return flag;
        }

        /// <summary>
        /// 获取流水表的历史数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetFlowMsgAllList()
        {
            DataTable getDT = new DataTable();
            StringBuilder sbSql = new StringBuilder();
            // Log rows whose send_date lies more than 15 midnights back, at most 1000. A NULL
            // send_date gives a NULL DateDiff and never qualifies. DeleteFlowMsgAllList uses the
            // same filter.
            sbSql.Append(" select top 1000 flow_id from t_ms_mess_flow as a where DateDiff(dd,a.send_date,GETDATE())>15    ");

            string sql_comm = sbSql.ToString();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            modsql.Add(new SqlTranParm() { strSql = sql_comm, Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }
        /// <summary>
        /// 删除发送历史数据
        /// </summary>
        /// <returns></returns>
        public bool DeleteFlowMsgAllList()
        {
            StringBuilder sbSql = new StringBuilder();
            // Each call removes at most 1000 of those log rows; TOP without ORDER BY decides which
            // ones.
            int limit = 1000;
            sbSql.Append(" delete t_ms_mess_flow where flow_id in( ");
            sbSql.Append(" select top " + limit + " flow_id from t_ms_mess_flow as a where DateDiff(dd,a.send_date,GETDATE())>15 ");
            sbSql.Append(" ) ");

            string sql_comm = sbSql.ToString();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            modsql.Add(new SqlTranParm() { strSql = sql_comm, Parm = null });
            bool flag = false;
            flag = modsql.SubmitChanges();
            return flag;
        }

        /// <summary>
        /// 宝宝生日提示
        /// </summary>
        /// <param name="day"></param>
        /// <returns></returns>
        public DataTable GetObjpoAllListBabyBirthday(int day)
        {
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            // Uses the same two windows and wrap tests as the member birthday query, applied to
            // baby_birthday from t_rm_vip_info_spec_mombaby.
            modsql.Add(new SqlTranParm() { strSql = getObjpoDataListBabyBirthdaySql2(day), Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }


        /// <summary>
        /// 超市收款异动提示sql
        /// </summary>
        /// <returns></returns>
        private string getObjpoDataListSql13(int day = 0)
        {
            // Reads gift certificates with status '1' that belong to a card, with the holder's
            // mobile and name and the base info's memo. cert_type is returned twice, as cert_type
            // and as gift_kind. An oper_type 'T' message whose mess equals the certificate number
            // marks it as notified; Eshop5InsertNewGift_Overdate writes that row when operType is
            // 'T'.
            StringBuilder sbSql = new StringBuilder();
            // end_date, compared as yyyy-mm-dd text (style 23), must be no earlier than today and
            // no later than today plus day, so day 3 covers certificates ending today through
            // three days ahead. send_flag_wx cannot equal both '1' and '2', so the two OR branches
            // together reduce to ISNULL(c.send_flag,'0') != '1'. A certificate with no 'T' message
            // reads both flags as '0' and passes.
            sbSql.Append(@"SELECT a.*,b.mobile,b.vip_name,giftBase.memo as gift_memo,giftBase.cert_type as cert_type   
  ,giftBase.cert_type as gift_kind   ,send_flag,send_flag_wx 
         FROM dbo.t_rm_gift_certificate a     
          LEFT JOIN  t_rm_vip_info b ON a.card_id=b.card_id      left join t_rm_giftcert_baseinfo giftBase on a.cert_code=giftBase.cert_code  
    left join (select mess,card_id,send_flag,send_flag_wx from mess_t_vip_message where   oper_type = 'T' ) c
           on a.card_id=c.card_id and a.giftcert_no=c.mess 
WHERE 1=1     AND a.status='1' 
         AND CONVERT(varchar(10), dateadd( day, " + day + @" ,GETDATE() ), 23)>=CONVERT(varchar(10), a.end_date, 23)
            AND CONVERT(varchar(10), GETDATE(), 23)<=CONVERT(varchar(10), a.end_date, 23)   
            AND ISNULL(a.card_id,'')<>''   
          --  AND (ISNULL(c.send_flag,'0')='0' OR ISNULL(c.send_flag_wx,'0')='0')
 AND ((ISNULL(c.send_flag,'0')!='1' and ISNULL(c.send_flag_wx,'0')!='2') OR 
            (ISNULL(c.send_flag,'0')!='1' and ISNULL(c.send_flag_wx,'0')!='1'))

");
            // The left join gives one row per matching 'T' message, so a certificate with two such
            // messages that both pass appears twice.
            return sbSql.ToString();
        }

        /// <summary>
        /// Member birthday query for the window from today to today plus day. Members with bth_flag
        /// '0' or missing are matched on birthday's month-day against the DateTime window. Members
        /// with bth_flag '1' are matched against the window built from ChineseCalendar year, month
        /// and day. Both tests read the same stored birthday column.
        /// </summary>
        private string getObjpoDataListSql2(int day)
        {
            // start and end are the ChineseCalendar dates of today and today plus day, written as
            // year-MM-dd with month and day padded to two digits.
            ChineseCalendar c1 = new ChineseCalendar(System.DateTime.Now);
            ChineseCalendar nowtime = new ChineseCalendar(DateTime.Now.AddDays(day));
            string end = nowtime.ChineseYear.ToString() + "-" + nowtime.ChineseMonth.ToString().PadLeft(2, '0') + "-" + nowtime.ChineseDay.ToString().PadLeft(2, '0');
            string start = c1.ChineseYear.ToString() + "-" + c1.ChineseMonth.ToString().PadLeft(2, '0') + "-" + c1.ChineseDay.ToString().PadLeft(2, '0');
            DateTime t1 = System.DateTime.Now;
            DateTime t2 = System.DateTime.Now.AddDays(day);

            System.Text.StringBuilder v_sql = new StringBuilder();
            v_sql.Append("  SELECT  distinct select_flag = '0',card_id,card_no,vip_name,vip_tel,social_id,mobile,vip_add,live_place");
            v_sql.Append("   FROM t_rm_vip_info    ");
            v_sql.Append("   WHERE 'A'='A' and card_status = '0'   ");
            v_sql.Append(" and ( (isnull(bth_flag,'0') ='0' and  ");

            // Splitting the formatted dates on '-' gives the year at index 0 and the month at
            // index 1.
            string[] nowt1s = t1.ToString("yyyy-MM-dd HH:mm:ss").Split('-');
            string nowt2s = t2.ToString("yyyy-MM-dd HH:mm:ss");
            string[] nowt2s1 = nowt2s.Split('-');
            // The window wraps past year end when the end falls in another year or, within one
            // year, in an earlier month. Then two ranges are joined with OR. With today at 12-28
            // and day 7 the end is 01-04, giving 12-28..12-31 or 01-01..01-04; a window inside one
            // year, such as 03-01..03-08, needs one range.
            if (Convert.ToInt32(nowt2s1[0]) != Convert.ToInt32(nowt1s[0]) || ((Convert.ToInt32(nowt2s1[0]) == Convert.ToInt32(nowt1s[0])) && Convert.ToInt32(nowt2s1[1]) < Convert.ToInt32(nowt1s[1])))
            {
                // right(convert(char(10),birthday,121),5) takes MM-dd from yyyy-mm-dd. The birth
                // year is ignored, and zero-padded MM-dd strings sort in calendar order, so
                // BETWEEN compares them correctly.
                v_sql.Append(" ( right(convert(char(10),birthday,121),5) between '" + t1.ToString("MM-dd") + "' and '12-31' or right(convert(char(10),birthday,121),5) between '01-01' and '" + t2.ToString("MM-dd") + "')) ");
            }
            else
            {
                v_sql.Append("  ( right(convert(char(10),birthday,121),5) between '" + t1.ToString("MM-dd") + "' and '" + t2.ToString("MM-dd") + "')) ");
            }
            string[] starts = start.ToString().Split('-');
            string[] ends = end.ToString().Split('-');
            v_sql.Append(" or (isnull(bth_flag,'0') ='1' and ");
            // Same wrap test on the ChineseCalendar window. Substring(5,5) cuts MM-dd from the
            // year-MM-dd text, which needs a four-digit year so that the month starts at index 5.
            if (Convert.ToInt32(ends[0]) != Convert.ToInt32(starts[0]) || ((Convert.ToInt32(ends[0]) == Convert.ToInt32(starts[0])) && Convert.ToInt32(ends[1]) < Convert.ToInt32(starts[1])))
            {
                v_sql.Append(" ( right(convert(char(10),birthday,121),5) between '" + start.Substring(5, 5) + "' and '12-31' or right(convert(char(10),birthday,121),5) between '01-01' and '" + end.Substring(5, 5) + "')) )");

            }
            else
            {
                v_sql.Append("  ( right(convert(char(10),birthday,121),5) between '" + start.Substring(5, 5) + "' and '" + end.Substring(5, 5) + "')) )");
            }
            // A member also needs a birthday and at least one of mobile or openid.
            v_sql.Append(" AND (ISNULL(mobile,'')!='' OR ISNULL(openid,'')!='') AND birthday IS NOT NULL");
            // The outer query keeps, for each mobile, only the row with the largest card_id, so
            // two cards on one phone number produce one notice.
            return "WITH det AS(" + v_sql.ToString() + ") SELECT * FROM det where card_id in(select max(card_id) from det group by mobile)";
        }

        /// <summary>
        /// Baby-birthday version of getObjpoDataListSql2, built on
        /// t_rm_vip_info_spec_mombaby.baby_birthday joined to the active member. It uses the same
        /// two windows and wrap tests but has no contact filter and no per-mobile reduction.
        /// DISTINCT includes baby_birthday, so a card with two babies can return two rows.
        /// </summary>
        private string getObjpoDataListBabyBirthdaySql2(int day)
        {
            ChineseCalendar c1 = new ChineseCalendar(System.DateTime.Now);
            ChineseCalendar nowtime = new ChineseCalendar(DateTime.Now.AddDays(day));
            string end = nowtime.ChineseYear.ToString() + "-" + nowtime.ChineseMonth.ToString().PadLeft(2, '0') + "-" + nowtime.ChineseDay.ToString().PadLeft(2, '0');
            string start = c1.ChineseYear.ToString() + "-" + c1.ChineseMonth.ToString().PadLeft(2, '0') + "-" + c1.ChineseDay.ToString().PadLeft(2, '0');
            DateTime t1 = System.DateTime.Now;
            DateTime t2 = System.DateTime.Now.AddDays(day);

            System.Text.StringBuilder v_sql = new StringBuilder();
            v_sql.Append("  SELECT  distinct select_flag = '0',a.card_id,card_no,vip_name,vip_tel,social_id,mobile,vip_add,live_place,a.baby_birthday   ");
            v_sql.Append("  FROM t_rm_vip_info_spec_mombaby a   ");
            v_sql.Append("  inner join  t_rm_vip_info b on a.card_id=b.card_id    ");
            v_sql.Append("   WHERE 'A'='A' and card_status = '0'   ");
            v_sql.Append(" and ( (isnull(bth_flag,'0') ='0' and  ");

            string[] nowt1s = t1.ToString("yyyy-MM-dd HH:mm:ss").Split('-');
            string nowt2s = t2.ToString("yyyy-MM-dd HH:mm:ss");
            string[] nowt2s1 = nowt2s.Split('-');
            // Same wrap test as the member query: with today at 12-30 and day 5, t2 falls in the
            // next year and the ranges 12-30..12-31 and 01-01..01-04 are used.
            if (Convert.ToInt32(nowt2s1[0]) != Convert.ToInt32(nowt1s[0]) || ((Convert.ToInt32(nowt2s1[0]) == Convert.ToInt32(nowt1s[0])) && Convert.ToInt32(nowt2s1[1]) < Convert.ToInt32(nowt1s[1])))
            {
                v_sql.Append(" ( right(convert(char(10),a.baby_birthday,121),5) between '" + t1.ToString("MM-dd") + "' and '12-31' or right(convert(char(10),a.baby_birthday,121),5) between '01-01' and '" + t2.ToString("MM-dd") + "')) ");
            }
            else
            {
                v_sql.Append("  ( right(convert(char(10),a.baby_birthday,121),5) between '" + t1.ToString("MM-dd") + "' and '" + t2.ToString("MM-dd") + "')) ");
            }
            string[] starts = start.ToString().Split('-');
            string[] ends = end.ToString().Split('-');
            v_sql.Append(" or (isnull(bth_flag,'0') ='1' and ");
            // ChineseCalendar window for bth_flag '1', with the same wrap test and the same
            // four-digit-year assumption behind Substring(5,5).
            if (Convert.ToInt32(ends[0]) != Convert.ToInt32(starts[0]) || ((Convert.ToInt32(ends[0]) == Convert.ToInt32(starts[0])) && Convert.ToInt32(ends[1]) < Convert.ToInt32(starts[1])))
            {
                v_sql.Append(" ( right(convert(char(10),a.baby_birthday,121),5) between '" + start.Substring(5, 5) + "' and '12-31' or right(convert(char(10),a.baby_birthday,121),5) between '01-01' and '" + end.Substring(5, 5) + "')) )");

            }
            else
            {
                v_sql.Append("  ( right(convert(char(10),a.baby_birthday,121),5) between '" + start.Substring(5, 5) + "' and '" + end.Substring(5, 5) + "')) )");
            }


            return v_sql.ToString();
        }

        /// <summary>
        /// 积分大于等于
        /// </summary>
        /// <param name="score"></param>
        /// <returns></returns>
        public DataTable GetObjpoAllList5(int score)
        {
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            // score is the minimum acc_num a member needs to be listed.
            modsql.Add(new SqlTranParm() { strSql = getObjpoDataListSql5(score), Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }
        /// <summary>
        /// 积分大于等于sql
        /// </summary>
        /// <param name="score"></param>
        /// <returns></returns>
        private string getObjpoDataListSql5(int score)
        {
            StringBuilder sbSql = new StringBuilder();
            // Lists active members of a type with acc_flag '1' whose start date has passed and
            // whose acc_num is at least score. The left join to 'J' messages adds send_flag and
            // send_flag_wx to each row. As in the certificate query, the OR reduces to
            // ISNULL(c.send_flag,'0') != '1', so any 'J' row marked sent drops the member.
            // DISTINCT includes both flags, so one card can appear once per distinct pair.
            sbSql.Append(" SELECT distinct send_flag,send_flag_wx,select_flag = '0',a.card_id,a.card_no,a.vip_name,a.vip_tel,a.social_id,a.mobile,a.vip_add,a.live_place,a.acc_num                                                  " +
                         @" FROM t_rm_vip_info a
                            left join (   select card_id,send_flag ,send_flag_wx from  mess_t_vip_message  where card_id is not null  and  oper_type='J' ) c  ON   a.card_id=c.card_id  
                       ,t_rm_vip_type b                                        
                         WHERE 'A'='A' and  card_status='0' and   vip_start_date <=getdate() and a.card_type=b.type_id and b.acc_flag='1'   
                        and acc_num >=  '" + score + @"'   
          AND ((ISNULL(c.send_flag,'0')!='1' and ISNULL(c.send_flag_wx,'0')!='2') OR 
            (ISNULL(c.send_flag,'0')!='1' and ISNULL(c.send_flag_wx,'0')!='1'))
            ");
            return sbSql.ToString();
        }

        /// <summary>
        /// 会员储值通知
        /// </summary>
        /// <param name="beginTitem"></param>
        /// <param name="endTitem"></param>
        /// <returns></returns>
        public DataTable GetCardSave(string beginTitem, string endTitem)
        {
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            // Eshop5UpdateSaveFlow_no or UpdateStatus2 closes the savelist rows, which takes them
            // out of this result.
            modsql.Add(new SqlTranParm() { strSql = getCardSaveSql(beginTitem, endTitem), Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }

        /// <summary>
        /// 计次卡寄存通知
        /// </summary>
        /// <param name="beginTitem"></param>
        /// <param name="endTitem"></param>
        /// <returns></returns>
        public DataTable GetjiciSave(string beginTitem, string endTitem)
        {
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            // Unlike most candidate readers, this result has no sent-flag test, so whether a sheet
            // was already notified is answered separately by GetjiciGrantFromMess.
            modsql.Add(new SqlTranParm() { strSql = getjiciSaveSql(beginTitem, endTitem), Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }

        /// <summary>
        /// Lists oper_type '4' savelist rows still at com_flag '0' for active members, in the
        /// window by ope_date. Rows whose oper_des is the fixed rebate text are left out. The flow
        /// must also exist in t_rm_payflow.
        /// </summary>
        private string getCardSaveSql(string beginTitem, string endTitem)
        {
            StringBuilder v_sql = new StringBuilder();
            v_sql.Append(" SELECT distinct select_flag = '0',A.card_id,A.card_no,vip_name,vip_tel,social_id,mobile,vip_add,live_place,b.card_id as card_id,b.flow_no as flow_no,b.flow_id as flow_id  ");
            v_sql.Append(" FROM t_rm_vip_info as A ,                                               ");
            v_sql.Append(" (select card_id,flow_no,flow_id,ope_date from  t_rm_vip_savelist  where card_id is not null and oper_type = '4' and com_flag = '0' and oper_des <>'充值赠送金额返利' ) as  b WHERE  A.card_status = '0' AND   (A.card_id = b.card_id ) ");
            v_sql.Append(" and b.ope_date >= '" + beginTitem + "' and b.ope_date <= '" + endTitem + "' ");
            v_sql.Append(" and exists(select 1 from t_rm_payflow where flow_no=b.flow_no) ");
            return v_sql.ToString();
        }

        /// <summary>
        /// Lists stored sheets approved (approve_flag '1') in the window by oper_date. tel_no,
        /// cust_no and cust_name are renamed mobile, card_id and vip_name.
        /// </summary>
        private string getjiciSaveSql(string beginTitem, string endTitem)
        {
            StringBuilder v_sql = new StringBuilder();
            v_sql.Append(@" SELECT b.sheet_no AS flow_no, tel_no AS mobile,cust_no as card_id,cust_name as vip_name,oper_date FROM
                            t_rm_vip_stored B                            
                            WHERE 1=1 ");

            v_sql.Append(" and approve_flag='1' ");
            v_sql.Append(" and b.oper_date >= '" + beginTitem + "' and b.oper_date <= '" + endTitem + "' ");

            return v_sql.ToString();
        }

        /// <summary>
        /// True when the card's openid is non-empty. A null or DBNull scalar converts to "" through
        /// Convert.ToString, so an unknown card gives false.
        /// </summary>
        public bool IsOpenID(string cardId)
        {
            string sql_comm = "select ISNULL(openid,'') from t_rm_vip_info where card_id=@card_id ";
            object result = DBHelper.GetScalar(sql_comm.ToString(), new SqlParameter[] { NewPara("@card_id", cardId) });

            if (Convert.ToString(result) != "")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 会员储值余额通知
        /// </summary>
        /// <param name="score"></param>
        /// <returns></returns>
        public DataTable GetVipSaveScore(int score)
        {
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            // score is the balance ceiling; members at or below it are candidates.
            modsql.Add(new SqlTranParm() { strSql = getVipSaveSql(score), Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }

        /// <summary>
        /// 会员储值余额小于等于多少通知
        /// </summary>
        /// <param name="score"></param>
        /// <returns></returns>
        private string getVipSaveSql(int score)
        {
            StringBuilder sbSql = new StringBuilder();
            // Lists active members of a saving type (saving_flag '1') whose start date has passed.
            // The balance test uses the value dbo.fn_get_residual_amt returns for the stored
            // residual_amt, which must be at most score.
            sbSql.Append(" SELECT distinct select_flag = '0',a.card_id,a.card_no,a.vip_name,a.vip_tel,a.social_id,a.mobile,a.vip_add,a.live_place,a.residual_amt");
            sbSql.Append(" FROM t_rm_vip_info a,t_rm_vip_type b ");
            sbSql.Append(" WHERE 'A'='A' and  card_status='0' and   vip_start_date <=getdate() and a.card_type=b.type_id and b.saving_flag='1' and dbo.fn_get_residual_amt(a.residual_amt)<=" + score + " ");
            // A member is skipped once a 'D' message for its card_id or its card_no has send_flag
            // or send_flag_wx '1' and acc_num at or below score. Lowering score below that stored
            // acc_num makes the member eligible again.
            sbSql.Append(@" and not exists(
	                                select top 1 acc_num from mess_t_vip_message 
	                                where  
		                                oper_type = 'D' and (send_flag='1' or send_flag_wx='1') 
		                                and (card_id=a.card_id or card_id=a.card_no) 
		                                and acc_num<=" + score + ")  ");

            return sbSql.ToString();
        }

        /// <summary>
        /// 获取微信会员新办卡推送
        /// </summary>
        /// <returns></returns>
        public DataTable GetVipNewCard()
        {
            StringBuilder sbSql = new StringBuilder();
            // Pending oper_type '8' messages (send_flag '0') joined to the member for card_no,
            // name and mobile, with the message's oper_date.
            string sbsq = "select b.flow_id,b.card_id,a.card_no,a.vip_name,a.mobile,b.oper_date from mess_t_vip_message b,t_rm_vip_info a where b.card_id=a.card_id and oper_type = '8' and send_flag='0'  ";
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            modsql.Add(new SqlTranParm() { strSql = sbsq, Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }
        /// <summary>
        /// 获取微信会员赠送通知
        /// </summary>
        /// <returns></returns>
        public DataTable GetVipGift()
        {
            StringBuilder sbSql = new StringBuilder();
            // Pending oper_type '3' messages joined to the member, with the giv_acc_num stored on
            // the message.
            string sbsq = "select b.flow_id,b.card_id,a.card_no,a.vip_name,a.mobile,giv_acc_num from mess_t_vip_message b,t_rm_vip_info a where b.card_id=a.card_id and oper_type = '3' and send_flag='0'  ";
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            modsql.Add(new SqlTranParm() { strSql = sbsq, Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }

        /// <summary>
        /// 根据远程通知发送票据文件时获得Message对象的方法
        /// </summary>
        /// <returns></returns>
        public DataTable GetMessageInfo()
        {
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            // The single row holds the six send settings read by getObjpoDataListSql3.
            modsql.Add(new SqlTranParm() { strSql = getObjpoDataListSql3(), Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }

        /// <summary>
        /// 根据远程通知发送票据文件时获得Message对象的方法sql
        /// </summary>
        /// <returns></returns>
        private string getObjpoDataListSql3()
        {
            StringBuilder v_sql = new StringBuilder();
            // Each of the six columns is a scalar subquery on t_sys_system matching sys_var_id
            // ignoring case and outer spaces. An absent id gives NULL for its column, and an id
            // stored twice makes the subquery fail.
            v_sql.Append(@" SELECT                                                                                                        ");
            v_sql.Append(@"(SELECT sys_var_value FROM t_sys_system WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'mess_supplier' ) ) ))  as 'mess_supplier' ,");
            v_sql.Append(@"(SELECT sys_var_value FROM t_sys_system WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'link_net_ref' ) ) ) ) as 'link_net_ref' ,");
            v_sql.Append(@"(SELECT sys_var_value FROM t_sys_system WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'link_net_user' ) ) )) as 'link_net_user' ,");
            v_sql.Append(@"(SELECT sys_var_value FROM t_sys_system WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'link_net_pass' ) ) )) as 'link_net_pass' , ");
            v_sql.Append(@"(SELECT sys_var_value FROM t_sys_system WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'link_net_id' ) ) )) as 'link_net_id' , ");
            v_sql.Append(@"(SELECT sys_var_value FROM t_sys_system WHERE Upper ( LTRIM ( RTRIM ( sys_var_id ) ) ) =Upper ( LTRIM ( RTRIM ( 'link_net_messname' ) ) )) as 'link_net_messname' ");
            return v_sql.ToString();
        }

        /// <summary>
        /// 更新状态1
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="flowId"></param>
        /// <returns></returns>
        public bool UpdateStatus1(string cardId, string flowId)
        {
            // Forwards to UpdateStatus with the same arguments.
            return UpdateStatus(cardId, flowId);
        }

        /// <summary>
        /// 更新状态
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="flow_id"></param>
        /// <returns></returns>
        private bool UpdateStatus(string cardId, string flow_id)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            SqlParameter[] pars = new SqlParameter[] { NewPara("@card_id", cardId), NewPara("@flow_id", flow_id) };
            // Marks the one message row with this card and flow_id as sent (send_flag '1') and
            // leaves send_flag_wx as it is. Readers that look for send_flag '0' stop returning it.
            modsql.Add(new SqlTranParm() { strSql = "update mess_t_vip_message set send_flag = '1' where card_id = @card_id and flow_id=@flow_id", Parm = pars });
            bool err_flag = false;

            err_flag = modsql.SubmitChanges();

            return err_flag;
        }

        /// <summary>
        /// 更新状态2
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="flowId"></param>
        /// <returns></returns>
        public bool UpdateStatus2(string cardId, string flowId)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            SqlParameter[] pars = new SqlParameter[] { NewPara("@card_id", cardId), NewPara("@flow_id", flowId) };
            // Sets com_flag '1' on the savelist row with this card and flow_id, which takes it out
            // of getCardPaySql and getCardSaveSql.
            modsql.Add(new SqlTranParm() { strSql = "update t_rm_vip_savelist set com_flag = '1' where card_id = @card_id and flow_id=@flow_id", Parm = pars });
            bool err_flag = false;

            err_flag = modsql.SubmitChanges();

            return err_flag;
        }


        /// <summary>
        /// 插入赠送信息表
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="flowNo"></param>
        /// <returns></returns>
        public bool InsertNewGiftGrant(string cardId, string flowNo, string flow_amt)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            SqlParameter[] pars = new SqlParameter[] { NewPara("@card_id", cardId), NewPara("@flow_no", flowNo), NewPara("@flow_amt", flow_amt) };
            // Writes a 'G' row (mess_type and oper_type) with send_flag '1', the server's current
            // time and branch '0000'. GetGiftGrantFromMess finds the card and flow from then on,
            // and getGiftBrantDataList matches 'G' rows whose flow_no is a certificate number.
            modsql.Add(new SqlTranParm() { strSql = string.Format("Insert into mess_t_vip_message(mess_type,send_flag,oper_date,branch_no,card_id,oper_type,flow_no,flow_amt)values" +
                                                        "('{0}','1',GETDATE(),'0000',@card_id,'{0}',@flow_no,@flow_amt)", "G"), Parm = pars });
            bool err_flag = false;

            err_flag = modsql.SubmitChanges();

            return err_flag;
        }
        /// <summary>
        /// 会员赠送通知插入
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="flowNo"></param>
        /// <param name="flow_amt"></param>
        /// <returns></returns>
        public bool InsertNewGiftGrantWX(string cardId, string flowNo, string flow_amt)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            SqlParameter[] pars = new SqlParameter[] { NewPara("@card_id", cardId), NewPara("@flow_no", flowNo), NewPara("@flow_amt", flow_amt) };
            // Same 'G' row but with send_flag '0', so it is still pending.
            modsql.Add(new SqlTranParm() { strSql = string.Format("Insert into mess_t_vip_message(mess_type,send_flag,oper_date,branch_no,card_id,oper_type,flow_no,flow_amt)values" +
                                                        "('{0}','0',GETDATE(),'0000',@card_id,'{0}',@flow_no,@flow_amt)", "G"), Parm = pars });
            bool err_flag = false;

            err_flag = modsql.SubmitChanges();

            return err_flag;
        }

        /// <summary>
        /// 会员生日插入
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="sendYear"></param>
        /// <param name="operType"></param>
        /// <returns></returns>
        public bool InsertNewVipBirthday(string cardId, string sendYear, string operType)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            SqlParameter[] pars = new SqlParameter[] { NewPara("@oper_type", operType), NewPara("@card_id", cardId), NewPara("@send_year", sendYear) };
            // Records a birthday notice for the card and send_year with mess_type '2' and
            // send_flag '1'. GetVipBirthdaySendYear finds it when operType is '7', and
            // GetBabyBirthdaySendYear when operType is 'B'.
            modsql.Add(new SqlTranParm() { strSql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag " +
            ",branch_no ,card_id,send_year) values('2',@oper_type,'1','0000',@card_id,@send_year)", Parm = pars });
            bool err_flag = false;

            err_flag = modsql.SubmitChanges();

            return err_flag;
        }

        /// <summary>
        /// 插入绑定停用微信信息
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="operType"></param>
        /// <param name="mess"></param>
        /// <returns></returns>
        public bool InsertJugleWX(string cardId, string operType, string mess)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            string sql_comm = "";
            // Queues a pending row (send_flag '0') carrying mess, with mess_type '2' and branch
            // '0000'.
            sql_comm = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag,branch_no ,card_id,mess) values('2',@oper_type,'0','0000',@card_id,@mess)";
            SqlParameter[] pars = new SqlParameter[] { NewPara("@oper_type", operType), NewPara("@card_id", cardId), NewPara("@mess", mess) };
            modsql.Add(new SqlTranParm() { strSql = sql_comm, Parm = pars });
            bool err_flag = false;
            err_flag = modsql.SubmitChanges();

            return err_flag;
        }

        /// <summary>
        /// 插入绑定停用微信信息 
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="operType"></param>
        /// <param name="mess"></param>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public bool InsertJugleWX(string cardId, string operType, string mess, string branchNo)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            string sql_comm = "";
            // Same pending row, with the caller's branch number instead of '0000'.
            sql_comm = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag,branch_no ,card_id,mess) values('2',@oper_type,'0',@branch_no,@card_id,@mess)";
            SqlParameter[] pars = new SqlParameter[] { NewPara("@oper_type", operType), NewPara("@branch_no", branchNo), NewPara("@card_id", cardId), NewPara("@mess", mess) };
            modsql.Add(new SqlTranParm() { strSql = sql_comm, Parm = pars });
            bool err_flag = false;
            err_flag = modsql.SubmitChanges();

            return err_flag;
        }

        /// <summary>
        /// 会员生日插入微信
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="sendYear"></param>
        /// <param name="operType"></param>
        /// <returns></returns>
        public bool InsertNewVipBirthdayWx(string cardId, string sendYear, string operType)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            SqlParameter[] pars = new SqlParameter[] { NewPara("@oper_type", operType), NewPara("@card_id", cardId), NewPara("@send_year", sendYear) };
            // Same birthday row as InsertNewVipBirthday, but pending (send_flag '0').
            modsql.Add(new SqlTranParm() { strSql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag " +
            ",branch_no ,card_id,send_year) values('2',@oper_type,'0','0000',@card_id,@send_year)", Parm = pars });
            bool err_flag = false;

            err_flag = modsql.SubmitChanges();

            return err_flag;
        }



        /// <summary>
        /// 剩余积分,余额,储值通知插入
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="type"></param>
        /// <param name="score"></param>
        /// <returns></returns>
        public bool InsertNewVipScore(string cardId, string type, int score)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            string sql_comm = "";
            // Keeps one row per card and oper_type. An existing row has its acc_num replaced, and
            // several existing rows are all updated; with none, a sent row is inserted. type and
            // cardId are written into this count query as quoted literals, while the statement
            // chosen below is parameterised.
            int count = Convert.ToInt32(SqlHelper.GetSingle("select count(1) from mess_t_vip_message where oper_type='" + type + "' and card_id='" + cardId + "'"));
            if (count > 0)
            {
                sql_comm = "update  mess_t_vip_message set acc_num=@acc_num where card_id = @card_id and oper_type=@oper_type";
            }
            else
            {
                sql_comm = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag " +
                          ",branch_no ,card_id,acc_num) values('2',@oper_type,'1','0000',@card_id,@acc_num)";
            }
            SqlParameter[] pars = new SqlParameter[] { NewPara("@oper_type", type), NewPara("@card_id", cardId), NewPara("@acc_num", score) };

            modsql.Add(new SqlTranParm() { strSql = sql_comm, Parm = pars });
            bool err_flag = false;

            err_flag = modsql.SubmitChanges();

            return err_flag;
        }
        /// <summary>
        /// Always inserts a pending row (send_flag '0') with the score and does not look for an
        /// existing row of the same type.
        /// </summary>
        public bool InsertNewVipScoreWx(string cardId, string type, int score)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            string sql_comm = "";
            sql_comm = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag " +
                      ",branch_no ,card_id,acc_num) values('2',@oper_type,'0','0000',@card_id,@acc_num)";
            SqlParameter[] pars = new SqlParameter[] { NewPara("@oper_type", type), NewPara("@card_id", cardId), NewPara("@acc_num", score) };
            modsql.Add(new SqlTranParm() { strSql = sql_comm, Parm = pars });
            bool err_flag = false;

            err_flag = modsql.SubmitChanges();

            return err_flag;
        }

        /// <summary>
        /// Inserts a sent row (send_flag '1') for the card and type, with no score and no text.
        /// </summary>
        public bool InsertCardIdScore(string cardId, string type)
        {
            ModSqlExecute modsql = new ModSqlExecute();

            modsql.Add(new SqlTranParm()
            {
                strSql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag " +
                ",branch_no ,card_id) values('2',@oper_type,'1','0000',@card_id)",
                Parm = new SqlParameter[] { NewPara("@oper_type", type), NewPara("@card_id", cardId) }
            });
            bool err_flag = false;

            err_flag = modsql.SubmitChanges();

            return err_flag;
        }

        /// <summary>
        /// 生日
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="YearNow"></param>
        /// <returns></returns>
        public bool GetVipBirthdaySendYear(string cardId, string YearNow)
        {
            // Answers whether the birthday notice for this year is still due. With a card id, only
            // oper_type '7' rows of that card for the year count. With a blank id, every message
            // row of that year counts, whatever its type. cardId must not be null because Trim is
            // called on it.
            string sql_comm = "select count(1) from mess_t_vip_message where send_year=@send_year";
            if (cardId.Trim() != "")
            {
                sql_comm = sql_comm + " and  oper_type = '7' and card_id=@card_id";
            }
            // @card_id is bound in both cases; the query without the card filter does not refer to
            // it.
            object result = DBHelper.GetScalar(sql_comm.ToString(), new SqlParameter[] { NewPara("@send_year", YearNow), NewPara("@card_id", cardId) });

            // Convert.ToInt16 reads the count, and zero means nothing has been recorded yet, so
            // true is returned.
            if (Convert.ToInt16(result) == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 查询是否已过期
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="giftcert_no"></param>
        /// <returns></returns>
        public bool GetVipGift_Overdate(string cardId, string giftcert_no)
        {
            // True when the card has no 'T' message whose mess equals the certificate number, the
            // row written by Eshop5InsertNewGift_Overdate or its WX variant when operType is 'T'.
            string sql_comm = "select count(1) from mess_t_vip_message where 1=1 ";
            sql_comm = sql_comm + @" and  oper_type = 'T' and card_id=@card_id AND mess=@mess  ";
            object result = DBHelper.GetScalar(sql_comm.ToString(), new SqlParameter[] { NewPara("@card_id", cardId), NewPara("@mess", giftcert_no) });

            if (Convert.ToInt16(result) == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        ///宝宝生日
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="YearNow"></param>
        /// <returns></returns>
        public bool GetBabyBirthdaySendYear(string cardId, string YearNow)
        {
            // Same check as GetVipBirthdaySendYear, but with a card id it counts oper_type 'B'
            // rows.
            string sql_comm = "select count(1) from mess_t_vip_message where send_year=@send_year";
            if (cardId.Trim() != "")
            {
                sql_comm = sql_comm + " and  oper_type = 'B' and card_id=@card_id";
            }
            object result = DBHelper.GetScalar(sql_comm.ToString(), new SqlParameter[] { NewPara("@send_year", YearNow), NewPara("@card_id", cardId) });

            if (Convert.ToInt16(result) == 0)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Looks for 'J' rows of the card whose acc_num equals score, compared as a quoted literal.
        /// With a blank card id the WHERE is left off and every acc_num in the table is returned.
        /// </summary>
        public DataTable GetVipSendScore(string cardId, int score)
        {
            string sql_comm = "select acc_num from mess_t_vip_message";
            if (cardId.Trim() != "")
            {
                sql_comm = sql_comm + " where  oper_type = 'J' and card_id='" + cardId + "' and acc_num='" + score + "'";
            }
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            modsql.Add(new SqlTranParm() { strSql = sql_comm, Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }

        /// <summary>
        /// 储值通知
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="score"></param>
        /// <returns></returns>
        public DataTable GetVipStoredAmt(string cardId, int score)
        {
            // Returns at most one 'D' row of the card with acc_num at or below score; a non-empty
            // result means a notice at this level or lower is on record. With a blank card id the
            // filter is dropped and the table's first row comes back.
            string sql_comm = "select top 1 acc_num from mess_t_vip_message";
            if (cardId.Trim() != "")
            {
                sql_comm = sql_comm + " where  oper_type = 'D' and card_id='" + cardId + "' and acc_num <= " + score;
            }
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            modsql.Add(new SqlTranParm() { strSql = sql_comm, Parm = null });

            getDT = modsql.SelectData();
            return getDT;
        }
        /// <summary>
        /// 销售
        /// </summary>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <param name="branch_no"></param>
        /// <param name="branchtype"></param>
        /// <returns></returns>
        private string GetBranchSaleData1(string beginDate, string endDate, string branch_no, string branchtype)
        {
            // Totals today's day-summary rows. Sales are so_amt + pos_amt - pos_ret_amt; cost and
            // profit are summed as stored. Rows without any quantity or amount movement and branch
            // '0000' are left out.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append(" select ");
            sbSql.Append(" convert(decimal(16,2),sum( b.so_amt + b.pos_amt - b.pos_ret_amt )) as so_amt ,");
            sbSql.Append(" convert(decimal(16,2),sum( b.avg_cost_amt)) as avg_cost_amt, ");
            sbSql.Append(" convert(decimal(16,2),sum( b.avg_profit_amt)) as avg_profit_amt ");
            sbSql.Append(" from t_da_jxc_daysum b ");
            sbSql.Append(" where ");
            // Style 20 gives yyyy-mm-dd hh:mi:ss; varchar(10) keeps the date only, so summaries of
            // other days do not count.
            sbSql.Append(" CONVERT(varchar(10),b.oper_date,20) = CONVERT(varchar(10),getdate(),20)  and (b.pos_qty <> 0 or b.pos_ret_qty <> 0 or b.pos_send_qty <> 0 or b.so_qty<> 0 or b.so_amt<> 0) and b.branch_no <>'0000'  ");
            return sbSql.ToString();
        }
        /// <summary>
        /// 销售
        /// </summary>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <param name="branch_no"></param>
        /// <param name="branchtype"></param>
        /// <returns></returns>
        private string GetBranchSaleData2(string beginDate, string endDate, string branch_no, string branchtype)
        {
            StringBuilder sbSql = new StringBuilder();
            // Whole-chain totals for today from the flow table, with the same supplier split as
            // the per-branch query and no grouping.
            sbSql.Append(@"SELECT convert(decimal(16,2),sum(case sale_way when 'B' then -1*t_im_flow.sheet_amt else t_im_flow.sheet_amt end )) as so_amt,
                            avg_cost_amt = convert(decimal(16,2),sum((case isnull(t_bd_item_info.item_sup_flag,'A') 
	                             when 'A' then (case sale_way when 'B' then (-1*real_qty* cost_price) else (real_qty* cost_price) end)
	                             else (case sale_way  when 'B' then -1*sheet_amt else sheet_amt end)*(1-isnull(t_bd_item_info.sup_rate,0)) end ))),---销售成本  
                            avg_profit_amt=convert(decimal(16,2),sum((case isnull(t_bd_item_info.item_sup_flag,'A') when 'A' then profit_amt  else (case sale_way  when 'B' then -1*sheet_amt else sheet_amt end)*isnull(t_bd_item_info.sup_rate,0)  end )))  ---毛利 
                            from t_im_flow 
                            left outer join t_bd_item_info on t_im_flow.item_no = t_bd_item_info.item_no
                            WHERE CONVERT(varchar(10),t_im_flow.oper_date,121) = CONVERT(varchar(10),getdate(),121)
                            and (t_im_flow.trans_no='PT')");
            return sbSql.ToString();
        }

        /// <summary>
        /// 销售
        /// </summary>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <param name="branch_no"></param>
        /// <param name="branchtype"></param>
        /// <returns></returns>
        public DataTable GetBranchSaleData(string beginDate, string endDate, string branch_no, string branchtype)
        {
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            // The exact, case-sensitive value "eBeauty5" reads the day-summary table. Every other
            // AppCode, including another casing of the same name, reads the flow table.
            if (GlobalVar.AppCode == "eBeauty5")
            {
                modsql.Add(new SqlTranParm() { strSql = GetBranchSaleData1(beginDate, endDate, branch_no, branchtype), Parm = null });
            }
            else
            {
                modsql.Add(new SqlTranParm() { strSql = GetBranchSaleData2(beginDate, endDate, branch_no, branchtype), Parm = null });
            }
            getDT = modsql.SelectData();
            return getDT;
        }

        /// <summary>
        /// 插入发送日志
        /// </summary>
        /// <param name="content"></param>
        /// <param name="mobile"></param>
        /// <param name="memo"></param>
        /// <param name="cust_name"></param>
        public void InsertLog(string content, string mobile, string memo, string cust_name)
        {
            // Builds a log entry already counted as sent: region '1', both dates now, operator
            // "1001". cust_no, group_no, mess_id and card_id are not set here and reach GetPara as
            // the model holds them.
            Messageflow model = new Messageflow();
            model.memo = memo;
            model.mess = content;
            model.mobile = mobile;
            model.send_date = new DateTime?(Convert.ToDateTime(System.DateTime.Now));
            model.oper_date = new DateTime?(Convert.ToDateTime(System.DateTime.Now));
            model.region = "1";
            model.cust_name = cust_name;
            model.oper_id = "1001";
            // This overload writes through InsertMessageSendLog, so the row gets wx_flag '1'.
            this.InsertMessageSendLog(model);
        }
        /// <summary>
        /// Same log entry plus card_id, written through InsertMessageSendLogWx, whose INSERT has no
        /// wx_flag column.
        /// </summary>
        public void InsertLog(string content, string mobile, string memo, string cust_name, string card_id)
        {
            Messageflow model = new Messageflow();
            model.memo = memo;
            model.mess = content;
            model.mobile = mobile;
            model.send_date = new DateTime?(Convert.ToDateTime(System.DateTime.Now));
            model.oper_date = new DateTime?(Convert.ToDateTime(System.DateTime.Now));
            model.region = "1";
            model.cust_name = cust_name;
            model.oper_id = "1001";
            model.card_id = card_id;
            this.InsertMessageSendLogWx(model);
        }
        /// <summary>
        ///  插入发送日志
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool InsertMessageSendLogWx(Messageflow model)
        {
            // Binds the twelve parameters from GetPara to the statement from InsertNewMessageLog.
            // A SqlException gives false; any other exception reaches the caller.
            try
            {
                ModSqlExecute modsql = new ModSqlExecute();
                SqlParameter[] pars = this.GetPara(model);
                modsql.Add(new SqlTranParm()
                {
                    strSql = this.InsertNewMessageLog(),
                    Parm = pars
                });
                // This class passes 1 to SubmitChanges only in the two log writers; elsewhere it
                // calls SubmitChanges without arguments.
                return modsql.SubmitChanges(1);
            }
            catch (SqlException)
            {
                return false;
            }
        }
        /// <summary>
        /// 会员升级通知插入日志
        /// </summary>
        /// <param name="content"></param>
        /// <param name="mobile"></param>
        /// <param name="memo"></param>
        /// <param name="cust_name"></param>
        /// <param name="card_id"></param>
        public void InsertLogWX(string content, string mobile, string memo, string cust_name, string card_id)
        {
            // Despite its name, this overload writes through InsertMessageSendLog, so the row gets
            // wx_flag '1'.
            Messageflow model = new Messageflow();
            model.memo = memo;
            model.mess = content;
            model.mobile = mobile;
            model.send_date = new DateTime?(Convert.ToDateTime(System.DateTime.Now));
            model.oper_date = new DateTime?(Convert.ToDateTime(System.DateTime.Now));
            model.region = "1";
            model.cust_name = cust_name;
            model.oper_id = "1001";
            model.card_id = card_id;
            this.InsertMessageSendLog(model);
        }
        /// <summary>
        /// 插入发送日志（带微信标记）
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool InsertMessageSendLog(Messageflow model)
        {
            try
            {
                // Same twelve columns as InsertNewMessageLog plus a literal wx_flag '1'. The
                // parameter names here must match those GetPara creates.
                ModSqlExecute modsql = new ModSqlExecute();
                SqlParameter[] pars = this.GetPara(model);
                StringBuilder sbSql = new StringBuilder();
                sbSql.Append("insert into t_ms_mess_flow (cust_no,group_no,mobile,oper_id,oper_date,send_date,mess,region,mess_id,memo,cust_name,card_id,wx_flag)");
                sbSql.Append("values(@cust_no,@group_no,@mobile,@oper_id,@oper_date,@send_date,@mess,@region,@mess_id,@memo,@cust_name,@card_id,'1')");
                modsql.Add(new SqlTranParm()
                {
                    strSql = sbSql.ToString(),
                    Parm = pars
                });
                return modsql.SubmitChanges(1);
            }
            catch (SqlException)
            {
                return false;
            }
        }
        /// <summary>
        /// 获取插入参数对象
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public SqlParameter[] GetPara(Messageflow model)
        {
            // Names and order are fixed because both log INSERTs bind by these names; a new column
            // needs an entry here and in both statements. Declared sizes: mess 200 characters,
            // memo 100, mobile, cust_name and card_id 20, cust_no 20 as Char, group_no 4, region
            // 1.
            SqlParameter[] parameters = new SqlParameter[]  { 
                new SqlParameter("@cust_no",SqlDbType.Char,20),
                new SqlParameter("@group_no",SqlDbType.Char,4),
                new SqlParameter("@mobile",SqlDbType.VarChar,20),
                new SqlParameter("@oper_id",SqlDbType.VarChar,6),
                new SqlParameter("@oper_date",SqlDbType.DateTime,20),
                new SqlParameter("@send_date",SqlDbType.DateTime,20),
                new SqlParameter("@mess",SqlDbType.VarChar,200),
                new SqlParameter("@region",SqlDbType.Char,1),
                new SqlParameter("@mess_id",SqlDbType.Decimal),
                new SqlParameter("@memo",SqlDbType.VarChar,100),
                new SqlParameter("@cust_name",SqlDbType.VarChar,20),
                new SqlParameter("@card_id",SqlDbType.VarChar,20)
            };
            // Values are copied from the model unchanged, nulls included; NewPara's null-to-empty
            // rule is not applied here.
            parameters[0].Value = model.cust_no;
            parameters[1].Value = model.group_no;
            parameters[2].Value = model.mobile;
            parameters[3].Value = model.oper_id;
            parameters[4].Value = model.oper_date;
            parameters[5].Value = model.send_date;
            parameters[6].Value = model.mess;
            parameters[7].Value = model.region;
            parameters[8].Value = model.mess_id;
            parameters[9].Value = model.memo;
            parameters[10].Value = model.cust_name;
            parameters[11].Value = model.card_id;
            return parameters;
        }

        /// <summary>
        /// 创建查询参数，空值按空字符串处理
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private static SqlParameter NewPara(string name, object value)
        {
            // A null value becomes string.Empty, so a null card id is compared with or stored as
            // ''. Other values, such as the integer scores, keep their own type.
            return new SqlParameter(name, value ?? string.Empty);
        }

        /// <summary>
        /// INSERT text for t_ms_mess_flow without wx_flag, used only by InsertMessageSendLogWx.
        /// </summary>
        private string InsertNewMessageLog()
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("insert into t_ms_mess_flow (cust_no,group_no,mobile,oper_id,oper_date,send_date,mess,region,mess_id,memo,cust_name,card_id)");
            sbSql.Append("values(@cust_no,@group_no,@mobile,@oper_id,@oper_date,@send_date,@mess,@region,@mess_id,@memo,@cust_name,@card_id)");
            return sbSql.ToString();
        }

        
        /// <summary>
        /// 获取赠送信息表对应赠送的发送信息
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="flowNo"></param>
        /// <returns></returns>
        public bool GetGiftGrantFromMess(string cardId, string flowNo)
        {
            // True when the card has no message of any type for this flow_no. The type is not
            // filtered, so any row on that flow counts.
            string sql_comm = "select count(1) from mess_t_vip_message where card_id=@card_id and flow_no=@flow_no";

            object result = DBHelper.GetScalar(sql_comm.ToString(), new SqlParameter[] { NewPara("@card_id", cardId), NewPara("@flow_no", flowNo) });

            if (Convert.ToInt32(result) == 0)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// 查询几次发送
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="flowNo"></param>
        /// <param name="operdate"></param>
        /// <returns></returns>
        public bool GetjiciGrantFromMess(string cardId, string flowNo,DateTime operdate)
        {
            // True when no message for the card and flow has exactly this oper_date. The date is
            // sent as DateTime.ToString() text, the same text Eshop5InsertNewjiciGrant stores, and
            // it follows the current culture.
            string sql_comm = "select count(1) from mess_t_vip_message where card_id=@card_id and flow_no=@flow_no and oper_date=@oper_date";

            object result = DBHelper.GetScalar(sql_comm.ToString(), new SqlParameter[] { NewPara("@card_id", cardId), NewPara("@flow_no", flowNo), NewPara("@oper_date", operdate.ToString()) });

            if (Convert.ToInt32(result) == 0)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// 查询计次取货信息表对应赠送的发送信息
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="flowNo"></param>
        /// <returns></returns>
        public bool GetjcqhGrantFromMess(string cardId, string flowNo, DateTime operdate, bool jcFlag)
        {
            // oper_date is compared as style 120 text (yyyy-mm-dd hh:mi:ss) with the same format
            // built in C#, so the match is to the second. mess_type is 'H' for jcFlag true and 'Q'
            // otherwise, as Eshop5InsertNewjcqhGrant writes it.
            string sql_comm = string.Format("select count(1) from mess_t_vip_message where  card_id=@card_id and flow_no=@flow_no and CONVERT(varchar(100), oper_date, 120)=@oper_date  and  mess_type='{0}'  ", jcFlag? "H":"Q");
            object result = DBHelper.GetScalar(sql_comm.ToString(), new SqlParameter[] { NewPara("@card_id", cardId), NewPara("@flow_no", flowNo), NewPara("@oper_date", operdate.ToString("yyyy-MM-dd HH:mm:ss")) });

            if (Convert.ToInt32(result) == 0)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// 余额返利信息
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="flowNo"></param>
        /// <returns></returns>
        public bool GetfanliGrantFromMess(string cardId, string flowNo, DateTime operdate, string mess)
        {
            // Counts only rows already sent (send_flag '1') with the same card, flow, second and
            // mess. Returns true when there is none.
            string sql_comm = "select count(1) from mess_t_vip_message where card_id=@card_id and flow_no=@flow_no and CONVERT(varchar(100), oper_date, 120)=@oper_date and send_flag='1'  and mess=@mess ";
            object result = DBHelper.GetScalar(sql_comm.ToString(), new SqlParameter[] { NewPara("@card_id", cardId), NewPara("@flow_no", flowNo), NewPara("@oper_date", operdate.ToString("yyyy-MM-dd HH:mm:ss")), NewPara("@mess", mess) });
            if (Convert.ToInt32(result) == 0)
            {
                return true;
            }


            return false;
        }

        /// <summary>
        /// 剩余积分查询
        /// </summary>
        /// <param name="score"></param>
        /// <returns></returns>
        public DataTable GetRemainderIntegral(int score)
        {
            DataTable getDT = new DataTable();
            StringBuilder sbSql = new StringBuilder();
            // Remaining points are acc_num - dec_num, read as 0 when either side is NULL, and must
            // reach score. score is written as a quoted literal.
            sbSql.Append(" SELECT distinct select_flag = '0',a.card_id,a.card_no,a.vip_name,a.vip_tel,a.social_id,a.mobile,a.vip_add,a.live_place,isnull(acc_num-dec_num,0) AS RemainderIntegral");
            sbSql.Append(" FROM t_rm_vip_info a,t_rm_vip_type b ");
            sbSql.Append(" WHERE 'A'='A' and  card_status='0' and   vip_start_date <=getdate() and a.card_type=b.type_id and b.acc_flag='1' ");
            sbSql.Append(" and isnull(acc_num-dec_num,0) >=  '" + score + "'");
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            modsql.Add(new SqlTranParm() { strSql = sbSql.ToString(), Parm = null });

            getDT = modsql.SelectData();
            return getDT;
        }
        /// <summary>
        /// True when an 'R' row of the card with acc_num equal to score exists. With a blank card
        /// id the WHERE is left off, so any row in the table makes it true.
        /// </summary>
        public bool IsSendRemainderIntegralMessage(string cardId, int score)
        {
            string sql_comm = "select acc_num from mess_t_vip_message";
            if (cardId.Trim() != "")
            {
                sql_comm = sql_comm + " where  oper_type = 'R' and card_id='" + cardId + "' and acc_num='" + score + "'";
            }
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            modsql.Add(new SqlTranParm() { strSql = sql_comm, Parm = null });
            getDT = modsql.SelectData();

            return getDT.Rows.Count > 0;
        }

        /// <summary>
        /// 替换消息模板中的参数
        /// </summary>
        /// <param name="str"></param>
        /// <param name="phoneNum"></param>
        /// <param name="flowNo"></param>
        /// <param name="card_id"></param>
        /// <param name="giv_acc_num"></param>
        /// <param name="flow_id"></param>
        /// <returns></returns>
        public string SetParamtes(string str, string phoneNum, string flowNo, string card_id, decimal giv_acc_num, string flow_id = "")
        {
            // Fills the '#' tokens of a template in a fixed order, with one lookup per token group
            // keyed by card_id and flowNo. Each block runs only when its token is still present,
            // so an earlier block can satisfy a later one. On any exception the text is logged and
            // an empty string returned, so callers get either the processed text or "".
            try
            {
                System.Data.DataTable tb = new DataTable();
                string str_comm = "";
                // The query wraps vip_name in isnull, so a member who is found always supplies
                // text. With no member row the token stays in place.
                if (str.Contains("#cust"))
                {
                    str_comm = "select isnull(vip_name,'') from t_rm_vip_info where card_id = '" + card_id + "'";
                    tb = DBHelper.GetData(str_comm, "dt").Tables[0];
                    if (tb.Rows.Count > 0 && tb.Rows[0][0] != DBNull.Value)
                    {
                        str = str.Replace("#cust", tb.Rows[0][0].ToString());
                    }
                }
                // vip_sex '男' gives '先生'; any other value, NULL included, gives '女士'. With no
                // member row the token is left in place.
                if (str.Contains("#sex"))
                {
                    str_comm = "select vip_sex from t_rm_vip_info where card_id = '" + card_id + "'";
                    tb = DBHelper.GetData(str_comm, "dt").Tables[0];
                    if (tb.Rows.Count > 0)
                    {
                        if (tb.Rows[0][0].ToString().Equals("男"))
                        {
                            str = str.Replace("#sex", "先生");
                        }
                        else
                        {
                            str = str.Replace("#sex", "女士");
                        }
                    }
                }
                // This block runs for #save_this and also for the branch tokens alone, taking them
                // from the branch of this flow's oper_type '5' savelist rows. With no row only
                // #save_this becomes 0.00; the branch tokens are left for the later blocks.
                if (str.Contains("#save_this") || str.Contains("#branch_name") || str.Contains("#address") || str.Contains("#phoneNum"))
                {
                    str_comm = @"select sum(isnull(a.consum_amt,0)),isnull(c.branch_name,''),c.[address],isnull(c.branch_tel,'') 
                            from t_rm_vip_savelist a, t_rm_vip_info b,t_bd_branch_info c 
                            where a.card_id = b.card_id and left(a.branch_no,4)=c.branch_no and b.card_id ='" + card_id +
                               @"' 
                                  and a.com_flag = '0' and a.flow_no = '" + flowNo.Trim() + "' and a.oper_type ='5' " +
                               "group by isnull(c.branch_name,''),c.[address],isnull(c.branch_tel,'') ";
                    tb = DBHelper.GetData(str_comm, "dt").Tables[0];
                    if (tb.Rows.Count > 0)
                    {
                        // N2 formatting prints two decimals with the current culture's group
                        // separator, so 1234.5 becomes 1,234.50 under an en-US style culture.
                        str = str.Replace("#save_this", Convert.ToDouble(tb.Rows[0][0]).ToString("N2"));
                        if (tb.Rows[0][1] != DBNull.Value)
                        {
                            str = str.Replace("#branch_name", tb.Rows[0][1].ToString());
                        }
                        // #address and #phoneNum become empty text when those columns are NULL,
                        // while #branch_name is replaced only for a non-null name.
                        str = str.Replace("#address", tb.Rows[0][2].ToString());
                        str = str.Replace("#phoneNum", tb.Rows[0][3].ToString());
                    }
                    else
                    {
                        str = str.Replace("#save_this", "0.00");
                    }
                }
                // Same pattern for oper_type '4' top-up rows, leaving out the fixed rebate text.
                // #save_amt takes consum_amt of the first returned row, and branch tokens still
                // present are filled from that row.
                if (str.Contains("#save_amt") || str.Contains("#branch_name") || str.Contains("#address") || str.Contains("#phoneNum") || str.Contains("#save_type"))
                {
                    var saveType = string.Empty;
                    if (GlobalVar.AppCode == EVMETOR.AutoMess.Model.ProductInfo.ehopYYT6_DB_Name)//如果是YYT6产品的数据库 则读取储值类型字段并替代相应字符串进行发送
                    {
                        // This variant adds specsav_flag as a fifth column, read below for
                        // #save_type.
                        str_comm = @"select isnull(t_rm_vip_savelist.consum_amt,0),dbo.fn_get_branch_name(t_rm_vip_savelist.branch_no) as branch_name,t_bd_branch_info.[address],t_bd_branch_info.branch_tel,t_rm_vip_savelist.specsav_flag from t_rm_vip_savelist , t_rm_vip_info,t_bd_branch_info where t_rm_vip_savelist.card_id = t_rm_vip_info.card_id and left(t_rm_vip_savelist.branch_no,4)=t_bd_branch_info.branch_no and t_rm_vip_info.card_id ='" + card_id + "' and t_rm_vip_savelist.com_flag = '0' and t_rm_vip_savelist.flow_no = '" + flowNo.Trim() + "' and t_rm_vip_savelist.oper_type ='4' and t_rm_vip_savelist.oper_des <>'充值赠送金额返利' ";
                    }
                    else
                    {
                        str_comm = @"select isnull(t_rm_vip_savelist.consum_amt,0),dbo.fn_get_branch_name(t_rm_vip_savelist.branch_no) as branch_name,t_bd_branch_info.[address],t_bd_branch_info.branch_tel from t_rm_vip_savelist , t_rm_vip_info,t_bd_branch_info where t_rm_vip_savelist.card_id = t_rm_vip_info.card_id and left(t_rm_vip_savelist.branch_no,4)=t_bd_branch_info.branch_no and t_rm_vip_info.card_id ='" + card_id + "' and t_rm_vip_savelist.com_flag = '0' and t_rm_vip_savelist.flow_no = '" + flowNo.Trim() + "' and t_rm_vip_savelist.oper_type ='4' and t_rm_vip_savelist.oper_des <>'充值赠送金额返利' ";

                    }
                    tb = DBHelper.GetData(str_comm, "dt").Tables[0];
                    if (tb.Rows.Count > 0)
                    {
                        str = str.Replace("#save_amt", Convert.ToDouble(tb.Rows[0][0]).ToString("N2"));
                        str = str.Replace("#branch_name", tb.Rows[0][1].ToString());
                        str = str.Replace("#address", tb.Rows[0][2].ToString());
                        str = str.Replace("#phoneNum", tb.Rows[0][3].ToString());
                        if (GlobalVar.AppCode == EVMETOR.AutoMess.Model.ProductInfo.ehopYYT6_DB_Name)//如果是YYT6产品的数据库 则读取储值类型字段并替代相应字符串进行发送
                        {
                            saveType = tb.Rows[0][4].ToString();
                            str = str.Replace("#save_type",GetSaveTypeDes(saveType) );
                        }
                    }
                    else
                    {
                        // With no top-up row #save_amt becomes 0.00, and the branch tokens and
                        // #save_type are left as they are.
                        str = str.Replace("#save_amt", "0.00");
                    }
                }
                // #save_this and #save_amt have already been replaced or set to 0.00 above, so
                // this replacement of the shorter #save no longer touches them.
                if (str.Contains("#save") || str.Contains("#save_type"))
                {
                    var saveType = string.Empty;
                    // A blank flow number means the current balance, read from the member's
                    // residual_amt. A flow number means the remain_amt recorded on that savelist
                    // flow.
                    if (string.IsNullOrEmpty(flowNo.Trim()))
                    {
                        //会员储值金额加密保存，读取后需解密
                        str_comm = "select isnull(residual_amt,0) as residual_amt from  t_rm_vip_info where  t_rm_vip_info.card_id ='" + card_id + "'";

                        if (GlobalVar.AppCode == EVMETOR.AutoMess.Model.ProductInfo.ehopYYT6_DB_Name)//如果是YYT6产品的数据库 则替代储值类型字符串进行发送
                        {
                            str = str.Replace("#save_type","通用储值卡");

                        }

                    }
                    else
                    {
                        if (GlobalVar.AppCode == EVMETOR.AutoMess.Model.ProductInfo.ehopYYT6_DB_Name)//如果是YYT6产品的数据库 则读取specsav_flag字段并替代相应字符串进行发送
                        {
                            // With a flow whose specsav_flag is '1', the balance is the card's
                            // total acc_num - dec_num across t_rm_vip_specsav; other flows use
                            // remain_amt. Only com_flag '0' rows count in this variant.
                            str_comm = @"select 
    case specsav_flag when '1' then (select SUM(acc_num-ISNULL(dec_num,0)) from t_rm_vip_specsav where card_id=t_rm_vip_savelist.card_id)
    else ISNULL(remain_amt,0) end as remain_amt,flow_id,specsav_flag from t_rm_vip_savelist where card_id='" + card_id + "' and flow_no='" + flowNo.Trim() + "' and com_flag='0' ";
                        }
                        else
                        {
                            str_comm = "select isnull(remain_amt,0) as remain_amt,flow_id from t_rm_vip_savelist where card_id='" + card_id + "' and flow_no='" + flowNo.Trim() + "'";

                        }

                    }
                    tb = DBHelper.GetData(str_comm, "dt").Tables[0];
                    if (tb.Rows.Count > 0 && tb.Rows[0][0] != DBNull.Value)
                    {
                        // When the flow has several savelist rows and flow_id was passed, the row
                        // with that flow_id supplies the amount; otherwise the first row does.
                        if (tb.Rows.Count > 1 && !string.IsNullOrEmpty(flow_id))
                        {
                            if (string.IsNullOrEmpty(flowNo.Trim()))
                            {
                                // residual_amt is decrypted and divided by 10000, so a decrypted
                                // "125000" becomes 12.5 and is printed as 12.50.
                                string save_amt = EncryptAndDecrypt.Decrypt(tb.Rows[0][0].ToString()).ToString();
                                double save_amounts = Convert.ToDouble(save_amt) / 10000;
                                str = str.Replace("#save", save_amounts.ToString("N2"));
                            } else
                            {
                                if (GlobalVar.AppCode == EVMETOR.AutoMess.Model.ProductInfo.ehopYYT6_DB_Name)//如果是YYT6产品的数据库 则读取储值类型字段并替代相应字符串进行发送
                                {
                                    saveType = tb.Rows[0][2].ToString();
                                    str = str.Replace("#save_type",GetSaveTypeDes(saveType) );
                                }
                                // DataTable.Select filters the rows already fetched by the flow_id
                                // text; no further query runs.
                                DataRow[] dr = tb.Select(" flow_id='"+ flow_id + "'");
                                str = str.Replace("#save", Convert.ToDouble(dr[0][0].ToString()).ToString("N2"));

                            }
                        }else
                        if (string.IsNullOrEmpty(flowNo.Trim()))
                        {
                            string save_amt = EncryptAndDecrypt.Decrypt(tb.Rows[0][0].ToString()).ToString();
                            double save_amounts =Convert.ToDouble(save_amt) / 10000;
                            str = str.Replace("#save", save_amounts.ToString("N2"));

                        }
                        else
                        {
                            if (GlobalVar.AppCode == EVMETOR.AutoMess.Model.ProductInfo.ehopYYT6_DB_Name)//如果是YYT6产品的数据库 则读取储值类型字段并替代相应字符串进行发送
                            {
                                saveType = tb.Rows[0][2].ToString();
                                str = str.Replace("#save_type",GetSaveTypeDes(saveType) );
                            }
                            // A flow balance is printed N2 from the first row, after #save_type
                            // has been filled from the third column in the ehopYYT6 case.
                            str = str.Replace("#save", Convert.ToDouble(tb.Rows[0][0].ToString()).ToString("N2"));
                        }
                    }
                    else
                    {
                        // No row, or a NULL first cell, gives 0.00.
                        str = str.Replace("#save", "0.00");
                    }
                }
                // The acclist oper_type is '0' for one specific AppName value and '2' for every
                // other. The flow's points are printed N2, or as 0 when none are found.
                if (str.Contains("#point_this"))
                {
                    if (GlobalVar.AppName == "思迅eShop服装管理系统4")
                    {
                        str_comm = "select isnull(acc_num,0) from t_rm_vip_acclist   where t_rm_vip_acclist.flow_no = '" + flowNo + "' and t_rm_vip_acclist.oper_type ='0'";
                    }
                    else
                    {
                        str_comm = "select isnull(acc_num,0) from t_rm_vip_acclist   where t_rm_vip_acclist.flow_no = '" + flowNo + "' and t_rm_vip_acclist.oper_type ='2'";
                    }
                    tb = DBHelper.GetData(str_comm, "dt").Tables[0];
                    if (tb.Rows.Count > 0 && tb.Rows[0][0] != DBNull.Value)
                    {
                        str = str.Replace("#point_this", Convert.ToDouble(tb.Rows[0][0]).ToString("N2"));
                    }
                    else
                    {
                        str = str.Replace("#point_this", "0");
                    }
                }

                // Whole values lose their decimals: giv_acc_num 12 is printed 12, while 12.5 is
                // printed 12.50. The test looks at the '#0.00' text for a '.00' tail.
                if (str.Contains("#point_use"))
                {
                    bool flag = false;
                    try
                    {
                        string str1 = giv_acc_num.ToString("#0.00");
                        if (str1.IndexOf('.') >= 0)
                        {
                            if (str1.Substring(str1.IndexOf('.')) == ".00")
                            {
                                flag = true;
                            }
                        }
                        else
                        {
                            flag = true;
                        }
                    }
                    catch (Exception)
                    {
                    }


                   
                    if (flag == true)
                    {
                        str = str.Replace("#point_use", giv_acc_num.ToString("#0"));
                    }
                    else
                    {
                        str = str.Replace("#point_use", giv_acc_num.ToString("#0.00"));
                    }
                }


                // Defaults to the member's current points, acc_num - dec_num. With a flow number,
                // remain_acc of that acclist flow is used instead, with oper_type chosen as for
                // #point_this. AppCode "eweight5" in any casing returns to the member's current
                // points.
                if (str.Contains("#point_now"))
                {
                    str_comm = "select isnull(acc_num - dec_num,0) from  t_rm_vip_info where  t_rm_vip_info.card_id ='" + card_id + "'";
                    if (flowNo != "")
                    {
                        if (GlobalVar.AppName == "思迅eShop服装管理系统4")
                        {
                            str_comm = "select isnull(remain_acc,0) from t_rm_vip_acclist where card_id ='" + card_id + "' and flow_no = '" + flowNo + "' and oper_type ='0'";
                        }
                        else
                        {
                            str_comm = "select isnull(remain_acc,0) from t_rm_vip_acclist where card_id ='" + card_id + "' and flow_no = '" + flowNo + "' and oper_type ='2'";
                        }
                        if (GlobalVar.AppCode.ToLower() == "eweight5")
                        {
                            str_comm = "select (acc_num-dec_num) from t_rm_vip_info where card_id='" + card_id + "'";
                        }
                    }
                    tb = DBHelper.GetData(str_comm, "dt").Tables[0];
                    if (tb.Rows.Count > 0 && tb.Rows[0][0] != DBNull.Value)
                    {
                        str = str.Replace("#point_now", Convert.ToDouble(tb.Rows[0][0]).ToString("N2"));
                    }
                    else
                    {
                        str = str.Replace("#point_now", "0");
                    }
                }

                // Uses pay_amount of the first payflow row with this flow number, N2, or 0 when
                // none is found.
                if (str.Contains("#pay_amt"))
                {
                    str_comm = " SELECT isnull(pay_amount,0) FROM dbo.t_rm_payflow where flow_no = '" + flowNo + "' ";
                    tb = DBHelper.GetData(str_comm, "dt").Tables[0];
                    if (tb.Rows.Count > 0 && tb.Rows[0][0] != DBNull.Value)
                    {
                        str = str.Replace("#pay_amt", Convert.ToDouble(tb.Rows[0][0]).ToString("N2"));
                    }
                    else
                    {
                        str = str.Replace("#pay_amt", "0");
                    }
                }

                // #sale_date is handled before #date further down. In the other order, the '#date'
                // inside '#sale_date' would already have been replaced by today's date.
                if (str.Contains("#sale_date"))
                {
                    str_comm = " SELECT top 1 oper_date FROM dbo.t_rm_payflow where flow_no = '" + flowNo + "' ";
                    tb = DBHelper.GetData(str_comm, "dt").Tables[0];
                    if (tb.Rows.Count > 0 && tb.Rows[0][0] != DBNull.Value)
                    {
                        str = str.Replace("#sale_date", tb.Rows[0][0].ToString());
                    }
                    else
                    {
                        str = str.Replace("#sale_date", " ");
                    }
                }

                // Bonus part of a top-up: consum_amt minus real_amt of this flow's oper_type '4'
                // row, N2, or 0.00 when not found.
                if (str.Contains("#send_amt"))
                {
                    str_comm = "select isnull(t_rm_vip_savelist.consum_amt-t_rm_vip_savelist.real_amt,0) from t_rm_vip_savelist , t_rm_vip_info where t_rm_vip_savelist.card_id = t_rm_vip_info.card_id and t_rm_vip_info.card_id ='" + card_id + "' and t_rm_vip_savelist.com_flag = '0' and t_rm_vip_savelist.flow_no = '" + flowNo.Trim() + "' and t_rm_vip_savelist.oper_type ='4'";
                    tb = DBHelper.GetData(str_comm, "dt").Tables[0];
                    if (tb.Rows.Count > 0 && tb.Rows[0][0] != DBNull.Value)
                    {
                        str = str.Replace("#send_amt", Convert.ToDouble(tb.Rows[0][0]).ToString("N2"));
                    }
                    else
                    {
                        str = str.Replace("#send_amt", "0.00");
                    }
                }
                // Branch tokens still present are filled from the branch of the card's sale flow
                // with this number. Anything that lookup cannot fill falls through to the member's
                // own branch in the next block.
                if (str.Contains("#phoneNum") || str.Contains("#address") || str.Contains("#branch_name"))
                {
                    str_comm = @"select b.branch_name,b.[address],b.branch_tel from t_rm_saleflow a,t_bd_branch_info b where left(a.branch_no,4)=b.branch_no and a.card_id is not null and a.card_id='" + card_id + "' and  a.flow_no='" + flowNo.Trim() + "'";
                    tb = DBHelper.GetData(str_comm, "dt").Tables[0];
                    if (tb.Rows.Count > 0)
                    {
                        str = str.Replace("#branch_name", tb.Rows[0][0].ToString());
                        str = str.Replace("#address", tb.Rows[0][1].ToString());
                        str = str.Replace("#phoneNum", tb.Rows[0][2].ToString());
                    }
                }
                // Last fallback: the branch stored on the member. Each token is replaced only if
                // it is still present.
                if (str.Contains("#phoneNum") || str.Contains("#address") || str.Contains("#branch_name"))
                {
                    str_comm = @"select b.branch_name,b.[address],b.branch_tel from t_rm_vip_info a,t_bd_branch_info b where left(a.branch_no,4)=b.branch_no and a.card_id is not null and a.card_id='" + card_id + "' ";
                    tb = DBHelper.GetData(str_comm, "dt").Tables[0];
                    if (tb.Rows.Count > 0)
                    {
                        if (str.Contains("#branch_name"))
                        {
                            str = str.Replace("#branch_name", tb.Rows[0][0].ToString());
                        }
                        if (str.Contains("#address"))
                        {
                            str = str.Replace("#address", tb.Rows[0][1].ToString());
                        }
                        if (str.Contains("#phoneNum"))
                        {
                            str = str.Replace("#phoneNum", tb.Rows[0][2].ToString());
                        }
                    }
                }
                if (str.Contains("#date"))
                {
                    // Today's date from the local clock as yyyy-MM-dd.
                    str = str.Replace("#date", DateTime.Now.ToString("yyyy-MM-dd"));
                }
                // Uses consume_count of the newest sale-flow row of this sheet by approve_date,
                // N2, or 0 when none is found.
                if (str.Contains("#jici_use"))
                {
                    str_comm = @"SELECT TOP 1 consume_count FROM
                            t_rm_vip_stored_saleflow  a
                            WHERE a.sheet_no=  '" + flowNo + "'   ORDER BY approve_date DESC ";
                    tb = DBHelper.GetData(str_comm, "dt").Tables[0];
                    if (tb.Rows.Count > 0 && tb.Rows[0][0] != DBNull.Value)
                    {
                        str = str.Replace("#jici_use", Convert.ToDouble(tb.Rows[0][0]).ToString("N2"));
                    }
                    else
                    {
                        str = str.Replace("#jici_use", "0");
                    }
                }
                if (str.Contains("#jici_name"))
                {
                    str_comm = @"SELECT  TOP 1 server_name FROM
                        t_rm_vip_stored  a
                        LEFT JOIN t_rm_vip_storedinfo b ON a.server_no=b.server_no
                        WHERE a.sheet_no= '" + flowNo + "' ";
                    tb = DBHelper.GetData(str_comm, "dt").Tables[0];
                    if (tb.Rows.Count > 0 && tb.Rows[0][0] != DBNull.Value)
                    {
                        str = str.Replace("#jici_name", tb.Rows[0][0].ToString());
                    }
                    else
                    {
                        str = str.Replace("#jici_name", "");
                    }
                }

                // tot_num 0 prints '无限'; otherwise ret_num is printed N2. An unknown sheet gives
                // empty text.
                if (str.Contains("#jici_remain"))
                {
                    str_comm = @"SELECT  isnull(ret_num,0) as ret_num,isnull(tot_num,0) as tot_num  FROM t_rm_vip_stored a
                            WHERE a.sheet_no=  '" + flowNo + "' ";
                    tb = DBHelper.GetData(str_comm, "dt").Tables[0];
                    if(tb.Rows.Count > 0)
                    {
                        if (tb.Rows[0]["tot_num"].ToString() != "0")
                        {
                            if (tb.Rows[0]["ret_num"] != DBNull.Value)
                            {
                                str = str.Replace("#jici_remain", Convert.ToDouble(tb.Rows[0]["ret_num"]).ToString("N2"));
                            }
                            else
                            {
                                str = str.Replace("#jici_remain", "");
                            }
                        }
                        else
                        {
                            str = str.Replace("#jici_remain", "无限");
                        }
                    }
                    else
                    {
                        str = str.Replace("#jici_remain", "");
                    }                 
                }
                // Same rule on tot_num: 0 prints '无限', any other value prints tot_num in N2.
                if (str.Contains("#jici_cz"))
                {
                    str_comm = @"SELECT isnull(ret_num,0) as ret_num,isnull(tot_num,0) as tot_num FROM t_rm_vip_stored a
                            WHERE a.sheet_no=  '" + flowNo + "' ";
                    tb = DBHelper.GetData(str_comm, "dt").Tables[0];
                    if (tb.Rows.Count > 0)
                    {
                        if (tb.Rows[0]["tot_num"].ToString() != "0")
                        {
                            if (tb.Rows[0]["tot_num"] != DBNull.Value)
                            {
                                str = str.Replace("#jici_cz", Convert.ToDouble(tb.Rows[0]["tot_num"]).ToString("N2"));
                            }
                            else
                            {
                                str = str.Replace("#jici_cz", "");
                            }
                        }
                        else
                        {
                            str = str.Replace("#jici_cz", "无限");
                        }
                    }
                    else
                    {
                        str = str.Replace("#jici_cz", "");
                    }
                }
                // Prints the sheet's real_money in N2, or empty text when the sheet is not found.
                if (str.Contains("#jici_amt"))
                {
                    str_comm = @"SELECT isnull(ret_num,0)as ret_num,isnull(tot_num,0) as tot_num,isnull(real_money,0) as real_money  FROM t_rm_vip_stored a
                            WHERE a.sheet_no=  '" + flowNo + "' ";
                    tb = DBHelper.GetData(str_comm, "dt").Tables[0];
                    if(tb.Rows.Count > 0)
                    {
                        if (tb.Rows[0]["real_money"] != DBNull.Value)
                        {
                            str = str.Replace("#jici_amt", Convert.ToDouble(tb.Rows[0]["real_money"]).ToString("N2"));
                        }
                        else
                        {
                            str = str.Replace("#jici_amt", "");
                        }
                    }
                    else
                    {
                        str = str.Replace("#jici_amt", "");
                    }
                }

                // Uses the largest send_cnt on the voucher, printed by Double.ToString without a
                // format, so 3 stays 3.
                if (str.Contains("#fanli_sum"))
                {
                    str_comm = @"SELECT max(send_cnt) send_cnt FROM t_rm_vip_rebate a
                            WHERE a.voucher_no=  '" + flowNo + "' ";
                    tb = DBHelper.GetData(str_comm, "dt").Tables[0];
                    if (tb.Rows.Count > 0 && tb.Rows[0]["send_cnt"] != DBNull.Value)
                    {
                        str = str.Replace("#fanli_sum", Convert.ToDouble(tb.Rows[0]["send_cnt"]).ToString());
                    }
                    else
                    {
                        str = str.Replace("#fanli_sum", "");
                    }
                }
                if (str.Contains("#fanli_cishu"))
                {
                    str_comm = @"SELECT b.mess FROM t_rm_vip_rebate a
            LEFT JOIN mess_t_vip_message b 
            ON a.voucher_no=b.flow_no AND a.card_id=b.card_id
            WHERE b.send_flag<>'1' AND mess_type='L'
                            and a.voucher_no=  '" + flowNo + "' ";
                    tb = DBHelper.GetData(str_comm, "dt").Tables[0];
                    if (tb.Rows.Count > 0 && tb.Rows[0]["mess"] != DBNull.Value)
                    {
                        str = str.Replace("#fanli_cishu", Convert.ToDouble(tb.Rows[0]["mess"]).ToString());
                    }
                    else
                    {
                        str = str.Replace("#fanli_cishu", "");
                    }
                }
                // Prints the voucher's send_amt for this card in N2, or empty text when none is
                // found.
                if (str.Contains("#fanli_amt"))
                {
                    str_comm = @"SELECT send_amt FROM t_rm_vip_rebate a
                            WHERE a.voucher_no=  '" + flowNo + "' and card_id=  '" + card_id + "' ";
                    tb = DBHelper.GetData(str_comm, "dt").Tables[0];
                    if (tb.Rows.Count > 0 && tb.Rows[0]["send_amt"] != DBNull.Value)
                    {
                        str = str.Replace("#fanli_amt", Convert.ToDouble(tb.Rows[0]["send_amt"]).ToString("N2"));
                    }
                    else
                    {
                        str = str.Replace("#fanli_amt", "");
                    }
                }

                // Both detail tokens are handed to GetJcqhReplaceStr, which returns the whole text
                // with them filled.
                if (str.Contains("#jc_detail") || str.Contains("#qh_detail"))
                {
                    str = GetJcqhReplaceStr(str, flowNo, card_id);
                }

                // Sums limit_qty of this flow's sell_way 'A' rows for the card_no, leaving out the
                // marker memo. An empty sum prints empty text, while #qh_num below prints 0.
                if (str.Contains("#jc_num"))
                {
                    str_comm = @"SELECT sum(limit_qty) as sum_qty FROM t_rm_tend_luggage_info a
                            WHERE a.sell_way='A'  and  a.flow_no=  '" + flowNo + "'  and a.card_no= '" + card_id + "' AND a.memo != '计次充值寄存' ";
                    tb = DBHelper.GetData(str_comm, "dt").Tables[0];
                    if (tb.Rows.Count > 0 && !string.IsNullOrEmpty(tb.Rows[0]["sum_qty"].ToString()))
                    {
                        str = str.Replace("#jc_num", Convert.ToDouble(tb.Rows[0]["sum_qty"]).ToString());
                    }
                    else
                    {
                        str = str.Replace("#jc_num", "");
                    }
                }

                if (str.Contains("#qh_num"))
                {
                    str_comm = @"SELECT sum(limit_qty) as sum_qty  FROM t_rm_tend_luggage_info a 
                            WHERE  a.sell_way='B' and  a.flow_no=  '" + flowNo + "'  and a.card_no= '" + card_id + "' AND a.memo != '计次充值寄存' ";
                    tb = DBHelper.GetData(str_comm, "dt").Tables[0];
                    if (tb.Rows.Count > 0 && !string.IsNullOrEmpty(tb.Rows[0]["sum_qty"].ToString()))
                    {
                        str = str.Replace("#qh_num", Convert.ToDouble(tb.Rows[0]["sum_qty"]).ToString());
                    }
                    else
                    {
                        str = str.Replace("#qh_num", "0");
                    }
                }

                // Remaining quantity is limit_qty minus real_qty summed over the flow that this
                // flow's other2 refers to. other2 is first looked up as a payflow rdm_no to find
                // that flow. If nothing is found, other2 itself is used as the flow number.
                if (str.Contains("#sy_num"))
                {
                    string where = "SELECT flow_no FROM t_rm_payflow WHERE rdm_no=(select other2 from  t_rm_tend_luggage_info where flow_no='" +
                        flowNo + @"'  and  card_no ='" + card_id + @"'  group by other2) ";

                    System.Data.DataTable tempTb = DBHelper.GetData(where, "newdt").Tables[0];
                    if (tempTb != null && tempTb.Rows.Count > 0)
                    {

                        str_comm = @"select (SUM(a.limit_qty)-ISNULL(SUM(a.real_qty),0)) as sy_qty  from t_rm_tend_luggage_info as a
                        WHERE a.flow_no='" + tempTb.Rows[0][0].ToString() + "' ";
                    }
                    else
                    {
                        str_comm = @"select (SUM(a.limit_qty)-ISNULL(SUM(a.real_qty),0)) as sy_qty  from t_rm_tend_luggage_info as a
                        inner join (select other2 from  t_rm_tend_luggage_info where flow_no='" + flowNo + @"'  and  card_no ='" + card_id + @"'  group by other2) b  on a.flow_no=b.other2 WHERE a.memo != '计次充值寄存' group by a.flow_no ";

                    }
                    tb = DBHelper.GetData(str_comm, "dt").Tables[0];
                    if (tb.Rows.Count > 0 && !string.IsNullOrEmpty(tb.Rows[0]["sy_qty"].ToString()))
                    {
                        str = str.Replace("#sy_num", Convert.ToDouble(tb.Rows[0]["sy_qty"]).ToString());
                    }
                    else
                    {
                        // When neither lookup gives a number, the quantity deposited on this flow
                        // itself is used, and 0 when that is empty too.
                        str_comm = @"SELECT sum(limit_qty) as sy_num  FROM t_rm_tend_luggage_info a 
                            WHERE    a.flow_no=  '" + flowNo + "'  and a.card_no= '" + card_id + "' AND a.memo != '计次充值寄存'";
                        tb = DBHelper.GetData(str_comm, "dt").Tables[0];
                        if (tb.Rows.Count > 0 && !string.IsNullOrEmpty(tb.Rows[0]["sy_num"].ToString()))
                        {
                            str = str.Replace("#sy_num", Convert.ToDouble(tb.Rows[0]["sy_num"]).ToString());
                        }
                        else
                        {
                            str = str.Replace("#sy_num", "0");
                        }
                    }
                }

                // Prints the type_name of the member's card_type, or empty text when missing.
                if (str.Contains("#vip_grade"))
                {
                    str_comm = @"select isnull(b.[type_name],'') as vip_grade  from t_rm_vip_info a left join t_rm_vip_type b on a.card_type=b.[type_id] 
                        where  a.card_id='" + card_id + "' ";
                    tb = DBHelper.GetData(str_comm, "dt").Tables[0];
                    if (tb.Rows.Count > 0 && !string.IsNullOrEmpty(tb.Rows[0]["vip_grade"].ToString()))
                    {
                        str = str.Replace("#vip_grade", tb.Rows[0]["vip_grade"].ToString());
                    }
                    else
                    {
                        str = str.Replace("#vip_grade", "");
                    }
                }

                if (GlobalVar.AppCode == EVMETOR.AutoMess.Model.ProductInfo.ehopYYT6_DB_Name)//如果是YYT6产品的数据库 则读取plus_name,#plus_end_date字段并替代相应字符串进行发送
                {
                    if (str.Contains("#plus_name")|| str.Contains("#plus_oper_date"))
                    {
                        // plus_name and oper_date come from the plus flow whose id is flow_id; an
                        // empty flow_id queries id 0. flow_id is placed in the SQL without quotes,
                        // so it must be numeric text.
                        str_comm = @"SELECT DISTINCT (SELECT TOP 1 plus_name FROM t_rm_vip_plus WHERE plus_no=d.plus_no) AS plus_name,d.oper_date FROM t_rm_vip_plusflow d WHERE d.flow_id=" + (string.IsNullOrEmpty(flow_id) ? "0" : flow_id);
                        tb = DBHelper.GetData(str_comm, "dt").Tables[0];
                        if (tb.Rows.Count > 0)
                        {
                            if (!string.IsNullOrEmpty(tb.Rows[0]["plus_name"].ToString()))
                            {
                                str = str.Replace("#plus_name", tb.Rows[0]["plus_name"].ToString());
                            }
                            else
                            {
                                str = str.Replace("#plus_name", string.Empty);
                            }
                            if (!string.IsNullOrEmpty(tb.Rows[0]["oper_date"].ToString()))
                            {
                                str = str.Replace("#plus_oper_date", tb.Rows[0]["oper_date"].ToString());
                            }
                            else
                            {
                                str = str.Replace("#plus_oper_date", string.Empty);
                            }
                        }
                    }
                    // Uses end_date of the card's active plus record. With no record the token
                    // stays in place.
                    if (str.Contains("#plus_end_date"))
                    {
                        str_comm = string.Format("SELECT end_date FROM t_rm_vip_plusinfo WHERE card_id='{0}' AND ISNULL(stop_flag,'0')='0'", card_id);
                        tb = DBHelper.GetData(str_comm, "dt").Tables[0];
                        if (tb.Rows.Count > 0)
                        {
                            if (!string.IsNullOrEmpty(tb.Rows[0]["end_date"].ToString()))
                            {
                                str = str.Replace("#plus_end_date", tb.Rows[0]["end_date"].ToString());
                            }
                            else
                            {
                                str = str.Replace("#plus_end_date", string.Empty);
                            }
                        }
                    }
                }
                return str;
            }
            catch (Exception ex)
            {
                // The log holds the text as far as it was processed, the flow number and the
                // exception message. Returning "" keeps a half-filled template from being passed
                // on.
                string errorInfo = "原始消息内容：" + str + ",单号：" + flowNo + ",错误消息：" + ex.Message;
                ErrorLog.WriteErrorLog(errorInfo);
                return string.Empty;
            }
        }


        /// <summary>
        /// 储值类型替换
        /// </summary>
        /// <param name="saveType"></param>
        /// <returns></returns>
        private string GetSaveTypeDes(string saveType)
        {
            // "1" and "2" map to the two special labels. Anything else, null and empty included,
            // maps to '通用储值卡', the label the #save block also uses for a balance read without a
            // flow.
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
        /// 计次取货的原声字符替换
        /// </summary>
        /// <param name="str"></param>
        /// <param name="flowNo"></param>
        /// <param name="card_id"></param>
        /// <returns></returns>
        public string GetJcqhReplaceStr(string str, string flowNo, string card_id)
        {
            // Builds one detail segment per luggage item of the flow and card, then puts the
            // joined text in place of the token.
            string strDetail = string.Empty;
            string strCommSql = string.Empty;
            System.Data.DataTable tb = new DataTable();
            // A template with both placeholders gets the deposit detail filled first on its own.
            if (str.Contains("#jc_detail") && str.Contains("#qh_detail"))
            {
                str = str.Replace("#jc_detail", GetJcqhReplaceStr("#jc_detail", flowNo, card_id));
            }
            // When both tokens were present, #jc_detail has already been replaced above. The query
            // chosen next is then the sell_way 'B' one, which also replaces the 'A' query whenever
            // #qh_detail is in str.
            if (str.Contains("#jc_detail"))
            {
                strCommSql = @"select a.item_no,b.item_name,a.limit_qty as jc_qty from t_rm_tend_luggage_info a left join t_bd_item_info b on a.item_no=b.item_no 
                    where a.sell_way='A'  and  a.flow_no=  '" + flowNo + "'  and a.card_no= '" + card_id + "' AND a.memo != '计次充值寄存' ";
            }
            if (str.Contains("#qh_detail"))
            {
                strCommSql = @"select a.item_no,b.item_name,a.limit_qty as jc_qty from t_rm_tend_luggage_info a left join t_bd_item_info b on a.item_no=b.item_no 
                    where a.sell_way='B'  and  a.flow_no=  '" + flowNo + "'  and a.card_no= '" + card_id + "' AND a.memo != '计次充值寄存'";
            }
            // One row per luggage item of the chosen sell_way. The same row set drives both the
            // detail text and the quantity lookups.
            tb = DBHelper.GetData(strCommSql, "dt").Tables[0];
            if (tb.Rows.Count > 0)
            {
                foreach (DataRow tbRow in tb.Rows)
                {
                    string item_no = string.Empty;
                    string item_name = string.Empty;
                    string jcQty = string.Empty;
                    string syQty = string.Empty;
                    string qhQty = string.Empty;
                    if (!string.IsNullOrEmpty(tbRow["item_no"].ToString()))
                    {
                        item_no = tbRow["item_no"].ToString();
                    }
                    if (!string.IsNullOrEmpty(tbRow["item_name"].ToString()))
                    {
                        item_name = tbRow["item_name"].ToString();
                    }
                    // Deposit segment: the item name, '，寄存数量' and limit_qty in N2.
                    if (str.Contains("#jc_detail"))
                    {
                        if (!string.IsNullOrEmpty(tbRow["jc_qty"].ToString()))
                        {
                            jcQty = Convert.ToDouble(tbRow["jc_qty"]).ToString("N2");
                        }
                        strDetail += item_name + "，寄存数量" + jcQty;
                    }

                    // Pick-up segment: limit_qty of this item's sell_way 'B' row on the same flow
                    // and card, looked up again by item_no.
                    if (str.Contains("#qh_detail"))
                    {
                        if (!string.IsNullOrEmpty(tbRow["jc_qty"].ToString()))
                        {
                            strCommSql = @"SELECT limit_qty as qh_qty  FROM t_rm_tend_luggage_info a 
                                WHERE  a.sell_way='B' and  a.flow_no=  '" + flowNo + "'  and a.card_no= '" + card_id + "' and a.item_no='" + item_no + "' AND a.memo != '计次充值寄存'";
                            System.Data.DataTable qhTb = DBHelper.GetData(strCommSql, "dt").Tables[0];
                            if (qhTb.Rows.Count > 0 && !string.IsNullOrEmpty(qhTb.Rows[0]["qh_qty"].ToString()))
                            {
                                qhQty = Convert.ToDouble(qhTb.Rows[0]["qh_qty"]).ToString("N2");
                            }
                        }
                        strDetail += item_name + "，取货数量" + qhQty;
                    }
                    //计算相关数量

                    string where = "select other2 from  t_rm_tend_luggage_info " +
                                    "                    where flow_no='" + flowNo + @"'  and  card_no ='" + card_id + @"'  group by other2 ";

                    // When other2 names a related flow, remaining is that item's summed limit_qty
                    // minus real_qty on the first such flow. Otherwise the difference is taken row
                    // by row on every flow listed as other2.
                    System.Data.DataTable tempTb = DBHelper.GetData(where, "newdt").Tables[0];
                    if (tempTb != null && tempTb.Rows.Count > 0)
                    {
                        strCommSql = @"select (SUM(a.limit_qty)-sum(a.real_qty)) as sy_qty  from t_rm_tend_luggage_info as a
                        WHERE 1=1  and  card_no ='" + card_id + @"'   and item_no='" + item_no + @"' and a.flow_no='" + tempTb.Rows[0][0].ToString() + @"' ";
                    }
                    else
                    {
                        strCommSql = @"select  isnull((limit_qty-isnull(real_qty,0)),0)  as sy_qty  from  t_rm_tend_luggage_info                 
                                where 1=1  and  card_no ='" + card_id + @"'   and item_no='" + item_no +
                                     "'AND flow_no IN (SELECT other2 FROM t_rm_tend_luggage_info WHERE flow_no='" + flowNo + "') AND memo != '计次充值寄存' ";
                    }
                    DataTable newtb = DBHelper.GetData(strCommSql, "dt").Tables[0];
                    if (newtb.Rows.Count > 0 && !string.IsNullOrEmpty(newtb.Rows[0]["sy_qty"].ToString()))
                    {
                        syQty = Convert.ToDouble(newtb.Rows[0]["sy_qty"]).ToString("N2");
                    }
                    else
                    {
                        // Fallback: the item's quantity on this flow itself, and 0.00 when that is
                        // empty too.
                        strCommSql = @"SELECT sum(limit_qty) as sy_qty  FROM t_rm_tend_luggage_info a 
                            WHERE    a.flow_no=  '" + flowNo + "'  and a.card_no= '" + card_id + "'  and item_no='" + item_no + "'     AND a.memo != '计次充值寄存'";
                        newtb = DBHelper.GetData(strCommSql, "dt").Tables[0];
                        if (newtb.Rows.Count > 0 && !string.IsNullOrEmpty(newtb.Rows[0]["sy_qty"].ToString()))
                        {
                            syQty = Convert.ToDouble(newtb.Rows[0]["sy_qty"]).ToString("N2");
                        }
                        else
                        {
                            syQty = "0.00";
                        }
                    }


                    // Each item ends with '，剩余数量', the remaining quantity and '；'. TrimEnd removes
                    // the last separator, so two items read 'A…；B…'.
                    strDetail += "，剩余数量" + syQty + "；";
                }
                strDetail = strDetail.TrimEnd('；');
            }

            // Both tokens receive the same text. When both were present, #jc_detail is already
            // gone and only #qh_detail takes this text.
            str = str.Replace("#jc_detail", strDetail).Replace("#qh_detail", strDetail);

            return str;
        }

        /// <summary>
        /// 获取待发送的信息
        /// </summary>
        /// <returns></returns>
        public System.Data.DataTable GetWaitForSendFlow()
        {
            System.Data.DataTable tb = new DataTable();
            try
            {
                // Waiting log rows are those with region '0' or NULL. Any exception returns the
                // empty table, so an error looks the same as an empty queue.
                string str_comm = @"select flow_id,mobile,mess from t_ms_mess_flow where isnull(region,'0') ='0'";
                tb = DBHelper.GetData(str_comm, "dt").Tables[0];
                return tb;
            }
            catch
            {
                return tb;
            }
        }

        /// <summary>
        /// 更新手机信息相关的相关点
        /// </summary>
        /// <param name="flowId"></param>
        /// <returns></returns>
        public bool UpdateSendFlag(decimal flowId)
        {
            string str_comm_datetime = DateTime.Now.ToString();
            // Sets region '1', which moves the row from GetWaitForSendFlow to GetMessageCount.
            // send_date is DateTime.Now.ToString() text in the current culture. The method always
            // returns true.
            string str_comm = "update t_ms_mess_flow set region = '1',send_date='" + str_comm_datetime + "' where flow_id = " + flowId.ToString();
            SqlHelper.ExecuteSql(str_comm);
            return true;
        }

        /// <summary>
        /// 获取卡劵有效期提醒数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetGiftBrantDataList()
        {
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            // Candidate rows come from getGiftBrantDataList, at most 500 per call.
            modsql.Add(new SqlTranParm() { strSql = getGiftBrantDataList(), Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }

        /// <summary>
        /// Lists active members with an unhandled oper_type '8' savelist or acclist entry, using
        /// the SQL from getGiftBrantDataListSQL.
        /// </summary>
        public DataTable GetMarkingSendDataList(string beginTitem, string endTitem)
        {
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            modsql.Add(new SqlTranParm() { strSql = getGiftBrantDataListSQL(beginTitem, endTitem), Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }
        /// <summary>
        /// 卡劵有效期提醒数据sql
        /// </summary>
        /// <returns></returns>
        private string getGiftBrantDataList()
        {
            #region 日期
            // The window runs from three days before today to tomorrow, as short date strings in
            // the current culture, and is compared with BETWEEN against the certificate's
            // oper_date.
            string beginTitem, endTitem;
            DateTime d1 = DateTime.Now;
            DateTime startTime = d1.AddDays(-3);
            beginTitem = startTime.ToShortDateString();
            DateTime d2 = DateTime.Now;
            endTitem = d2.AddDays(1).ToShortDateString();
            #endregion
            // Each of week's seven characters, Monday first, adds that day's name when it is '1',
            // so '1010000' gives '星期一,星期三,'. Only certificates with status '1', no flow number and
            // a member with a mobile are listed. cert_type '0', '1' and '2' get labels, other
            // values '未确定'. A 'G' message whose flow_no is the certificate number and whose
            // send_flag is '1' excludes it.
            string sql_comm = string.Format(@"select top 500 vip.vip_name,vip.mobile,vip.card_id,gift.giftcert_no,gift.cert_code,Convert(varchar(10),gift.begin_date,120) begin_date,Convert(varchar(10),gift.end_date,120) end_date,gift.gift_money
                                        ,giftBase.cert_type as gift_kind , consume_amt ,

	                                     (case when substring(giftBase.[week],1,1)='1' then '星期一,' else '' end )
                                        +(case when substring(giftBase.[week],2,1)='1' then '星期二,' else '' end )
                                        +(case when substring(giftBase.[week],3,1)='1' then '星期三,' else '' end )
                                        +(case when substring(giftBase.[week],4,1)='1' then '星期四,' else '' end )
                                        +(case when substring(giftBase.[week],5,1)='1' then '星期五,' else '' end )
                                        +(case when substring(giftBase.[week],6,1)='1' then '星期六,' else '' end )
                                        +(case when substring(giftBase.[week],7,1)='1' then '星期日,' else '' end ) as [week]

                                        ,case giftBase.cert_type when '0' then '代金券' when '1' then '领用券' when '2' then '折扣券' else '未确定' end as cert_type,giftBase.memo
                                from t_rm_gift_certificate gift 
                                inner join t_rm_vip_info vip on gift.card_id=vip.card_id
                                join t_rm_giftcert_baseinfo giftBase on gift.cert_code=giftBase.cert_code
  left join (select flow_no,card_id,send_flag,send_flag_wx from mess_t_vip_message where   oper_type = '{0}' ) c
           on gift.card_id=c.card_id and gift.giftcert_no=c.flow_no 
                                where gift.status = '1' and gift.oper_date between '{1}' and '{2}' and ISNULL(gift.flow_no,'')='' and isnull(vip.mobile,'')<>''
             AND ((ISNULL(c.send_flag,'0')!='1' and ISNULL(c.send_flag_wx,'0')!='2') OR 
                    (ISNULL(c.send_flag,'0')!='1' and ISNULL(c.send_flag_wx,'0')!='1'))  ", "G", beginTitem, endTitem);
            return sql_comm;
        }
        /// <summary>
        /// Lists active members with at least one savelist or acclist row of oper_type '8' and
        /// com_flag '0'. The two left joins combine every pair, so two of each give four rows. The
        /// id of the kind that is absent is NULL and its amount reads 0.
        /// </summary>
        private string getGiftBrantDataListSQL(string beginTitem, string endTitem)
        {
            string sql_comm = "select distinct select_flag = '0',A.card_id,A.card_no,vip_name,vip_tel,mobile,b.flow_id as sav_flow_id, isnull(b.consum_amt,0) consum_amt,c.flow_id as acc_flow_id,isnull(c.acc_num,0) acc_num" +
                                        @" FROM t_rm_vip_info as A 
                                        left join 
                                        (select card_id,flow_no,flow_id,consum_amt from  t_rm_vip_savelist  where card_id is not null and oper_type = '8' and com_flag = '0') b
                                        on A.card_id=b.card_id
                                        left join 
                                        (select card_id,flow_no,flow_id,acc_num from  t_rm_vip_acclist  where card_id is not null and oper_type = '8' and com_flag = '0') c
                                        on A.card_id=c.card_id
                                        where A.card_status = '0'  and (b.flow_id is not null or c.flow_id is not null)";
            return sql_comm;
        }
        /// <summary>
        /// 会员升级推送
        /// </summary>
        /// <returns></returns>
        public bool IsSendWeiXin(DateTime dtime, string card_id, int size = 0)
        {
            // Counts mess_type '2' rows of the card stamped at this oper_date to the second. With
            // size 0, any such row gives true. With a positive size, true comes once the count
            // reaches size, so size 3 with two rows gives false.
            string sql_comm = "select count(*) as num from    mess_t_vip_message where mess_type='2' and CONVERT(varchar(100), oper_date, 20)=@oper_date and card_id=@card_id ";
            object result = DBHelper.GetScalar(sql_comm.ToString(), new SqlParameter[] { NewPara("@oper_date", dtime.ToString("yyyy-MM-dd HH:mm:ss")), NewPara("@card_id", card_id) });
            if (size == 0)
            {
                if (Convert.ToInt32(result) == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                if (Convert.ToInt32(result) < size)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// 短信决策
        /// </summary>
        /// <param name="dtime"></param>
        /// <param name="card_id"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public bool IsSendDuanXinJueCe(DateTime dtime, string card_id, int size = 0)
        {
            // Same test on mess_type 'K', the rows Eshop5InsertJugleDuanXin writes.
            string sql_comm = "select count(*) as num from    mess_t_vip_message where mess_type='K' and CONVERT(varchar(100), oper_date, 20)=@oper_date and card_id=@card_id ";
            object result = DBHelper.GetScalar(sql_comm.ToString(), new SqlParameter[] { NewPara("@oper_date", dtime.ToString("yyyy-MM-dd HH:mm:ss")), NewPara("@card_id", card_id) });
            if (size == 0)
            {
                if (Convert.ToInt32(result) == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                if (Convert.ToInt32(result) < size)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// eShopFS会员剩余积分推送
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="type"></param>
        /// <param name="score"></param>
        /// <returns></returns>
        public bool Eshop5InsertNewVipScoreWx(string cardId, string type, int score)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            string sql_comm = "";
            // Inserts a row with send_flag '1' and send_flag_wx '0', so only the send_flag_wx side
            // is still pending.
            sql_comm = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag " +
                      ",branch_no ,card_id,acc_num,send_flag_wx) values('2',@oper_type,'1','0000',@card_id,@acc_num,'0')";
            SqlParameter[] pars = new SqlParameter[] { NewPara("@oper_type", type), NewPara("@card_id", cardId), NewPara("@acc_num", score) };
            modsql.Add(new SqlTranParm() { strSql = sql_comm, Parm = pars });
            bool err_flag = false;
            err_flag = modsql.SubmitChanges();
            return err_flag;
        }

        public bool Eshop5InsertNewVipScore(string cardId, string type, int score)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            string sql_comm = "";
            // Upsert like InsertNewVipScore, keeping one row per card and type. Both the update
            // and the insert set send_flag_wx '2'.
            int count = Convert.ToInt32(SqlHelper.GetSingle("select count(1) from mess_t_vip_message where oper_type='" + type + "' and card_id='" + cardId + "'"));
            if (count > 0)
            {
                sql_comm = "update  mess_t_vip_message set acc_num=@acc_num,send_flag_wx='2' where card_id = @card_id and oper_type=@oper_type   ";
            }
            else
            {
                sql_comm = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag " +
                          ",branch_no ,card_id,acc_num,send_flag_wx) values('2',@oper_type,'1','0000',@card_id,@acc_num,'2')";
            }
            SqlParameter[] pars = new SqlParameter[] { NewPara("@oper_type", type), NewPara("@card_id", cardId), NewPara("@acc_num", score) };

            modsql.Add(new SqlTranParm() { strSql = sql_comm, Parm = pars });
            bool err_flag = false;
            err_flag = modsql.SubmitChanges();
            return err_flag;
        }
        /// <summary>
        /// eShopFS 会员剩余积分通知 更新状态1
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="flowId"></param>
        /// <param name="isSendSmsAndWx">true短信微信都有   false只有微信</param>
        /// <returns></returns>
        public bool Eshop5UpdateStatus1(string cardId, string flowId, bool isSendSmsAndWx)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            SqlParameter[] pars = new SqlParameter[] { NewPara("@card_id", cardId), NewPara("@flow_id", flowId) };
            // send_flag always becomes '1'. isSendSmsAndWx true sets send_flag_wx '0', false sets
            // '2'.
            modsql.Add(new SqlTranParm() { strSql = "update mess_t_vip_message set send_flag = '1',send_flag_wx='" + (isSendSmsAndWx ? "0" : "2") + "' where card_id = @card_id and flow_id=@flow_id", Parm = pars });
            bool err_flag = false;
            err_flag = modsql.SubmitChanges();
            return err_flag;
        }
        /// <summary>
        /// 会员赠送将要过期通知插入
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="giftcert_no"></param>
        /// <returns></returns>
        public bool Eshop5InsertNewGift_Overdate(string cardId, string giftcert_no, string operType, string gift_money)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            // mess_type and oper_type both take operType; mess stores the certificate number and
            // flow_amt the amount, with send_flag '1' and send_flag_wx '2'. With operType 'T',
            // getObjpoDataListSql13 and GetVipGift_Overdate look for this row.
            modsql.Add(new SqlTranParm()
            {
                strSql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag " +
                ",branch_no ,card_id,mess,send_flag_wx,flow_amt) values(@oper_type,@oper_type" +
                ",'1','0000',@card_id,@mess,'2',@flow_amt )",
                Parm = new SqlParameter[] { NewPara("@oper_type", operType), NewPara("@card_id", cardId), NewPara("@mess", giftcert_no), NewPara("@flow_amt", gift_money) }
            });
            bool err_flag = false;

            err_flag = modsql.SubmitChanges();

            return err_flag;
        }
        /// <summary>
        /// 会员赠送将要过期通知 微信通知
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="giftcert_no"></param>
        /// <returns></returns>
        public bool Eshop5InsertNewGift_OverdateWX(string cardId, string giftcert_no, string operType, string gift_money)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            // Same row with send_flag_wx '0'. send_flag is still '1', which is enough to exclude
            // the certificate from getObjpoDataListSql13.
            modsql.Add(new SqlTranParm()
            {
                strSql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag " +
                ",branch_no ,card_id,mess,send_flag_wx,flow_amt) values(@oper_type,@oper_type" +
                ",'1','0000',@card_id,@mess,'0',@flow_amt )",
                Parm = new SqlParameter[] { NewPara("@oper_type", operType), NewPara("@card_id", cardId), NewPara("@mess", giftcert_no), NewPara("@flow_amt", gift_money) }
            });
            bool err_flag = false;

            err_flag = modsql.SubmitChanges();

            return err_flag;
        }



        /// <summary>
        /// 会员生日插入   短信和微信推送
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="sendYear"></param>
        /// <param name="operType"></param>
        /// <returns></returns>
        public bool Eshop5InsertNewVipBirthday(string cardId, string sendYear, string operType)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            SqlParameter[] pars = new SqlParameter[] { NewPara("@oper_type", operType), NewPara("@card_id", cardId), NewPara("@send_year", sendYear) };
            // Birthday row with send_flag '1' and send_flag_wx '2'; the send year checks find it
            // by operType as for InsertNewVipBirthday.
            modsql.Add(new SqlTranParm() { strSql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag " +
            ",branch_no ,card_id,send_year,send_flag_wx) values('2',@oper_type,'1','0000',@card_id,@send_year,'2')", Parm = pars });
            bool err_flag = false;

            err_flag = modsql.SubmitChanges();

            return err_flag;
        }

        /// <summary>
        /// 会员升级的时候需要触发一条微信消息
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="branch_no"></param>
        /// <param name="operdate"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public bool Eshop5InsertNewVipGradeWX(string cardId, string branch_no, DateTime operdate, string content)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            // Writes a 'VU'/'V' row with send_flag '1', send_flag_wx '0' and the message.
            // oper_date is operdate.ToString() so it can be matched to the upgrade record's time.
            // GetVipUpgradeSql treats it as done only once send_flag_wx is '1' or '2'.
            modsql.Add(new SqlTranParm()
            {
                strSql = string.Format("Insert into mess_t_vip_message(mess_type,send_flag,oper_date,branch_no,card_id,oper_type,send_flag_wx ,mess)" +
                                       "values('{0}','1',@oper_date,@branch_no,@card_id,'{1}','0',@mess)", "VU", "V"),
                Parm = new SqlParameter[] { NewPara("@oper_date", operdate.ToString()), NewPara("@branch_no", branch_no), NewPara("@card_id", cardId), NewPara("@mess", content) }
            });
            bool err_flag = false;
            err_flag = modsql.SubmitChanges();
            return err_flag;
        }
        /// <summary>
        /// 会员生日插入   短信和微信推送
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="sendYear"></param>
        /// <param name="operType"></param>
        /// <returns></returns>
        public bool Eshop5InsertNewVipBirthdayWx(string cardId, string sendYear, string operType)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            SqlParameter[] pars = new SqlParameter[] { NewPara("@oper_type", operType), NewPara("@card_id", cardId), NewPara("@send_year", sendYear) };
            // Birthday row with send_flag '1' and send_flag_wx '0'.
            modsql.Add(new SqlTranParm() { strSql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag " +
            ",branch_no ,card_id,send_year,send_flag_wx) values('2',@oper_type,'1','0000',@card_id,@send_year,'0')", Parm = pars });
            bool err_flag = false;

            err_flag = modsql.SubmitChanges();

            return err_flag;
        }
        /// <summary>
        /// eShopFS会员储值将要到期提醒 更新状态2
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="flowId"></param>
        /// <param name="isSendSmsAndWx">true短信微信都有   false只有微信</param>
        /// <returns></returns>
        public bool Eshop5UpdateStatus2(string cardId, string flowId, bool isSendSmsAndWx)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            SqlParameter[] pars = new SqlParameter[] { NewPara("@card_id", cardId), NewPara("@flow_id", flowId) };
            // Closes one savelist row by card and flow_id, the same update as UpdateStatus2.
            modsql.Add(new SqlTranParm() { strSql = "update t_rm_vip_savelist set com_flag = '1' where card_id = @card_id and flow_id=@flow_id", Parm = pars });
            bool err_flag = false;
            err_flag = modsql.SubmitChanges();
            return err_flag;
        }
        /// <summary>
        /// eShopFS会员储值将要到期提醒
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="flow_no"></param>
        /// <param name="isSendSmsAndWx"></param>
        /// <returns></returns>
        public bool Eshop5UpdateSaveFlow_no(string cardId, string flow_no, bool isSendSmsAndWx)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            SqlParameter[] pars = new SqlParameter[] { NewPara("@card_id", cardId), NewPara("@flow_no", flow_no) };
            // Closes every savelist row of the card on this flow_no, not only one flow_id.
            modsql.Add(new SqlTranParm() { strSql = "update t_rm_vip_savelist set com_flag = '1' where card_id = @card_id and flow_no=@flow_no", Parm = pars });
            bool err_flag = false;
            err_flag = modsql.SubmitChanges();
            return err_flag;
        }
        /// <summary>
        /// eShopFS购买指定金额会员 更新状态10
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="flowNo"></param>
        /// <param name="isSendSmsAndWx">true短信微信都有   false只有微信</param>
        /// <returns></returns>
        public bool Eshop5UpdateStatus10(string cardId, string flowNo, bool isSendSmsAndWx)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            SqlParameter[] pars = new SqlParameter[] { NewPara("@card_id", cardId), NewPara("@flow_no", flowNo) };
            // Closes the card's payflow rows on this flow_no, which takes them out of
            // getCardThSql.
            modsql.Add(new SqlTranParm() { strSql = "update t_rm_payflow set com_flag = '1' where card_id = @card_id and flow_no=@flow_no", Parm = pars });
            bool err_flag = false;
            err_flag = modsql.SubmitChanges();
            return err_flag;
        }

        /// <summary>
        /// eShopFS计次余额更新状态11
        /// </summary>
        /// <param name="cardNo"></param>
        /// <param name="flowNo"></param>
        /// <param name="isSendSmsAndWx"></param>
        /// <returns></returns>
        public bool Eshop5UpdateStatus11(string cardNo, string flowNo, bool isSendSmsAndWx)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            SqlParameter[] pars = new SqlParameter[] { NewPara("@card_no", cardNo), NewPara("@flow_no", flowNo) };
            // Closes luggage rows by card_no and flow_no. getCardJcqhSql needs com_flag '0' or
            // missing, so these rows drop out.
            modsql.Add(new SqlTranParm() { strSql = "update t_rm_tend_luggage_info set com_flag = '1' where card_no = @card_no and flow_no=@flow_no", Parm = pars });
            bool err_flag = false;
            err_flag = modsql.SubmitChanges();
            return err_flag;
        }

        /// <summary>
        /// Two-argument overload with the same update as Eshop5UpdateSaveFlow_no: all of the card's
        /// savelist rows on the flow_no.
        /// </summary>
        public bool Eshop5UpdateStatus2(string cardId, string flowNo)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            SqlParameter[] pars = new SqlParameter[] { NewPara("@card_id", cardId), NewPara("@flow_no", flowNo) };
            modsql.Add(new SqlTranParm() { strSql = "update t_rm_vip_savelist set com_flag = '1' where card_id = @card_id and flow_no=@flow_no", Parm = pars });
            bool err_flag = false;
            err_flag = modsql.SubmitChanges();
            return err_flag;
        }


        /// <summary>
        /// eShopFS会员当日消费积分达到多少发通知 更新状态3
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="flowId"></param>
        /// <param name="isSendSmsAndWx">true短信微信都有   false只有微信</param>
        /// <returns></returns>
        public bool Eshop5UpdateStatus3(string cardId, string flowId, bool isSendSmsAndWx)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            SqlParameter[] pars = new SqlParameter[] { NewPara("@card_id", cardId), NewPara("@flow_id", flowId) };
            // Closes one acclist row by card and flow_id. getGiftBrantDataListSQL reads acclist
            // rows only while com_flag is '0'.
            modsql.Add(new SqlTranParm() { strSql = "update t_rm_vip_acclist set com_flag = '1' where card_id = @card_id and flow_id=@flow_id", Parm = pars });
            bool err_flag = false;
            err_flag = modsql.SubmitChanges();
            return err_flag;
        }

        /// <summary>
        /// 插入赠送信息表
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="flowNo"></param>
        /// <returns></returns>
        public bool Eshop5InsertNewGiftGrant(string cardId, string flowNo, string flow_amt)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            SqlParameter[] pars = new SqlParameter[] { NewPara("@card_id", cardId), NewPara("@flow_no", flowNo), NewPara("@flow_amt", flow_amt) };
            // 'G' row like InsertNewGiftGrant, with send_flag_wx '2' added.
            modsql.Add(new SqlTranParm() { strSql = string.Format("Insert into mess_t_vip_message(mess_type,send_flag,oper_date,branch_no,card_id,oper_type,flow_no,flow_amt,send_flag_wx)values" +
                                                        "('{0}','1',GETDATE(),'0000',@card_id,'{0}',@flow_no,@flow_amt,'2')", "G"), Parm = pars });
            bool err_flag = false;

            err_flag = modsql.SubmitChanges();

            return err_flag;
        }
        /// <summary>
        /// 插入几次通知消息
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="flowNo"></param>
        /// <param name="operdate"></param>
        /// <returns></returns>
        public bool Eshop5InsertNewjiciGrant(string cardId, string flowNo, DateTime operdate)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            SqlParameter[] pars = new SqlParameter[] { NewPara("@card_id", cardId), NewPara("@flow_no", flowNo), NewPara("@oper_date", operdate.ToString()) };
            // 'C' row stamped with operdate.ToString(), the text GetjiciGrantFromMess compares,
            // with send_flag '1' and send_flag_wx '2'.
            modsql.Add(new SqlTranParm() { strSql = string.Format("Insert into mess_t_vip_message(mess_type,send_flag,oper_date,branch_no,card_id,oper_type,flow_no,send_flag_wx)values" +
                                                        "('{0}','1',@oper_date,'0000',@card_id,'{0}',@flow_no,'2')", "C"), Parm = pars });
            bool err_flag = false;

            err_flag = modsql.SubmitChanges();

            return err_flag;
        }
        /// <summary>
        /// 计次取货信息提示
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="flowNo"></param>
        /// <param name="operdate"></param>
        /// <param name="branch_no"></param>
        /// <returns></returns>
        public bool Eshop5InsertNewjcqhGrant(string cardId, string flowNo, DateTime operdate, string branch_no, bool jcFlag)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            // mess_type and oper_type are 'H' for jcFlag true and 'Q' otherwise, matching
            // getCardJcqhSql's exclusions and GetjcqhGrantFromMess. operdate must be the luggage
            // row's time for that check to find the row.
            modsql.Add(new SqlTranParm()
            {
                strSql = string.Format("Insert into mess_t_vip_message(mess_type,send_flag,oper_date,branch_no,card_id,oper_type,flow_no,send_flag_wx)" +
                                        "values('{0}','1',@oper_date,@branch_no,@card_id,'{0}',@flow_no,'2')", jcFlag ? "H" : "Q"),
                Parm = new SqlParameter[] { NewPara("@oper_date", operdate.ToString()), NewPara("@branch_no", branch_no), NewPara("@card_id", cardId), NewPara("@flow_no", flowNo) }
            });
            bool err_flag = false;
            err_flag = modsql.SubmitChanges();
            return err_flag;
        }
        /// <summary>
        /// 计次取货信息提示
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="flowNo"></param>
        /// <param name="operdate"></param>
        /// <param name="branch_no"></param>
        /// <returns></returns>
        public bool Eshop5InsertWXNewjcqhGrant(string cardId, string flowNo, DateTime operdate, string branch_no, bool jcFlag, string content)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            // Same 'H' or 'Q' row with send_flag '2', send_flag_wx '0' and the message text.
            modsql.Add(new SqlTranParm()
            {
                strSql = string.Format("Insert into mess_t_vip_message(mess_type,send_flag,oper_date,branch_no,card_id,oper_type,flow_no,send_flag_wx,mess)" +
                                        "values('{0}','2',@oper_date,@branch_no,@card_id,'{0}',@flow_no,'0',@mess)", jcFlag ? "H" : "Q"),
                Parm = new SqlParameter[] { NewPara("@oper_date", operdate.ToString()), NewPara("@branch_no", branch_no), NewPara("@card_id", cardId), NewPara("@flow_no", flowNo), NewPara("@mess", content) }
            });
            bool err_flag = false;
            err_flag = modsql.SubmitChanges();
            return err_flag;
        }

        /// <summary>
        /// 会员升级通知 日期通知
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="branch_no"></param>
        /// <param name="operdate"></param>
        /// <returns></returns>
        public bool InsertNewVipUpgrade(string cardId, string branch_no, DateTime operdate)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            // 'VU'/'V' row with send_flag '1' and send_flag_wx '2'. GetVipUpgradeSql and
            // GetVipUpgradeGrantFromMess count it as handled for the card at that oper_date.
            SqlParameter[] pars = new SqlParameter[] { NewPara("@oper_date", operdate.ToString()), NewPara("@branch_no", branch_no), NewPara("@card_id", cardId) };
            modsql.Add(new SqlTranParm() { strSql = string.Format("Insert into mess_t_vip_message(mess_type,send_flag,oper_date,branch_no,card_id,oper_type,send_flag_wx )" +
                                                        "values('{0}','1',@oper_date,@branch_no,@card_id,'{1}','2')", "VU", "V"), Parm = pars });
            bool err_flag = false;
            err_flag = modsql.SubmitChanges();
            return err_flag;
        }
        /// <summary>
        /// 会员升级通知是否未发送
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="operdate"></param>
        /// <returns></returns>
        public bool GetVipUpgradeGrantFromMess(string cardId, DateTime operdate)
        {
            // True when no handled 'VU' row exists for the card at this second. The style 120 text
            // on the server is matched against yyyy-MM-dd HH:mm:ss built here.
            string sql_comm = string.Format(@"select count(1) from mess_t_vip_message where  card_id=@card_id  and CONVERT(varchar(100), oper_date, 120)=@oper_date  
                                        and  ((send_flag='1'  and send_flag_wx='2' ) or (send_flag='1'  and send_flag_wx='1' )) and  mess_type='{0}'  ", "VU");
            object result = DBHelper.GetScalar(sql_comm.ToString(), new SqlParameter[] { NewPara("@card_id", cardId), NewPara("@oper_date", operdate.ToString("yyyy-MM-dd HH:mm:ss")) });
            if (Convert.ToInt32(result) == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 计次通知微信
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="flowNo"></param>
        /// <param name="operdate"></param>
        /// <returns></returns>
        public bool Eshop5InsertNewjiciGrantWX(string cardId, string flowNo, DateTime operdate, string content)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            SqlParameter[] pars = new SqlParameter[] { NewPara("@oper_date", operdate.ToString()), NewPara("@card_id", cardId), NewPara("@flow_no", flowNo), NewPara("@mess", content) };
            // 'C' row with send_flag '1', send_flag_wx '0' and the message.
            modsql.Add(new SqlTranParm() { strSql = string.Format("Insert into mess_t_vip_message(mess_type,send_flag,oper_date,branch_no,card_id,oper_type,flow_no,send_flag_wx,mess)values" +
                                                        "('{0}','1',@oper_date,'0000',@card_id,'{0}',@flow_no,'0',@mess)", "C"), Parm = pars });
            bool err_flag = false;

            err_flag = modsql.SubmitChanges();

            return err_flag;
        }

        /// <summary>
        /// 插入返利日期
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="flowNo"></param>
        /// <param name="operdate"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public bool Eshop5InsertCZfanliWX(string cardId, string flowNo, DateTime operdate, string content)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            SqlParameter[] pars = new SqlParameter[] { NewPara("@oper_date", operdate.ToString()), NewPara("@card_id", cardId), NewPara("@flow_no", flowNo), NewPara("@mess", content) };
            // 'L' row with the message and send_flag '1'. #fanli_cishu reads mess only from 'L'
            // rows whose send_flag is not '1', so it does not read this row.
            modsql.Add(new SqlTranParm() { strSql = string.Format("Insert into mess_t_vip_message(mess_type,send_flag,oper_date,branch_no,card_id,oper_type,flow_no,send_flag_wx,mess)values" +
                                                        "('{0}','1',@oper_date,'0000',@card_id,'{0}',@flow_no,'0',@mess)", "L"), Parm = pars });
            bool err_flag = false;

            err_flag = modsql.SubmitChanges();

            return err_flag;
        }


        /// <summary>
        /// 插入赠送信息表  微信
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="flowNo"></param>
        /// <returns></returns>
        public bool Eshop5InsertNewGiftGrantWX(string cardId, string flowNo, string flow_amt)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            SqlParameter[] pars = new SqlParameter[] { NewPara("@card_id", cardId), NewPara("@flow_no", flowNo), NewPara("@flow_amt", flow_amt) };
            // 'G' row with send_flag '1' and send_flag_wx '0'.
            modsql.Add(new SqlTranParm() { strSql = string.Format("Insert into mess_t_vip_message(mess_type,send_flag,oper_date,branch_no,card_id,oper_type,flow_no,flow_amt,send_flag_wx)values" +
                                                        "('{0}','1',GETDATE(),'0000',@card_id,'{0}',@flow_no,@flow_amt,'0')", "G"), Parm = pars });
            bool err_flag = false;

            err_flag = modsql.SubmitChanges();

            return err_flag;
        }

        /// <summary>
        /// 插入绑定停用微信信息 微信
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="operType"></param>
        /// <param name="mess"></param>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public bool Eshop5InsertJugleWX(string cardId, string operType, string mess, string branchNo)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            string sql_comm = "";
            // mess_type '2' row with send_flag '1', send_flag_wx '0' and the given branch.
            sql_comm = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag,branch_no ,card_id,mess,send_flag_wx) values('2',@oper_type,'1',@branch_no,@card_id,@mess,'0')";
            SqlParameter[] pars = new SqlParameter[] { NewPara("@oper_type", operType), NewPara("@branch_no", branchNo), NewPara("@card_id", cardId), NewPara("@mess", mess) };
            modsql.Add(new SqlTranParm() { strSql = sql_comm, Parm = pars });
            bool err_flag = false;
            err_flag = modsql.SubmitChanges();

            return err_flag;
        }
        /// <summary>
        /// 插入绑定停用微信信息
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="operType"></param>
        /// <param name="mess"></param>
        /// <param name="branchNo"></param>
        /// <param name="NowTime"></param>
        /// <returns></returns>
        public bool EshopInsertMes_JugleWX(string cardId, string operType, string mess, string branchNo, DateTime NowTime)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            string sql_comm = "";
            // Same as Eshop5InsertJugleWX plus an explicit oper_date, which IsSendWeiXin can match
            // to the second.
            sql_comm = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag,branch_no ,card_id,mess,send_flag_wx,oper_date) values('2',@oper_type,'1',@branch_no,@card_id,@mess,'0',@oper_date)";
            SqlParameter[] pars = new SqlParameter[] { NewPara("@oper_type", operType), NewPara("@branch_no", branchNo), NewPara("@card_id", cardId), NewPara("@mess", mess), NewPara("@oper_date", NowTime.ToString()) };
            modsql.Add(new SqlTranParm() { strSql = sql_comm, Parm = pars });
            bool err_flag = false;
            err_flag = modsql.SubmitChanges();
            return err_flag;
        }

        /// <summary>
        /// 插入短信决策信息
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="operType"></param>
        /// <param name="mess"></param>
        /// <param name="branchNo"></param>
        /// <param name="nowTime"></param>
        /// <returns></returns>
        public bool Eshop5InsertJugleDuanXin(string cardId, string operType, string mess, string branchNo, DateTime nowTime)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            string sql_comm = "";
            // mess_type 'K' row with send_flag '1' and send_flag_wx '2', stamped with
            // nowTime.ToString(); IsSendDuanXinJueCe counts these by card and second.
            sql_comm = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag,branch_no ,card_id,mess,send_flag_wx,oper_date) values('K',@oper_type,'1',@branch_no,@card_id,@mess,'2',@oper_date )";
            SqlParameter[] pars = new SqlParameter[] { NewPara("@oper_type", operType), NewPara("@branch_no", branchNo), NewPara("@card_id", cardId), NewPara("@mess", mess), NewPara("@oper_date", nowTime.ToString()) };
            modsql.Add(new SqlTranParm() { strSql = sql_comm, Parm = pars });
            bool err_flag = false;
            err_flag = modsql.SubmitChanges();

            return err_flag;
        }

        /// <summary>
        /// 修改短信
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="flow_id"></param>
        /// <returns></returns>
        public bool Eshop5UpdateMobilePayMessDuanXin(string cardId, string flow_id)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            string sql_comm = "";
            // Marks one 'P' row as sent, which takes it out of GetMobilePayMessSql.
            sql_comm = @"UPDATE mess_t_vip_message SET send_flag=1
                    WHERE card_id=@card_id AND flow_id=@flow_id AND oper_type='P'";
            SqlParameter[] pars = new SqlParameter[] { NewPara("@card_id", cardId), NewPara("@flow_id", flow_id) };
            modsql.Add(new SqlTranParm() { strSql = sql_comm, Parm = pars });
            bool err_flag = false;
            err_flag = modsql.SubmitChanges();

            return err_flag;
        }

        /// <summary>
        /// 插入绑定停用微信信息 微信
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="operType"></param>
        /// <param name="mess"></param>
        /// <returns></returns>
        public bool Eshop5InsertJugleWX(string cardId, string operType, string mess)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            string sql_comm = "";
            // Overload with branch '0000'; otherwise the same row as the four-argument version.
            sql_comm = @"Insert into mess_t_vip_message(mess_type,oper_type,send_flag,branch_no ,card_id,mess,send_flag_wx) 
                            values('2',@oper_type,'1','0000',@card_id,@mess,'0')";
            SqlParameter[] pars = new SqlParameter[] { NewPara("@oper_type", operType), NewPara("@card_id", cardId), NewPara("@mess", mess) };
            modsql.Add(new SqlTranParm() { strSql = sql_comm, Parm = pars });
            bool err_flag = false;
            err_flag = modsql.SubmitChanges();

            return err_flag;
        }

        /// <summary>
        /// 会员提醒
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="operType"></param>
        /// <param name="mess"></param>
        /// <param name="NowTime"></param>
        /// <returns></returns>
        public bool EshopInsertVip_MessageWX(string cardId, string operType, string mess, DateTime NowTime)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            string sql_comm = "";
            // mess_type '2' row with branch '0000', send_flag '1', send_flag_wx '0' and the
            // caller's oper_date.
            sql_comm = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag,branch_no ,card_id,mess,send_flag_wx,oper_date) " +
                        "values('2',@oper_type,'1','0000'," +
                        "@card_id,@mess,'0',@oper_date)";
            SqlParameter[] pars = new SqlParameter[] { NewPara("@oper_type", operType), NewPara("@card_id", cardId), NewPara("@mess", mess), NewPara("@oper_date", NowTime.ToString()) };
            modsql.Add(new SqlTranParm() { strSql = sql_comm, Parm = pars });
            bool err_flag = false;
            err_flag = modsql.SubmitChanges();
            return err_flag;
        }

        /// <summary>
        /// 关闭待发送的历史数据
        /// </summary>
        public void UpdatePreviouslyMessageToSent()
        {
            // Closes everything older than three months so the pending queries stop returning it.
            // Message rows get send_flag and send_flag_wx '1' and savelist rows com_flag '1'; with
            // ProductInfo.ehopYYT6_DB_Name, plusflow rows get com_flag '1' as well.
            var sqlList = new List<string>();

            sqlList.Add("update mess_t_vip_message  set send_flag='1' where send_flag='0' and oper_date<DateAdd(Month,-3,getdate()) ");
            sqlList.Add("update mess_t_vip_message  set send_flag_wx='1' where send_flag_wx='0' and oper_date<DateAdd(Month,-3,getdate()) ");
            sqlList.Add(" update t_rm_vip_savelist set com_flag = '1'  WHERE  com_flag = '0' and ope_date<DateAdd(Month,-3,getdate()) ");
            if (GlobalVar.AppCode==Model.ProductInfo.ehopYYT6_DB_Name)//如果是YYT6产品的数据库 则更新储值表以外的再充值表的数据
            {
                sqlList.Add(" update t_rm_vip_plusflow set com_flag = '1'  WHERE  com_flag = '0' and oper_date<DateAdd(Month,-3,getdate()) ");
            }

            // The statements run one after another, each in its own ExecuteSql call.
            foreach (var sql in sqlList)
            {
                SqlHelper.ExecuteSql(sql);
            }
        }

        /// <summary>
        /// 会员维护营销执行存储过程
        /// </summary>
        public void ExecVipNormalMarkRun()
        {
            // The procedure runs only when sysobjects lists it with type 'P'. If it is missing the
            // method does nothing and writes no log.
            if (SqlHelper.Exists(@"select 1
					from sysobjects
					where name ='pr_vip_normal_mark_run' and type='P'"))
            {
                try
                {
                    // The call is logged with a millisecond timestamp before it runs.
                    ErrorLog.WriteOtherLog("mark_run", string.Format("已调用会员普通营销业务处理过程...... 时间:{0}" + Environment.NewLine, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                    string strSql = " Exec pr_vip_normal_mark_run ; ";

                    SqlHelper.ExecuteSqlTran(strSql, (SqlParameter[])null);
                }
                catch (Exception ex)
                {
                    // Errors are logged and not rethrown, so the caller carries on.
                    ErrorLog.WriteErrorLog("处理会员普通营销业务报错：" + ex.Message + Environment.NewLine);
                }
            }
        }
        /// <summary>
        /// 获取会员营销信息表内容
        /// </summary>
        /// <returns></returns>
        public DataTable GetMkSendContent()
        {
            DataTable dt = new DataTable();
            // Without the plan_no column no query runs and the empty table is returned.
            if (this.CheckMkExistsColumnOrTable())
            {
                StringBuilder sbSql = new StringBuilder();
                // Pending 'M' messages with send_flag '0'. Rows written by InsertMkSendContentWX
                // carry send_flag '2' and are not returned here.
                var sql_comm = @"select b.flow_id,b.card_id,a.card_no,a.vip_name,a.mobile,b.mess,b.plan_no from mess_t_vip_message b,t_rm_vip_info a 
				where b.card_id=a.card_id and oper_type = 'M' and send_flag='0'  ";

                DataTable getDT = new DataTable();
                ModSqlExecute modsql;
                modsql = new ModSqlExecute();
                modsql.Add(new SqlTranParm() { strSql = sql_comm, Parm = null });
                dt = modsql.SelectData();
            }
            return dt;
        }
        /// <summary>
        /// Queues an 'M' row pending only on send_flag_wx: send_flag '2', send_flag_wx '0', with
        /// the plan number and branch '0000'.
        /// </summary>
        public bool InsertMkSendContentWX(string cardId, string planNo, string mess)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            string sql_comm = "";
            sql_comm = @"Insert into mess_t_vip_message(mess_type,oper_type,send_flag,branch_no ,card_id,mess,plan_no,send_flag_wx) 
			values('2','M','2','0000',@card_id,@mess,@plan_no,'0')";
            SqlParameter[] pars = new SqlParameter[] { NewPara("@card_id", cardId), NewPara("@mess", mess), NewPara("@plan_no", planNo) };
            modsql.Add(new SqlTranParm() { strSql = sql_comm, Parm = pars });
            bool err_flag = false;
            err_flag = modsql.SubmitChanges();

            return err_flag;
        }
        /// <summary>
        /// 检查营销信息字段是否存在
        /// </summary>
        /// <returns></returns>
        public bool CheckMkExistsColumnOrTable()
        {
            var isExist = false;
            // Counts plan_no among the catalog columns of mess_t_vip_message. A null from
            // GetSingle gives false; any count above 0 gives true.
            var checkSql = "SELECT count(1) FROM sys.all_columns WHERE object_id=object_id('mess_t_vip_message') AND (name = 'plan_no') ";
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            modsql.Add(new SqlTranParm() { strSql = checkSql, Parm = null });
            var retVal = modsql.GetSingle();
            isExist = retVal == null ? false : Convert.ToInt32(retVal) > 0;
            return isExist;
        }

        /// <summary>
        /// 券使用营销方案执行存储过程
        /// </summary>
        public void ExecVipLsMarkRun()
        {
            if (SqlHelper.Exists(@"select 1
					from sysobjects
					where name ='pr_vip_ls_plan_mark_run' and type='P'"))
            {
                try
                {
                    ErrorLog.WriteOtherLog("ls_mark_run", string.Format("已调用券使用营销方案业务处理过程...... 时间:{0}" + Environment.NewLine, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                    // The batch declares @message, passes it as the output parameter and then
                    // selects it, so GetScalarTran returns the procedure's message as a single
                    // value.
                    string strSql = " declare @message varchar(2000); Exec pr_vip_ls_plan_mark_run @message = @message out ; select @message as message ";

                    var returnMsg = SqlHelper.GetScalarTran(strSql, null);

                    // Only a non-empty message is written to the log.
                    if (returnMsg != null && !String.IsNullOrEmpty(returnMsg.ToString()))
                    {
                        ErrorLog.WriteOtherLog("ls_mark_run", string.Format(@"存储过程【pr_vip_ls_plan_mark_run】返回信息：{0}" + Environment.NewLine, returnMsg));
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("处理券使用营销方案业务报错：" + ex.Message + Environment.NewLine);
                }
            }
            else
            {
                // Unlike ExecVipNormalMarkRun, a missing procedure is logged here.
                ErrorLog.WriteOtherLog("ls_mark_run", string.Format(@"存储过程【pr_vip_ls_plan_mark_run】不存在" + Environment.NewLine));
            }
        }

        /// <summary>
        /// 商品使用说明
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="operType"></param>
        /// <param name="mess"></param>
        /// <returns></returns>
        public bool Eshop5InsertVipConsumeItemInstructionsWX(string cardId, string operType, string mess)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            string sql_comm = "";
            // Format fills in send_flag '1', branch '0000' and send_flag_wx '0'; mess_type and
            // oper_type both take operType.
            sql_comm = string.Format(@"insert into mess_t_vip_message(mess_type,oper_type,send_flag,branch_no ,card_id,mess,send_flag_wx) values(@oper_type,@oper_type,'{0}','{1}',@card_id,@mess,'{2}')", "1", "0000", "0");
            SqlParameter[] pars = new SqlParameter[] { NewPara("@oper_type", operType), NewPara("@card_id", cardId), NewPara("@mess", mess) };
            modsql.Add(new SqlTranParm() { strSql = sql_comm, Parm = pars });
            bool err_flag = false;
            err_flag = modsql.SubmitChanges();

            return err_flag;
        }

        /// <summary>
        /// 获取消费商品使用说明数据
        /// </summary>
        /// <param name="beginTitem"></param>
        /// <param name="endTitem"></param>
        /// <returns></returns>
        public DataTable GetVipConsumeItemInstructions(string beginTitem, string endTitem)
        {
            StringBuilder sb = new StringBuilder();
            // Lists pending item-instruction messages (mess_type and oper_type 'I', send_flag '0')
            // whose item has non-empty instructions. Rows from
            // Eshop5InsertVipConsumeItemInstructionsWX have send_flag '1' and do not appear. The
            // member columns come from a left join and are NULL when the card is unknown.
            sb.Append(@" select distinct a.flow_id,a.item_no,b.item_name,c.item_instructions,d.card_id,d.vip_name,d.mobile ");
            sb.Append(@" from mess_t_vip_message a                                   ");
            sb.Append(@" left join t_bd_item_info b on a.item_no=b.item_no           ");
            sb.Append(@" left join t_bd_item_instructions c on a.item_no=c.item_no   ");
            sb.Append(@" left join t_rm_vip_info d on a.card_id=d.card_id            ");
            sb.Append(@" where a.mess_type='I' and a.oper_type='I' and a.send_flag='0' and isnull(c.item_instructions,'')<>'' ");
            DataTable dt = new DataTable();
            ModSqlExecute modsql = new ModSqlExecute();
            modsql.Add(new SqlTranParm() { strSql = sb.ToString(), Parm = null });
            dt = modsql.SelectData();
            return dt;
        }

        /// <summary>
        /// 获取手机服务购买数据
        /// </summary>
        /// <param name="beginTitem"></param>
        /// <param name="endTitem"></param>
        /// <returns></returns>
        public DataTable GetPlusVipBuy(string beginTitem, string endTitem)
        {
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            // CalteNoUpdatePlusFlowStatus later sets com_flag '1' on the flow, which takes it out
            // of this result.
            modsql.Add(new SqlTranParm() { strSql = GetPlusVipBuySql(beginTitem, endTitem), Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }
        /// <summary>
        /// 获取手机服务购买数据语句
        /// </summary>
        /// <param name="beginTitem"></param>
        /// <param name="endTitem"></param>
        /// <returns></returns>
        private string GetPlusVipBuySql(string beginTitem, string endTitem)
        {
            StringBuilder sb = new StringBuilder();
            // Unhandled plus flows (com_flag '0') in the window by oper_date, for active members
            // whose plus record is not stopped.
            sb.Append(" SELECT distinct select_flag = '0',a.card_id,a.card_no,vip_name,vip_tel,social_id,mobile,vip_add,live_place,b.flow_id,b.card_id as card_id,b.flow_no  ");
            sb.Append(" FROM t_rm_vip_info AS A ,                                               ");
            sb.Append(" (SELECT flow_id,card_id,oper_date,flow_no FROM t_rm_vip_plusflow WHERE com_flag = '0') AS b WHERE a.card_status = '0' AND (a.card_id = b.card_id ) ");
            sb.Append(" AND a.card_id IN (SELECT card_id FROM t_rm_vip_plusinfo WHERE ISNULL(stop_flag,'0')='0') ");
            sb.Append(" AND b.oper_date >= '" + beginTitem + "' AND b.oper_date <= '" + endTitem + "' ");
            return sb.ToString();
        }
        /// <summary>
        /// 更改状态
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="flowId"></param>
        /// <param name="isSendSmsAndWx"></param>
        /// <returns></returns>
        public bool CalteNoUpdatePlusFlowStatus(string cardId, string flowId, bool isSendSmsAndWx)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            SqlParameter[] pars = new SqlParameter[] { NewPara("@card_id", cardId), NewPara("@flow_id", flowId) };
            // Closes one plus flow by card and flow_id.
            modsql.Add(new SqlTranParm() { strSql = "update t_rm_vip_plusflow set com_flag = '1' where card_id = @card_id and flow_id=@flow_id", Parm = pars });
            bool err_flag = false;
            err_flag = modsql.SubmitChanges();
            return err_flag;
        }
        /// <summary>
        /// 会员手机服务购买成功通知 微信推送
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="sendDate"></param>
        /// <param name="operType"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public bool InsertPlusVipBuyWx(string cardId, string sendDate, string operType, string content)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            // Row with the caller's send_date, send_flag '1', send_flag_wx '0' and the message.
            modsql.Add(new SqlTranParm()
            {
                strSql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag " +
                ",branch_no ,card_id,send_date,send_flag_wx,mess) values('2',@oper_type,'1','0000',@card_id," +
                "@send_date,'0',@mess)",
                Parm = new SqlParameter[] { NewPara("@oper_type", operType), NewPara("@card_id", cardId), NewPara("@send_date", sendDate), NewPara("@mess", content) }
            });
            bool err_flag = false;

            err_flag = modsql.SubmitChanges();

            return err_flag;
        }
        /// <summary>
        /// 获取手机服务即将到期VIP数据
        /// </summary>
        /// <param name="day"></param>
        /// <returns></returns>
        public DataTable GetPlusVipFrontDay(int day)
        {
            DataTable getDT = new DataTable();
            ModSqlExecute modsql;
            modsql = new ModSqlExecute();
            // day is the look-ahead in days for plus records that are about to end.
            modsql.Add(new SqlTranParm() { strSql = GetPlusVipFrontDaySql(day), Parm = null });
            getDT = modsql.SelectData();
            return getDT;
        }
        /// <summary>
        /// 获取手机服务购买数据语句即将到期VIP
        /// </summary>
        /// <param name="day"></param>
        /// <returns></returns>
        private string GetPlusVipFrontDaySql(int day)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" SELECT DISTINCT select_flag = '0',A.card_id,A.card_no,vip_name,vip_tel,social_id,mobile,vip_add,live_place ");
            sb.Append(" FROM t_rm_vip_info AS A , ");
            // A record is due when it is not stopped, has not ended yet and ends by today plus
            // day, comparing dates only. With day 7, a record ending in five days qualifies.
            sb.AppendFormat(" (SELECT card_id FROM t_rm_vip_plusinfo WHERE ISNULL(stop_flag,'0')='0' AND end_date>=GETDATE() AND CONVERT(VARCHAR(10), end_date, 121)<=CONVERT(VARCHAR(10), DATEADD(d, {0}, GETDATE()), 121)) b WHERE  A.card_status = '0' AND (A.card_id = b.card_id ) ", day);
            // A card is skipped when an 'S' message has send_date equal to today's yyyy-mm-dd. The
            // reminder therefore goes out once a day only if InsertPlusVipFront is given that date
            // text and operType 'S'.
            sb.Append(" AND NOT EXISTS(SELECT 1 FROM mess_t_vip_message WHERE send_date=CONVERT(VARCHAR(10),GETDATE(),121) AND oper_type = 'S' AND card_id=A.card_id) ");
            return sb.ToString();
        }
        /// <summary>
        /// 会员手机服务即将到期提醒 短信推送
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="sendDate"></param>
        /// <param name="operType"></param>
        /// <returns></returns>
        public bool InsertPlusVipFront(string cardId, string sendDate, string operType)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            // Row with the caller's send_date, send_flag '1' and send_flag_wx '2'.
            modsql.Add(new SqlTranParm()
            {
                strSql = "INSERT INTO mess_t_vip_message(mess_type,oper_type,send_flag " +
                ",branch_no ,card_id,send_date,send_flag_wx) VALUES ('2',@oper_type,'1','0000',@card_id," +
                "@send_date,'2')",
                Parm = new SqlParameter[] { NewPara("@oper_type", operType), NewPara("@card_id", cardId), NewPara("@send_date", sendDate) }
            });
            bool err_flag = false;
            err_flag = modsql.SubmitChanges();
            return err_flag;
        }
        /// <summary>
        /// 会员手机服务即将到期提醒 微信推送
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="sendDate"></param>
        /// <param name="operType"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public bool InsertPlusVipFrontWx(string cardId, string sendDate, string operType, string content)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            // Row with send_flag '1', send_flag_wx '0' and the message text.
            modsql.Add(new SqlTranParm()
            {
                strSql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag " +
                ",branch_no ,card_id,send_date,send_flag_wx,mess) values('2',@oper_type,'1','0000',@card_id," +
                "@send_date,'0', @mess)",
                Parm = new SqlParameter[] { NewPara("@oper_type", operType), NewPara("@card_id", cardId), NewPara("@send_date", sendDate), NewPara("@mess", content) }
            });
            bool err_flag = false;

            err_flag = modsql.SubmitChanges();

            return err_flag;
        }

        /// <summary>
        /// 根据手机号获取操作员编号
        /// </summary>
        /// <param name="moblie"></param>
        /// <returns></returns>
        public string GetOperatorMobile(string moblie)
        {
            // Returns the first operator with this mobile and a non-empty openid, or an empty
            // string when there is none.
            string strSql = "select oper_id from t_sys_operator where mobile=@mobile and isnull(openid,'')<>'' ";
            DataTable getDT = DBHelper.GetDataSet(strSql.ToString(), new SqlParameter[] { NewPara("@mobile", moblie) });
            if (getDT != null && getDT.Rows.Count > 0)
            {
                return getDT.Rows[0][0].ToString();
            }
            return string.Empty;
        }
        /// <summary>
        /// 获取操作员OPERID
        /// </summary>
        /// <param name="oper_id"></param>
        /// <returns></returns>
        public string GetOperatorOperId(string oper_id)
        {
            // Returns the id only when that operator exists and has an openid; otherwise an empty
            // string.
            string strSql = "select oper_id from t_sys_operator where oper_id=@oper_id and isnull(openid,'')<>'' ";
            DataTable getDT = DBHelper.GetDataSet(strSql.ToString(), new SqlParameter[] { NewPara("@oper_id", oper_id) });
            if (getDT != null && getDT.Rows.Count > 0)
            {
                return getDT.Rows[0][0].ToString();
            }
            return string.Empty;
        }


        /// <summary>
        /// 获取即将使用完的商品相关数据
        /// </summary>
        /// <param name="vipUseDay"></param>
        /// <returns></returns>
        public DataTable GetVipUseDays(int vipUseDay = 0)
        {
            var tb = new DataTable();
            //先判断数据库是否有相关表，无则跳出方法处理
            if (SqlHelper.Exists(@"select 1
					from sysobjects
					where name ='t_vip_item_useday' and type='U'"))
            {
                StringBuilder sb = new StringBuilder();
                // s takes, per card and item with use_day above 0, the latest sale on or after
                // lastsale_date and after the newest 'N' message for that card and item, or after
                // dbo.fn_get_time(getdate(),0) when there is none. s1 adds use_day to that sale
                // and s2 counts the days from now. A purchase with use_day 30 made 25 days ago
                // gives 5 and is listed when vipUseDay is at least 5.
                sb.AppendFormat(@"
						declare @vipUseDay int,@currentDate datetime;
						select @currentDate = dbo.fn_get_time(getdate(),0); --今日 
						select @vipUseDay = {0}; 
						with s as
						(
							--取最后的购买时间 
							select a.card_id, a.item_no, a.use_day, convert(datetime, max(s.oper_date)) as oper_date 
							from t_vip_item_useday as a 
							inner join t_rm_saleflow as s on s.card_id = a.card_id and a.item_no = s.item_no 
							where a.use_day > 0 and s.oper_date >= a.lastsale_date                         
							and s.oper_date > (select isnull(convert(datetime, max(m.oper_date)),@currentDate) as oper_date from mess_t_vip_message as m where m.card_id = a.card_id and m.item_no = a.item_no AND oper_type='N')
							group by a.card_id, a.item_no, a.use_day 
						),
						s1 as 
						(
							--得到要使用完的时间 
							select dateadd(day,s.use_day,s.oper_date) as valid_date, s.card_id,s.item_no from s 
						),
						s2 as 
						(
							--使用完的时间到今日的日期数 
							select DATEDIFF(day, getdate(), s1.valid_date) as use_day, s1.card_id,s1.item_no from s1 
						)
						select a.card_id, a.item_no, s2.use_day, it.item_name, v.mobile, v.vip_name 
						from s as a 
						inner join s2 on s2.card_id = a.card_id and s2.item_no =  a.item_no 
						inner join t_rm_vip_info as v on v.card_id = a.card_id 
						inner join t_bd_item_info as it on it.item_no = a.item_no 
						--比较使用完时间距离今日为0到指定日期数的范围 
						where s2.use_day between 0 and @vipUseDay ;
						", vipUseDay);
                ModSqlExecute modsql = new ModSqlExecute();
                modsql.Add(new SqlTranParm() { strSql = sb.ToString(), Parm = null });
                tb = modsql.SelectData();
            }
            // Without t_vip_item_useday the empty table is returned.
            return tb;
        }


        /// <summary>
        /// 会员商品使用天数通知
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="mess"></param>
        /// <param name="operType"></param>
        /// <param name="item_no"></param>
        /// <returns></returns>
        public bool Eshop5InsertUseDay(string cardId, string mess, string operType, string item_no)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            // mess_type and oper_type take operType, with item_no and send_flag '1', send_flag_wx
            // '2'. With operType 'N', GetVipUseDays takes the row's oper_date as the cut-off, so
            // only later purchases of that item raise a new notice.
            modsql.Add(new SqlTranParm()
            {
                strSql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag " +
                ",branch_no ,card_id,mess,send_flag_wx,flow_amt,item_no) values(@oper_type,@oper_type" +
                ",'1','0000',@card_id,@mess,'2','0',@item_no )",
                Parm = new SqlParameter[] { NewPara("@oper_type", operType), NewPara("@card_id", cardId), NewPara("@mess", mess), NewPara("@item_no", item_no) }
            });
            bool err_flag = false;

            err_flag = modsql.SubmitChanges();

            return err_flag;
        }

        /// <summary>
        /// 会员商品使用天数通知
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="mess"></param>
        /// <param name="operType"></param>
        /// <param name="item_no"></param>
        /// <returns></returns>
        public bool Eshop5InsertUseDayWX(string cardId, string mess, string operType, string item_no)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            // Same row with send_flag '2' and send_flag_wx '0'.
            modsql.Add(new SqlTranParm()
            {
                strSql = "Insert into mess_t_vip_message(mess_type,oper_type,send_flag " +
                ",branch_no ,card_id,mess,send_flag_wx,flow_amt, item_no) values(@oper_type,@oper_type" +
                ",'2','0000',@card_id,@mess,'0','0', @item_no )",
                Parm = new SqlParameter[] { NewPara("@oper_type", operType), NewPara("@card_id", cardId), NewPara("@mess", mess), NewPara("@item_no", item_no) }
            });
            bool err_flag = false;

            err_flag = modsql.SubmitChanges();

            return err_flag;
        }
    }
}
