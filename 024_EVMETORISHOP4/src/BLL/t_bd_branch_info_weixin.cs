/*
 * Maintains the shop branch list in t_bd_branch_info_weixin: lookups by number or by text, plus
 * add, change and delete, each a single parameterised statement. Branch numbers are trimmed on
 * every path, so stored keys and lookups agree however the caller spaces them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>微店门店 (t_bd_branch_info_weixin): the shops shown in the WeChat shop, with address, phone, position and hours.</summary>
    public class t_bd_branch_info_weixin
    {
        /// <summary>
        /// One list serves both SELECT and INSERT, so its order must match the VALUES order in Add.
        /// </summary>
        private const string Columns = "branch_no, branch_name, branch_address, descinfo, Tel, longitude, latitude, provice, city, saletime";

        public bool Exists(string branchNo)
        {
            // True when at least one row holds the trimmed number; null is looked up as an empty
            // number.
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_branch_info_weixin WHERE branch_no = @no", P("@no", (branchNo ?? "").Trim()))) > 0;
        }

        public DataTable GetBranchByID1(string branchNo)
        {
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_branch_info_weixin WHERE branch_no = @no", P("@no", (branchNo ?? "").Trim()));
        }

        /// <summary>The shops whose number or name holds the text, one page.</summary>
        public PagingBase GetBranchByID(string text, string query, PagingBase page)
        {
            // Matches a number or name that contains the text. Empty text becomes "%%", which
            // matches every row with a non-null number or name.
            PagingHelper.Fill(page, "SELECT " + Columns + " FROM t_bd_branch_info_weixin WHERE branch_no LIKE @text OR branch_name LIKE @text", "branch_no",
                P("@text", "%" + (text ?? "").Trim() + "%"));
            return page;
        }

        private static SqlParameter[] Params(MODEL.t_bd_branch_info_weixin m)
        {
            // Only branch_no is trimmed; the other fields are stored exactly as given.
            return new[]
            {
                P("@branch_no", (m.branch_no ?? "").Trim()), P("@branch_name", m.branch_name), P("@branch_address", m.branch_address), P("@descinfo", m.descinfo),
                P("@Tel", m.Tel), P("@longitude", m.longitude), P("@latitude", m.latitude), P("@provice", m.provice), P("@city", m.city), P("@saletime", m.saletime),
            };
        }

        public bool Add(MODEL.t_bd_branch_info_weixin model)
        {
            return DBHelper.ExecuteSql("INSERT INTO t_bd_branch_info_weixin (" + Columns + ") VALUES (@branch_no, @branch_name, @branch_address, @descinfo, @Tel, @longitude, @latitude, @provice, @city, @saletime)",
                Params(model)) > 0;
        }

        public bool Update(MODEL.t_bd_branch_info_weixin model)
        {
            // branch_no only selects the row, so a branch cannot be renumbered here; false when no
            // branch has that number.
            return DBHelper.ExecuteSql("UPDATE t_bd_branch_info_weixin SET branch_name = @branch_name, branch_address = @branch_address, descinfo = @descinfo, Tel = @Tel,"
                + " longitude = @longitude, latitude = @latitude, provice = @provice, city = @city, saletime = @saletime WHERE branch_no = @branch_no", Params(model)) > 0;
        }

        public bool Delete(string branchNo)
        {
            // False when no branch had that number, so nothing was removed.
            return DBHelper.ExecuteSql("DELETE FROM t_bd_branch_info_weixin WHERE branch_no = @no", P("@no", (branchNo ?? "").Trim())) > 0;
        }
    }
}
