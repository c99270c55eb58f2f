/*
 * Authenticates an operator against t_sys_operator and, on success, fills the shared static
 * AppInfo with the operator's identity, price grant, a seven-character menu grant string and the
 * auto-print setting. Login reads AppInfo.ProductType, so that must be set before the call. It
 * writes AppInfo only after the user, password and status checks all pass. GetSysValue is the
 * lookup into t_sys_system that Login uses for auto_print. GetBranchSel lists the branches in an
 * operator's area.
 */
using System;
using System.Collections.Generic;
using iShopFSMini.Infrastructure;
using System.Data.SqlClient;
using System.Data;

namespace iShopFSMini.Main.BLL
{
    public class LoginBll
    {
        /// <summary>
        /// 登陆验证同时设置产品权限
        /// </summary>
        /// <param name="user"></param>
        /// <param name="pwd"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public int Login(string user, string pwd, ref string errMsg)
        {
            // On failure Login returns 0 and sets errMsg: the operator is missing, the password
            // does not match, or the status is 停用. On success errMsg stays empty, and it returns 2
            // if any of the operator's roles has branch = '2', otherwise 1.
            errMsg = string.Empty;
            string operPwd = "";
            string operName = "";
            string operStatus = "";
            string branchNo = "";
            string operArea = "";
            string operId = string.Empty;
            String Price_grant = string.Empty;

            string strSql = "select oper_id,oper_name,oper_pw,oper_status,area_no,branch_no,price_grant from t_sys_operator where oper_id = @oper_id ";
            using (SqlDataReader sr = DbHelper.Instance.GetReader(strSql, new SqlParameter("@oper_id", user)))
            {
                // Only the first matching row is read; if none matches, operId stays empty and the
                // not-found check below rejects the login.
                if (sr.Read())
                {
                    operId = sr["oper_id"].ToString();
                    operName = sr["oper_name"].ToString().Trim();
                    operPwd = sr["oper_pw"].ToString().Trim();
                    operStatus = sr["oper_status"].ToString().Trim();
                    operArea = sr["area_no"].ToString().Trim();
                    branchNo = sr["branch_no"].ToString().Trim();
                    Price_grant = sr["price_grant"].ToString().Trim();
                }

                sr.Close();
            }

            // The system-wide price_data_grant setting overrides the operator's own price_grant:
            // any value other than "1" replaces it with "111111".
            string sql1 = "SELECT sys_var_value FROM dbo.t_sys_system WHERE sys_var_id='price_data_grant' ";
            string system_grant = Convert.ToString(DbHelper.Instance.GetSingle(sql1));
            if (system_grant != "1")
            {
                Price_grant = "111111";
            }

            if (string.IsNullOrEmpty(operId))
            {
                errMsg = "用户不存在！";
                return 0;
            }

            // The stored password is trimmed and then compared ordinally, case-sensitively, with
            // the encrypted form of the entered one, so stored values must come from the same
            // Gfunc.Encrypt.
            if (!operPwd.Equals(Gfunc.Encrypt(pwd)))
            {
                errMsg = "密码错误！";
                return 0;
            }

            if (operStatus.Trim().Equals("停用"))
            {
                errMsg = "用户已停用！";
                return 0;
            }

            //保存用户基本信息
            AppInfo.OperId = operId;
            AppInfo.BranchNo = branchNo;
            AppInfo.OperName = operName;
            AppInfo.OperArea = operArea;
            AppInfo.Price_grant = Price_grant;
            // Each of the seven slots starts as '0' and becomes '1' when some role grants the
            // matching menu; slot i belongs to menu number 10(i+1), e.g. K103 or L103 sets slot 2.
            char[] gr = new char[] { '0', '0', '0', '0', '0', '0', '0' };
            //判断产品类型
            if (AppInfo.ProductType == 3 || AppInfo.ProductType == 4
                || AppInfo.ProductType == 5
                || AppInfo.ProductType == 6
                || AppInfo.ProductType == 7
                || AppInfo.ProductType == 8)
            {
                strSql = @"SELECT menu_id,grant0 FROM t_sys_role_grant 
                    where role_id in (select role_id from t_sys_oper_roles where oper_id = @oper_id)
                            and menu_id in ('L101','L102','L103','L104','L105','L106','L107')";
            }
            else
            {
                strSql = @"SELECT menu_id,grant0 FROM t_sys_role_grant 
                    where role_id in (select role_id from t_sys_oper_roles where oper_id = @oper_id)
                            and menu_id in ('K101','K102','K103','K104','K105','K106','K107')";
            }

            using (SqlDataReader sr = DbHelper.Instance.GetReader(strSql, new SqlParameter("@oper_id", user)))
            {
                string strId = string.Empty;
                // An operator with several roles can get the same menu more than once; a '1' is
                // never reset by a later row whose grant0 is not "1", so grants add up across
                // roles. For example, rows K101=1, K103=1, K103=0 give "1010000".
                while (sr.Read())
                {
                    strId = sr["menu_id"].ToString().Trim();
                    if (sr["grant0"].ToString().Trim().Equals("1"))
                    {
                        if (AppInfo.ProductType == 3 || AppInfo.ProductType == 4
                            || AppInfo.ProductType == 5
                            || AppInfo.ProductType == 6
                            || AppInfo.ProductType == 7
                            || AppInfo.ProductType == 8)
                        {
                            switch (strId)
                            {
                                case "L101":
                                    gr[0] = '1'; break;
                                case "L102":
                                    gr[1] = '1'; break;
                                case "L103":
                                    gr[2] = '1'; break;
                                case "L104":
                                    gr[3] = '1'; break;
                                case "L105":
                                    gr[4] = '1'; break;
                                case "L106":
                                    gr[5] = '1'; break;
                                case "L107":
                                    gr[6] = '1'; break;
                            }
                        }
                        else
                        {
                            switch (strId)
                            {
                                case "K101":
                                    gr[0] = '1'; break;
                                case "K102":
                                    gr[1] = '1'; break;
                                case "K103":
                                    gr[2] = '1'; break;
                                case "K104":
                                    gr[3] = '1'; break;
                                case "K105":
                                    gr[4] = '1'; break;
                                case "K106":
                                    gr[5] = '1'; break;
                                case "K107":
                                    gr[6] = '1'; break;
                            }
                        }
                    }
                }

                sr.Close();
            }

            //权限字符串
            AppInfo.GrantStr = new string(gr);
            // Operator id 1001 gets all seven flags whatever its role rows say.
            if (user.Equals("1001"))
            {
                AppInfo.GrantStr = "1111111";
            }
            //是否自动打印
            AppInfo.AutoPrint = GetSysValue("auto_print") == "1";

            bool operBOSS = false;

            //判断操作员是否可以返回选择门店界面
            strSql = @"select count(branch) from t_sys_role 
                    where   role_id in (select role_id from t_sys_oper_roles where oper_id = @oper_id)
                            and t_sys_role.branch = '2'";
            using (SqlDataReader sr = DbHelper.Instance.GetReader(strSql, new SqlParameter("@oper_id", user)))
            {
                while (sr.Read())
                {
                    // The count query yields one row, so operBOSS is true when at least one of the
                    // operator's roles has branch = '2'.
                    operBOSS = !sr[0].ToString().Trim().Equals("0");
                }
                sr.Close();
            }
            if (operBOSS)
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// 获得营业部
        /// </summary>
        /// <returns></returns>
        public DataTable GetBranchSel(string operId)
        {
            // Returns branch_no and branch_name for each branch whose branch_clsno equals the
            // operator's area_no; an unknown operator id makes the subquery yield no value, so the
            // table comes back empty.
            string strSql = "select branch_no,branch_name from t_bd_branch_info ";
            strSql += "where branch_clsno = (select area_no from t_sys_operator where oper_id = @oper_id) ";
            return DbHelper.Instance.GetData(strSql, new SqlParameter("@oper_id", operId));
        }

        public string GetSysValue(string sys_var_id)
        {
            // Returns the setting's value as text, or an empty string when GetSingle returns null,
            // so callers compare against "1" instead of testing for null.
            string strSql = "select sys_var_value from t_sys_system where sys_var_id =@sys_var_id";
            List<SqlParameter> sqlps = new List<SqlParameter>();
            sqlps.Add(new SqlParameter("@sys_var_id", sys_var_id));
            object objSys = DbHelper.Instance.GetSingle(strSql, sqlps.ToArray());
            if (objSys != null)
                return objSys.ToString();
            else
                return "";
        }

    }
}
