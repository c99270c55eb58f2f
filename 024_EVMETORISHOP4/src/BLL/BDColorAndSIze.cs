using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 花色/尺码: colors are base codes of type S5 (the item's pro_code5), sizes of type SI (the item's item_size);
    /// a code's group (色组, 尺码组 CZ) is its code_type. "ALLCOLOR" stands for every group.
    /// </summary>
    public class BDColorAndSIze
    {
        private const string Columns = "code_id, code_name, code_type, memo";

        /// <summary>The codes of a type and group ("" or ALLCOLOR: all), with or without the listed ones.</summary>
        internal static DataTable Codes(string typeNo, string group, string text, string ids, bool chosen)
        {
            var ps = new List<SqlParameter> { P("@type_no", typeNo), P("@group", (group ?? "").Trim().Trim('\'')), P("@text", "%" + (text ?? "").Trim() + "%") };
            string[] list = Split(ids);
            string sql = "SELECT " + Columns + " FROM t_bd_base_code WHERE type_no = @type_no AND (@group = '' OR @group = 'ALLCOLOR' OR code_type = @group)"
                + " AND (code_id LIKE @text OR code_name LIKE @text)";
            if (chosen) sql += " AND code_id IN (" + In("c", list, ps) + ")";
            else if (list.Length > 0) sql += " AND code_id NOT IN (" + In("c", list, ps) + ")";
            return DBHelper.GetData(sql + " ORDER BY code_id", ps.ToArray());
        }

        /// <summary>The colors of the group not chosen yet.</summary>
        public DataTable Select(string colorGroup, string chosenIds)
        {
            return Codes("S5", colorGroup, "", chosenIds, false);
        }

        /// <summary>The chosen colors.</summary>
        public DataTable SelectList(string chosenIds, string colorGroup)
        {
            return Codes("S5", colorGroup, "", chosenIds, true);
        }

        /// <summary>The chosen sizes.</summary>
        public DataTable SelectListSize(string chosenIds, string sizeGroup)
        {
            return Codes("SI", sizeGroup, "", chosenIds, true);
        }

        /// <summary>The item's color (its pro_code5).</summary>
        public DataTable ColorList(string itemNo, string title)
        {
            return DBHelper.GetData("SELECT c.code_id, c.code_name, c.code_type, c.memo FROM t_bd_base_code c, t_bd_item_info i WHERE c.type_no = 'S5' AND c.code_id = i.pro_code5"
                + " AND i.item_no = @item_no", P("@item_no", (itemNo ?? "").Trim()));
        }

        /// <summary>True when the item carries the color (S5) or size (SI) and already has business: it may not be taken off.</summary>
        public bool CheckBusiness(string itemNo, string typeNo, string codeId)
        {
            string column = typeNo == "SI" ? "item_size" : "pro_code5";
            bool carries = Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_item_info WHERE item_no = @item_no AND " + column + " = @code",
                P("@item_no", (itemNo ?? "").Trim()), P("@code", (codeId ?? "").Trim()))) > 0;
            return carries && new BDItemInfoBll().CheckBusiness(itemNo);
        }
    }
}
