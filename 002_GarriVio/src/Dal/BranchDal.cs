/*
 * Loads branches into BranchInfo objects. The query is chosen from GlobalVar.AppVersion, the login
 * branch and the area flag, and the rows are read in a single pass.
 */
using System;
using System.Collections.Generic;
using GarriVio.Com;
using System.Data.SqlClient;
using GarriVio.Mod;

namespace GarriVio.Dal
{
    public class BranchDal
    {
        public static List<BranchInfo> GetBranchInfo()
        {
            List<BranchInfo> listBranch = new List<BranchInfo>();
            string sql = string.Empty;
            // One version reads branch_up from the table. The listed versions return it blank and
            // limit rows by the login branch.
            switch (GlobalVar.AppVersion)
            {
                case("思迅iShop管理系统3"):
                    sql = "select branch_no,branch_name,trade_type,branch_up from t_bd_branch_info";
                    break;
                case("思迅eShop服装管理系统4"):
                case("思迅eShop商业管理系统4"):
                case("思迅eShop美丽管家管理系统5"):
                case("思迅eShop5商业管理系统"):
                case("思迅eShop服装5"):
                case("思迅eShop考拉母婴管理系统6"):
                case("思迅eShop小象称重管理系统5"):
                case("思迅eShop美丽管家管理系统5.5"):
                    // Login branch "0000" sees every branch, or with IsArea the branches in the
                    // operator's area plus those whose first four characters equal the login
                    // branch. Any other login sees only branches whose four-character prefix
                    // equals the login branch number.
                    if (GlobalVar.LoginBranhNo == "0000")
                    {
                        if (GlobalVar.IsArea)
                        {
                            sql = "select branch_no,branch_name,trade_type,branch_up='' from t_bd_branch_info where branch_clsno = (select area_no from t_sys_operator where oper_id = @oper_id) or left(branch_no,4)=@branch_no";
                        }
                        else
                        {
                            sql = "select branch_no,branch_name,trade_type,branch_up='' from t_bd_branch_info";
                        }
                    }
                    else
                    {
                        sql = "select branch_no,branch_name,trade_type,branch_up='' from t_bd_branch_info where left(branch_no,4)=@branch_no";
                    }
                    break;
                default:
                    break;
            }

            // Both parameters are always passed even when the chosen query uses neither. Null
            // globals are sent as empty strings.
            using (SqlDataReader sdr = Gfunc.db.GetReader(sql, new SqlParameter[] {
                new SqlParameter("@oper_id", (object)GlobalVar.OperId ?? string.Empty),
                new SqlParameter("@branch_no", (object)GlobalVar.LoginBranhNo ?? string.Empty) }))
            {
                BranchInfo branch = null;
                while (sdr.Read())
                {
                    branch = new BranchInfo();
                    // All four values are trimmed, since the columns can carry padding.
                    branch.Branch_no = sdr["branch_no"].ToString().Trim();
                    branch.Branch_name = sdr["branch_name"].ToString().Trim();
                    branch.Trade_type = sdr["trade_type"].ToString().Trim();
                    branch.Branch_up = sdr["branch_up"].ToString().Trim();
                    listBranch.Add(branch);
                }
                sdr.Close();
            }
            return listBranch;
        }

    }
}
