/*
 * Gives a message-sending service its SQL Server access: it tests connections, counts queued
 * messages, purges old API trace rows, builds usage-statistics and machine-info rows, reads and
 * writes system variables, lists decision-making operators with a mobile number or openid, and
 * totals today's sales. Queries run either through ModSqlExecute, by adding one SqlTranParm and
 * then calling SelectData, or through the static DBHelper methods. Many methods read settings
 * first through GetSystemParameters (table t_sys_parameters) or GetSystemValue (table
 * t_sys_system). Text values that are pasted into SQL literals go through EscapeSqlLiteral first.
 */
using DAL;
using Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;


namespace BLL
{
    public partial class DataOfSqlServer
    {
        /// <summary>
        /// Builds a connection string from the GlobalVar settings with a 5-second connect timeout,
        /// the local host name as workstation ID and a fixed application name. It opens the
        /// connection once to prove it works. The string is built outside the try, so an exception
        /// there (for example a null setting hitting Trim) reaches the caller instead of yielding
        /// false.
        /// </summary>
        public bool TestConnection()
        {
            string connStr = "Data Source=" + GlobalVar.ServerName.Trim() + ";Initial Catalog=" + GlobalVar.DataBase.Trim() + ";User ID=" + GlobalVar.DbLogin.Trim() + ";" + "Password=" + GlobalVar.DbPassword.Trim() + ";Connect Timeout=5;Workstation ID= " + System.Net.Dns.GetHostName().Trim() + ";Application Name=MMSSENDER";
            var SqlConnection = new System.Data.SqlClient.SqlConnection();
            SqlConnection.ConnectionString = connStr;
            try
            {
                SqlConnection.Open();
            }
            catch (Exception ex)
            {
                // On a failed Open the connection is disposed and the exception is written to the
                // error log before false is returned.
                SqlConnection.Dispose();
                ErrorLog.WriteErrorLog("连接数据库错误记录：" + ex);
                return false;
            }
            SqlConnection.Close();
            return true;
        }

        /// <summary>
        /// Runs the same open-and-close check as the parameterless overload, but with the server,
        /// database and credentials passed in instead of GlobalVar. Nothing is stored, so this can
        /// check values before they are saved anywhere.
        /// </summary>
        public bool TestConnection(string ipAddress, string dbName, string Account, string Password)
        {
            string connStr = "Data Source=" + ipAddress.Trim() + ";Initial Catalog=" + dbName.Trim() + ";User ID=" + Account.Trim() + ";" + "Password=" + Password.Trim() + ";Connect Timeout=5;Workstation ID= " + System.Net.Dns.GetHostName().Trim() + ";Application Name=MMSSENDER";
            var SqlConnection = new System.Data.SqlClient.SqlConnection();
            SqlConnection.ConnectionString = connStr;
            try
            {
                SqlConnection.Open();
            }
            catch (Exception ex)
            {
                SqlConnection.Dispose();
                ErrorLog.WriteErrorLog("连接数据库错误记录：" + ex);
                return false;
            }
            SqlConnection.Close();
            return true;
        }

        /// <summary>
        /// 获取待发送消息数量
        /// </summary>
        public long GetMessageCount()
        {
            // Counts rows in t_ms_mess_flow whose region is '1'. The count reaches the caller as a
            // long.
            DataTable dt = new DataTable();
            string sql = "select count(*) from t_ms_mess_flow where region='1' ";
            ModSqlExecute pModSqlExecute = new ModSqlExecute();
            pModSqlExecute.Add(new SqlTranParm()
            {
                strSql = sql,//在这赋值 
                Parm = null
            });
            dt = pModSqlExecute.SelectData();
            long sqlCount = 0;
            if (dt != null)
            {
                if (dt.Rows.Count >= 1)
                {
                    // TryParse leaves sqlCount at 0 when the cell cannot be parsed, so a null
                    // table, an empty table and an unreadable value all give 0.
                    long.TryParse(dt.Rows[0][0].ToString(), out sqlCount);
                }
            }
            return sqlCount;
        }

