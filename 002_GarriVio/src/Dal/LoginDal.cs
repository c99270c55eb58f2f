/*
 * Checks operator credentials against t_sys_operator, records the logged-in operator in GlobalVar,
 * and reads operator-related settings and branch lists. Login runs its checks in order: the
 * operator must exist, the stored password must equal Gfunc.Encrypt of the typed one, and the
 * status must not be 停用. Only after all three pass are the GlobalVar fields set and the role query
 * run. The other two methods read a configuration value or a branch list through the same Gfunc.db
 * helper.
 */
using System;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using System.Windows.Forms;
using GarriVio.Com;

namespace GarriVio.Dal
{
    public class LoginDal
    {
        /// <summary>
        /// Returns 0 with errMsg set when a check fails, 2 when any of the operator's roles has
        /// branch '2', and 1 otherwise; errMsg stays empty on success.
        /// </summary>
        public static int Login(string user, string pwd, ref string errMsg)
        {
            errMsg = string.Empty;
            string pwds = "";
            string name = "";
            string operStatus = "";

            // These defaults remain only if no row is read. A found row replaces them, and the
            // query itself maps a null branch_no to 0000.
            string branchno = "0000";
            string areaNo = "";
            string priceGrant = "000000";
            string user_id = string.Empty;
            string strsql = "select oper_id,oper_name,oper_pw,oper_status,area_no,isnull(RTRIM(branch_no),'0000') as branch_no,price_grant from t_sys_operator where oper_id = @oper_id ";
            using (SqlDataReader rdr = Gfunc.db.GetReader(strsql, new SqlParameter("@oper_id", user)))
            {
                if (rdr.Read())
                {
                    user_id = rdr["oper_id"].ToString();
                    name = rdr["oper_name"].ToString().Trim();
                    pwds = rdr["oper_pw"].ToString().Trim();
                    operStatus = rdr["oper_status"].ToString().Trim();
                    areaNo = rdr["area_no"].ToString().Trim();
                    branchno = rdr["branch_no"].ToString().Trim();
                    priceGrant = rdr["price_grant"].ToString().Trim();
                }
                rdr.Close();
            }
            // user_id stays empty when no row matched, which separates an unknown user from a
            // wrong password.
            if (string.IsNullOrEmpty(user_id))
            {
                errMsg = "用户不存在！";
                return 0;
            }
            if (!pwds.Equals(Gfunc.Encrypt(pwd)))
            {
                errMsg = "密码错误！";
                return 0;
            }
            if (operStatus.Trim().Equals("停用"))
            {
                errMsg = "用户已停用！";
                return 0;
            }
            GlobalVar.OperId = user_id;
            GlobalVar.LoginBranhNo = branchno;
            GlobalVar.OperName = name;
            GlobalVar.PriceGrant = priceGrant;

            bool islvying = false;
            // Counts this operator's roles with branch '2'. The query returns one row, so any
            // count other than 0 makes Login return 2.
            strsql = @"select count(branch) from t_sys_role 
                    where   role_id in (select role_id from t_sys_oper_roles where oper_id = @oper_id)
                            and t_sys_role.branch = '2'";
            using (SqlDataReader rdr = Gfunc.db.GetReader(strsql, new SqlParameter("@oper_id", user)))
            {
                while (rdr.Read())
                {
                    islvying = !rdr[0].ToString().Trim().Equals("0");
                }
                rdr.Close();
            }
            if (islvying)
            {
                return 2;
            }
            return 1;
        }
        /// <summary>
        /// 获取系统配置
        /// </summary>
        public static bool GetPriceGrant()
        {
            string strSql = string.Empty;
            strSql = @"select ISNULL(sys_var_value,'0') from  t_sys_system where sys_var_id ='price_data_grant'";
            // True only when price_data_grant is set to 1; ISNULL turns a null value into 0, which
            // gives false.
            return Gfunc.db.GetSingle(strSql).ToString() == "1";

        }
        /// <summary>
        /// 获取机构信息
        /// </summary>
        public static DataTable GetBranchSel(string operId)
        {
            string strSql = string.Empty;
            // In area mode the extra OR clause adds branch 0000. Because AND binds before OR, that
            // row is included whatever the operator's area is.
            if (GlobalVar.IsArea)
            {
                strSql = @"select RTRIM(branch_no) as branch_no,branch_name from t_bd_branch_info where branch_clsno = (select area_no from t_sys_operator where oper_id = @oper_id)  and len(branch_no)=4 or (branch_no='0000') ";
            }
            else
            {
                // Lists branches with four-character numbers whose class equals the operator's
                // area_no.
                strSql = @"select RTRIM(branch_no) as branch_no,branch_name from t_bd_branch_info where branch_clsno = (select area_no from t_sys_operator where oper_id = @oper_id)  and len(branch_no)=4 ";
            }
            return Gfunc.db.GetData(strSql, new SqlParameter("@oper_id", operId));
        }
    }
}
