/*
 * Reads and writes licence kinds keyed by type_no through DBHelper, with parameters from BdSql.P.
 * Every method trims the number and turns null into empty text, so " A1 " and "A1" address the
 * same row. ExistsLicenceTypByBrand checks t_bd_item_brand, the table that refers to these
 * numbers.
 */
using System;
using System.Data;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>证照类别 (t_bd_licence_type): the licence kinds a brand (t_bd_item_brand.licence_type) may require.</summary>
    public class BDItemLicenceTypeBll
    {
        public bool Exists(t_bd_licence_type model)
        {
            // COUNT(1) is compared with 0, so any matching row makes this true.
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_licence_type WHERE type_no = @type_no", P("@type_no", (model.type_no ?? "").Trim()))) > 0;
        }

        /// <summary>True when some brand uses the licence kind (it is then not deleted).</summary>
        public bool ExistsLicenceTypByBrand(t_bd_licence_type model)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_item_brand WHERE licence_type = @type_no", P("@type_no", (model.type_no ?? "").Trim()))) > 0;
        }

        public DataTable Select(string typeNo)
        {
            return DBHelper.GetData("SELECT type_no, type_name, memo FROM t_bd_licence_type WHERE type_no = @type_no", P("@type_no", (typeNo ?? "").Trim()));
        }

        public int Insert(t_bd_licence_type model)
        {
            return DBHelper.ExecuteSql("INSERT INTO t_bd_licence_type (type_no, type_name, memo) VALUES (@type_no, @type_name, @memo)",
                P("@type_no", (model.type_no ?? "").Trim()), P("@type_name", model.type_name), P("@memo", model.memo));
        }

        public int Update(t_bd_licence_type model)
        {
            // type_no only selects the row, so Update never changes a number.
            return DBHelper.ExecuteSql("UPDATE t_bd_licence_type SET type_name = @type_name, memo = @memo WHERE type_no = @type_no",
                P("@type_no", (model.type_no ?? "").Trim()), P("@type_name", model.type_name), P("@memo", model.memo));
        }

        public int Delete(t_bd_licence_type model)
        {
            // Deletes whether or not a brand uses the kind; the brand check is the separate
            // ExistsLicenceTypByBrand.
            return DBHelper.ExecuteSql("DELETE FROM t_bd_licence_type WHERE type_no = @type_no", P("@type_no", (model.type_no ?? "").Trim()));
        }

        /// <summary>The licence kinds whose number or name holds the text, one page.</summary>
        public PagingBase GetGoodsList(PagingBase page, string branchNo, string text)
        {
            // The one @text parameter serves both LIKEs. Null or empty text gives "%%", which
            // lists every kind whose number or name is not null.
            PagingHelper.Fill(page, "SELECT type_no, type_name, memo FROM t_bd_licence_type WHERE type_no LIKE @text OR type_name LIKE @text", "type_no",
                P("@text", "%" + (text ?? "").Trim() + "%"));
            return page;
        }
    }
}