        /// <summary>
        /// 获取过期数据
        /// </summary>
        /// 
        /// <returns></returns>
        public int GetNumOfTranceLogAsExpire()
        {
            // The cutoff is today minus seven days, cut to its first 10 characters in style 120
            // (yyyy-mm-dd), so it is midnight of that day. Run on day D, only rows created before
            // midnight of D-7 are counted. The condition matches the delete in
            // DelTraceLogAsExpire.
            string strSql = @"select count(*) from t_sys_trace_apilog wtih(NOLOCK) 
where create_date<convert(VARCHAR(10),dateadd(day,-7,getdate()),120)";
            // A null scalar gives 0; otherwise the value is converted to int.
            object obj = DBHelper.GetScalar(strSql);
            if (obj != null)
                return Convert.ToInt32(obj);
            else
                return 0;
        }

        /// <summary>
        /// 删除过期数据
        /// </summary>
        public void DelTraceLogAsExpire()
        {
            try
            {
                int size = 0;
                // One pass is added to the quotient to cover the remainder. Example: 12000 expired
                // rows gives 12000/5000+1 = 3 passes, which can delete up to 15000 rows. With 0
                // rows it still runs one pass, and that pass deletes nothing.
                size = GetNumOfTranceLogAsExpire() / 5000 + 1;
                // All passes run inside one transaction. TOP (5000) caps each delete, and every
                // pass uses the same seven-day cutoff as GetNumOfTranceLogAsExpire.
                string strSql = string.Format(@"begin transaction
declare @i int   
set @i=0
while @i<{0}
begin
    delete TOP (5000) from t_sys_trace_apilog where  create_date<convert(VARCHAR(10),dateadd(day,-7,getdate()),120)
    set @i=@i +1 
end
 if @@error <> 0
begin
          rollback transaction
end
else
begin
         commit transaction 
end", size);
                // Any exception from the count or the delete is caught and dropped, so the method
                // returns normally either way.
                DBHelper.ExecuteCommand(strSql);
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// 获取POS_API统计日志
        /// </summary>
        /// 
        /// <returns></returns>
        public DataTable GetUpLoadInfo()
        {
            // GetSqlAsUpLoad returns an empty string when building the query fails. In that case,
            // and when the query throws, this method returns null rather than an empty table, so
            // callers must check for null.
            string strSql = GetSqlAsUpLoad();
            DataTable dt = new DataTable();
            try
            {
                if (!string.IsNullOrEmpty(strSql))
                {
                    dt = DBHelper.GetDataSet(strSql);
                }
                else
                {
                    dt = null;
                }
            }
            catch
            {
                dt = null;
            }
            return dt;
        }

        /// <summary>
        /// 获取加密机信息
        /// </summary>
        /// 
        /// <param name="product">WxMessageSend</param>
        /// <returns></returns>
        public DataTable GetParamMeterDT(string product)
        {
            // Every setting is read before the checks below run, so these lookups happen even when
            // the method returns early.
            string softNo = GetSystemParameters("soft_no");//doglabel
            DataTable dt = new DataTable();
            string url = GetSystemParameters("wsapi_access_url");
            string macName = GetSystemParameters("wsapi_machine_name");//机器名字
            string dbVersion = this.GetSystemValue("DataBase_Version", "");//数据库版本
            // A missing soft_no, the value "00000000" or a missing URL returns the empty, non-null
            // table made above.
            if (string.IsNullOrEmpty(softNo) || softNo.Equals("00000000") || string.IsNullOrEmpty(url))
            {
                {
                    return dt;
                }
            }
            else if (WxMessageSend.Comm.SmartHttp.CheckUrlVisit(url + "login.aspx") == false)
            {
                return dt;
            }
            else
            {
                // A SELECT with no FROM returns exactly one row of six constant columns. The
                // customer value is read here by another GetSystemParameters call.
                string strSql = string.Format(@"select '{0}' as dog_no,'{1}' as customer,'{2}' as url,'{3}' as db_v,'{4}' as product,'{5}' as machine", EscapeSqlLiteral(softNo), EscapeSqlLiteral(GetSystemParameters("customer")), EscapeSqlLiteral(url), EscapeSqlLiteral(dbVersion), EscapeSqlLiteral(product)
, EscapeSqlLiteral(macName));
                try
                {
                    if (!string.IsNullOrEmpty(strSql))
                    {
                        dt = DBHelper.GetDataSet(strSql);
                    }
                    else
                    {
                        dt = null;
                    }
                }
                catch
                {
                    // A failing query yields null here, unlike the early exits above, which yield
                    // an empty table.
                    dt = null;
                }
                return dt;
            }


        }

        /// <summary>
        /// Looks up one value from t_sys_parameters with a bound parameter. A null or empty id, or
        /// no matching row, returns an empty string rather than null.
        /// </summary>
        public string GetSystemParameters(string systemId)
        {
            if (!string.IsNullOrEmpty(systemId))
            {
                string strSql = @"select Sys_var_value from t_sys_parameters where Sys_var_id=@systemId";
                object obj = DBHelper.GetScalar(strSql, new SqlParameter[] { new SqlParameter("@systemId", systemId) });
                if (obj != null)
                    return obj.ToString();
                else
                    return "";
            }
            else
            {
                return "";
            }
            }

        /// <summary>
        /// 获取UPLOAD待上传的sql
        /// </summary>
        /// <pid>POS_API</pid>
        public string GetSqlAsUpLoad()
        {
            string strSql = "";
            try
            {
                // An empty soft_no is sent as "99999999", so each uploaded row always carries a
                // non-empty dog_no.
                string dogNo = GetSystemParameters("soft_no");
                dogNo = dogNo == "" ? "99999999" : dogNo;
                string customer = GetSystemParameters("customer");
                string dbVersion = this.GetSystemValue("DataBase_Version", "");//数据库版本
                string posapiurl = GetSystemParameters("wsapi_access_url");
                // Aggregates yesterday's trace rows (create_date equal to yesterday in yyyy-mm-dd
                // form) per pos_flag, method_name and date. For each group it gives the total and
                // largest invoke_spend and the number of calls, and the same constant columns
                // repeat on every row.
                strSql = string.Format(@"select '{0}' as dog_no,'{1}' as customer,'{2}' as db_name,'{3}' as db_v, pos_flag,method_name,create_date,sum(invoke_spend) as sum_spend,max(invoke_spend) as max_spend,count(0) as invoke_num ,'{4}' as url 
from t_sys_trace_apilog wtih(NOLOCK) where create_date=convert(VARCHAR(10),dateadd(day,-1,getdate()),120)
 GROUP by pos_flag,method_name,create_date", EscapeSqlLiteral(dogNo), EscapeSqlLiteral(customer), EscapeSqlLiteral(Model.GlobalVar.DataBase), EscapeSqlLiteral(dbVersion), EscapeSqlLiteral(posapiurl));
            }
            catch (Exception ex)
            {
                // Any failure while reading settings or formatting leaves the empty string, which
                // GetUpLoadInfo treats as "no query".
                strSql = "";
            }
            return strSql;
        }

        /// <summary>
        /// 查询分公司负责人手机号码列表DT
        /// </summary>
        /// 

        /// <returns></returns>
        public DataTable GetNoteRmp()
        {
            // Returns operators with decision_flag '1' and a non-empty mobile. Role branch 1 and 2
            // get their own authority labels and every other value gets a third. Because of the
            // inner joins through roles, an operator with several roles appears once per role.
            string sql = @"select case r.branch when 1 Then '总部' when 2 Then '区域' ELSE '自营店' END AS authority ,p.mobile,p.area_no,p.branch_no,p.oper_id
                            from t_sys_operator p
                            inner join t_sys_oper_roles pr on pr.oper_id=p.oper_id 
                            inner join t_sys_role r on r.role_id=pr.role_id 
                            where decision_flag='1' and ISNULL(mobile,'')<>''";
            DataTable dt = new DataTable();
            ModSqlExecute pModSqlExecute = new ModSqlExecute();
            pModSqlExecute.Add(new SqlTranParm()
            {
                strSql = sql,
                Parm = null
            });
            dt = pModSqlExecute.SelectData();
            return dt;
        }

        public DataTable GetWxrmp()
        {
            // Same join and labels as GetNoteRmp, but it filters on a non-empty openid and returns
            // that column instead of mobile.
            string sql = @"select case r.branch when 1 Then '总部' when 2 Then '区域' ELSE '自营店' END AS authority ,p.openid,p.area_no,p.branch_no,p.oper_id
                            from t_sys_operator p
                            inner join t_sys_oper_roles pr on pr.oper_id=p.oper_id 
                            inner join t_sys_role r on r.role_id=pr.role_id 
                            where decision_flag='1' and ISNULL(openid,'')<>''";
            DataTable dt = new DataTable();
            ModSqlExecute pModSqlExecute = new ModSqlExecute();
            pModSqlExecute.Add(new SqlTranParm()
            {
                strSql = sql,
                Parm = null
            });
            dt = pModSqlExecute.SelectData();
            return dt;
        }


        public DataTable GetWxAndSmsrmp()
        {
            // Keeps operators that have either an openid or a mobile and returns both columns, so
            // callers must check which one is filled on each row.
            string sql = @"select case r.branch when 1 Then '总部' when 2 Then '区域' ELSE '自营店' END AS authority ,p.openid,p.area_no,p.branch_no,p.oper_id,p.mobile
                            from t_sys_operator p
                            inner join t_sys_oper_roles pr on pr.oper_id=p.oper_id 
                            inner join t_sys_role r on r.role_id=pr.role_id 
                            where decision_flag='1' and (ISNULL(openid,'')<>''  or ISNULL(mobile,'')<>'')";
            DataTable dt = new DataTable();
            ModSqlExecute pModSqlExecute = new ModSqlExecute();
            pModSqlExecute.Add(new SqlTranParm()
            {
                strSql = sql,
                Parm = null
            });
            dt = pModSqlExecute.SelectData();
            return dt;
        }

        /// <summary>
        /// 销售数据
        /// </summary>
        /// <pid>销售看板数据统计</pid>
        public DataTable GetSaleData(List<string> branchlst)
        {
            // The SQL text comes from GetSaleDateSql, and the rows returned are whatever that text
            // selects.
            DataTable dt = new DataTable();
            ModSqlExecute pModSqlExecute = new ModSqlExecute();
            pModSqlExecute.Add(new SqlTranParm()
            {
                strSql = GetSaleDateSql(branchlst),
                Parm = null
            });
            dt = pModSqlExecute.SelectData();
            return dt;
        }

        /// <summary>
        /// Builds a quoted IN list from the branch numbers. Example: ["0101","0202"] becomes
        /// ('0101','0202'). A null list throws on Count. An empty list without "ALL" leaves the SQL
        /// empty.
        /// </summary>
        private string GetSaleDateSql(List<string> branchlst)
        {
            string strSql = "";
            string bracnchs = "";
            if (branchlst.Count > 0)
            {
                bracnchs = "(";
                foreach (string branchno in branchlst)
                {
                    bracnchs = bracnchs + "'" + EscapeSqlLiteral(branchno) + "',";
                }
                bracnchs = bracnchs.TrimEnd(',');
                bracnchs += ")";
            }
            // "ALL" anywhere in the list drops the branch filter, even when other branch numbers
            // are listed beside it.
            if (branchlst.Contains("ALL"))
            {
                // Returns one row of today's totals: net sales (pos_amt minus pos_ret_amt, nulls
                // as 0), cost and profit, each rounded to decimal(16,2). Today is matched by
                // converting oper_date and getdate() to yyyy-mm-dd in style 121.
                strSql = @"SELECT convert(decimal(16,2),sum(isnull(pos_amt,0)-ISNULL(pos_ret_amt,0))) as so_amt,
                      convert(decimal(16,2),sum(avg_cost_amt)) as avg_cost_amt,
                       convert(decimal(16,2),sum(avg_profit_amt)) avg_profit_amt  ---毛利 
                            from t_da_jxc_daysum 
                            left outer join t_bd_item_info on t_da_jxc_daysum.item_no = t_bd_item_info.item_no
                            WHERE CONVERT(varchar(10),t_da_jxc_daysum.oper_date,121) = CONVERT(varchar(10),getdate(),121)";
            }
            else if (!string.IsNullOrEmpty(bracnchs))
            {
                // Here the filter compares the first four characters of branch_no with the list.
                // This fits the four-character prefixes returned by GetBranchByAreaBranchNo and
                // GetEffectiveBranchNos.
                strSql = @"SELECT convert(decimal(16,2),sum(isnull(pos_amt,0)-ISNULL(pos_ret_amt,0))) as so_amt,
                      convert(decimal(16,2),sum(avg_cost_amt)) as avg_cost_amt,
                       convert(decimal(16,2),sum(avg_profit_amt)) avg_profit_amt  ---毛利 
                            from t_da_jxc_daysum 
                            left outer join t_bd_item_info on t_da_jxc_daysum.item_no = t_bd_item_info.item_no
                            WHERE CONVERT(varchar(10),t_da_jxc_daysum.oper_date,121) = CONVERT(varchar(10),getdate(),121) AND LEFT(t_da_jxc_daysum.branch_no,4) in " + bracnchs;
            }
            return strSql;
        }

        /// <summary>
        /// 通过片区获取门店
        /// </summary>
        public DataTable GetBranchByArea(string area)
        {
            // Returns the full branch numbers whose branch_clsno equals the given area, with
            // quotes in the area doubled.
            string strSql = string.Format(@"select branch_no from t_bd_branch_info where branch_clsno='{0}'", EscapeSqlLiteral(area));
            DataTable dt = new DataTable();
            ModSqlExecute pModSqlExecute = new ModSqlExecute();
            pModSqlExecute.Add(new SqlTranParm()
            {
                strSql = strSql,
                Parm = null
            });
            dt = pModSqlExecute.SelectData();
            return dt;
        }

        public DataTable GetBranchByAreaBranchNo(string area)
        {
            // Groups on the first four characters, so branches 010101 and 010102 collapse into a
            // single 0101 row.
            string strSql = string.Format(@"select left(branch_no,4) as branch_no  from t_bd_branch_info where branch_clsno='{0}' group by left(branch_no,4) ", EscapeSqlLiteral(area));
            DataTable dt = new DataTable();
            ModSqlExecute pModSqlExecute = new ModSqlExecute();
            pModSqlExecute.Add(new SqlTranParm()
            {
                strSql = strSql,
                Parm = null
            });
            dt = pModSqlExecute.SelectData();
            return dt;
        }

        public DataTable GetEffectiveBranchNos()
        {
            // Returns the four-character prefixes of branches that have IsClose other than '1' and
            // trade_type '5'.
            string strSql = " select left(branch_no,4) as branch_no from t_bd_branch_info where  IsClose<>'1' and trade_type='5' group by left(branch_no,4)  ";
            DataTable dt = new DataTable();
            ModSqlExecute pModSqlExecute = new ModSqlExecute();
            pModSqlExecute.Add(new SqlTranParm()
            {
                strSql = strSql,
                Parm = null
            });
            dt = pModSqlExecute.SelectData();
            return dt;
        }

        /// <summary>
        /// 取得门店销售数据
        /// </summary>
        /// <pid>销售看板数据统计</pid>
        public DataTable GetBranchSaleData(List<string> branchlist)
        {
            // Returns today's sales per branch. Unlike GetSaleDateSql, the list is matched against
            // the full branch_no, not a four-character prefix, and oper_date is compared directly
            // to the yyyy-mm-dd string without converting it.
            DataTable dt = new DataTable();
            ModSqlExecute pModSqlExecute = new ModSqlExecute();
            string strSql = "";
            string bracnchs = "";
            if (branchlist.Count > 0)
            {
                bracnchs = "(";
                foreach (string branchno in branchlist)
                {
                    bracnchs = bracnchs + "'" + EscapeSqlLiteral(branchno) + "',";
                }
                bracnchs = bracnchs.TrimEnd(',');
                bracnchs += ")";
            }
            if (branchlist.Contains("ALL"))
            {
                // A null item_sup_flag counts as 'A'. For 'A' items, cost is (pos_qty +
                // pos_send_qty - pos_ret_qty) * cost_price and profit is avg_profit_amt. For other
                // items, net sales are split by sup_rate: net 100 with sup_rate 0.2 gives cost 80
                // and profit 20.
                strSql = @"SELECT t_da_jxc_daysum.branch_no  AS branch_no,
                            dbo.fn_get_branch_name(t_da_jxc_daysum.branch_no) AS branch_name,
                            convert(decimal(16,2),sum(isnull(pos_amt,0)-ISNULL(pos_ret_amt,0))) as so_amt,
                            avg_cost_amt = convert(decimal(16,2),sum((case isnull(t_bd_item_info.item_sup_flag,'A') 
	                             when 'A' then ((pos_qty + pos_send_qty - pos_ret_qty)* cost_price)
	                             else (isnull(pos_amt,0)-ISNULL(pos_ret_amt,0))*(1-isnull(t_bd_item_info.sup_rate,0)) end ))),---销售成本  
                            avg_profit_amt=convert(decimal(16,2),sum((case isnull(t_bd_item_info.item_sup_flag,'A') when 'A' then avg_profit_amt  else (isnull(pos_amt,0)-ISNULL(pos_ret_amt,0))*isnull(t_bd_item_info.sup_rate,0)  end )))  ---毛利 
                            from t_da_jxc_daysum 
                            left outer join t_bd_item_info on t_da_jxc_daysum.item_no = t_bd_item_info.item_no
                            WHERE t_da_jxc_daysum.oper_date = CONVERT(varchar(10),getdate(),121)
                             GROUP BY t_da_jxc_daysum.branch_no ";
            }
            else if (!string.IsNullOrEmpty(bracnchs))
            {
                // Same columns and formulas as the "ALL" branch, limited to the quoted IN list and
                // still grouped per branch.
                strSql = @"SELECT t_da_jxc_daysum.branch_no  AS branch_no,
                            dbo.fn_get_branch_name(t_da_jxc_daysum.branch_no) AS branch_name,
                            convert(decimal(16,2),sum(isnull(pos_amt,0)-ISNULL(pos_ret_amt,0))) as so_amt,
                            avg_cost_amt = convert(decimal(16,2),sum((case isnull(t_bd_item_info.item_sup_flag,'A') 
	                             when 'A' then ((pos_qty + pos_send_qty - pos_ret_qty)* cost_price)
	                             else (isnull(pos_amt,0)-ISNULL(pos_ret_amt,0))*(1-isnull(t_bd_item_info.sup_rate,0)) end ))),---销售成本  
                            avg_profit_amt=convert(decimal(16,2),sum((case isnull(t_bd_item_info.item_sup_flag,'A') when 'A' then avg_profit_amt  else (isnull(pos_amt,0)-ISNULL(pos_ret_amt,0))*isnull(t_bd_item_info.sup_rate,0)  end )))  ---毛利 
                            from t_da_jxc_daysum 
                            left outer join t_bd_item_info on t_da_jxc_daysum.item_no = t_bd_item_info.item_no
                            WHERE t_da_jxc_daysum.oper_date = CONVERT(varchar(10),getdate(),121)
								AND t_da_jxc_daysum.branch_no in " + bracnchs + " GROUP BY t_da_jxc_daysum.branch_no ";
            }

            pModSqlExecute.Add(new SqlTranParm()
            {
                strSql = strSql,
                Parm = null
            });
            dt = pModSqlExecute.SelectData();
            return dt;
        }

        /// <summary>
        /// 获取系统变量值
        /// </summary>
        /// <pid>BSC_SYS_VAR_BDEF</pid>
        /// <returns></returns>
        public string GetSystemValue(string systemId, string strSystemValue)
        {
            // Reads from t_sys_system, not t_sys_parameters as GetSystemParameters does, and
            // returns the supplied default when no row comes back. An empty id skips the query. A
            // null id passes the != "" test and is sent as an empty string by the ?? below.
            System.Text.StringBuilder str = new System.Text.StringBuilder();

            if (systemId != "")
            {
                str.Append(" SELECT sys_var_value ");
                str.Append(" FROM t_sys_system    ");
                str.Append(" WHERE sys_var_id =@systemId ");
                object obj = DBHelper.GetScalar(str.ToString(), new SqlParameter[] { new SqlParameter("@systemId", systemId ?? "") });
                if (obj != null)
                    strSystemValue = obj.ToString();
            }
            return strSystemValue;
        }

        /// <summary>
        /// 保存系统变量值
        /// </summary>
        /// <pid>BSC_SYS_VAR_BDEF</pid>
        /// <returns></returns>
        public bool SetSystemValue(string systemId, string varValue)
        {
            // Works as an upsert: it counts rows for the id, inserts one with an empty
            // sys_var_name when there are none, and otherwise updates the value. The check and the
            // write are separate DBHelper calls.
            try
            {
                string strSql = null;
                object obj = null;
                strSql = "SELECT count(1) FROM t_sys_system WHERE sys_var_id ='" + EscapeSqlLiteral(systemId) + "'";
                obj = DBHelper.GetScalar(strSql.ToString());
                // Convert.ToInt16 turns a null scalar into 0, so a null result also leads to the
                // insert.
                if (Convert.ToInt16(obj) == 0)
                {
                    strSql = "Insert into t_sys_system" +
                    " (sys_var_id, sys_var_value" + ",sys_var_name)" +
                    " values ('" + EscapeSqlLiteral(systemId) + "', '" + EscapeSqlLiteral(varValue) + "'" + ",'')";
                }
                else
                {
                    strSql = "Update t_sys_system set sys_var_value = '" + EscapeSqlLiteral(varValue)
                        + "' WHERE sys_var_id ='" + EscapeSqlLiteral(systemId) + "'";
                }
                DBHelper.UpdateData(strSql);
            }
            catch (Exception e)
            {
                // Exceptions are rethrown to the caller, so true is returned only when the write
                // did not throw.
                throw e;
            }
            return true;
        }

        /// <summary>
        /// 获取公司名称
        /// </summary>
        /// <pid>BSC_SYS_VAR_BDEF</pid>
        /// <returns></returns>
        public string GetCustomName()
        {
            // Takes the first name from t_sys_customer. No ORDER BY is given, so which row comes
            // back when there are several is left to the server. No row gives an empty string.
            System.Text.StringBuilder str = new System.Text.StringBuilder();
            string customeName = "";

            str.Append(" SELECT top 1 name ");
            str.Append(" FROM t_sys_customer    ");

            object obj = DBHelper.GetScalar(str.ToString());
            if (obj != null)
                customeName = obj.ToString();

            return customeName;
        }

        /// <summary>
        /// 获取消息主表信息
        /// </summary>
        /// <pid>获取消息主表信息</pid>
        /// <returns></returns>
        public DataTable GetMessageInfoAuto()
        {
            // Runs the query text from getObjpoDataListSql on the default connection and returns
            // its rows.
            DataTable dt = new DataTable();
            ModSqlExecute pModSqlExecute = new ModSqlExecute();
            pModSqlExecute.Add(new SqlTranParm()
            {
                strSql = getObjpoDataListSql(),
                Parm = null
            });
            dt = pModSqlExecute.SelectData();
            return dt;
        }

        /// <summary>
        /// 获取版本
        /// </summary>
        /// <pid>获取版本</pid>
        /// <returns></returns>
        public DataTable GetWxtVersion()
        {
            // Returns a table holding at most one row, with a single WxtVersion column.
            DataTable dt = new DataTable();
            ModSqlExecute pModSqlExecute = new ModSqlExecute();
            pModSqlExecute.Add(new SqlTranParm()
            {
                strSql = getobjwxtVersionsql(),
                Parm = null
            });
            dt = pModSqlExecute.SelectData();
            return dt;
        }



        /// <summary>
        /// 获取版本依据server得管理表
        /// </summary>
        /// <pid>获取版本</pid>
        /// <returns></returns>
        public string getobjwxtVersionsql()
        {
            // Reads the same row that GetSystemValue("WxtVersion", "") would read, but returns it
            // as SQL text for ModSqlExecute instead of a value.
            string sql = "SELECT top 1 sys_var_value as WxtVersion  FROM t_sys_system where sys_var_id='WxtVersion'";
            return sql;
        }

        /// <summary>
        /// 获取消息主表信息
        /// </summary>
        /// <pid>获取消息主表信息</pid>
        /// <returns></returns>
        public DataTable GetMessageInfoAuto(string ServerName, string DataBase, string DbLogin, string DbPassword)
        {
            // Runs the same query as the parameterless overload, but SelectData opens the
            // connection with the given server, database and credentials.
            DataTable dt = new DataTable();
            ModSqlExecute pModSqlExecute = new ModSqlExecute();
            pModSqlExecute.Add(new SqlTranParm()
            {
                strSql = getObjpoDataListSql(),
                Parm = null
            });
            dt = pModSqlExecute.SelectData(ServerName, DataBase, DbLogin, DbPassword);
            return dt;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a '...' literal. Example: O'Neil
        /// becomes O''Neil, which SQL Server reads back as O'Neil. Null is returned as null, and
        /// string.Format and concatenation then insert it as empty text.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
