/*
 * Back-office lookups for the promotion-sheet detail editor, all run against the head-office
 * database taken from the shared context on every access. GetChoices does a fuzzy search by code
 * or name and picks the table from the detail type. GetChoice reuses that search and keeps only
 * the row whose code matches exactly. GetItemRela returns the reference prices for one item.
 */
using System.Collections.Generic;
using System.Data;

namespace PubConsole
{
    /// <summary>
    /// 促销单后台业务：明细编辑时查询商品、类别、品牌资料（总部库 SParam.dbHelper）
    /// </summary>
    public class PromSheetMasterBll
    {
        /// <summary>
        /// Read on every use rather than cached, so it follows whatever SParam the host has set;
        /// while SParam is still null, any access throws.
        /// </summary>
        private DBHelper Db
        {
            get { return SpContext.GetMcContext().SParam.dbHelper; }
        }

        /// <summary>
        /// 可选资料：商品 code,name,unit_no,sale_price；类别/品牌 code,name。key 为编码或名称的一部分
        /// </summary>
        public DataTable GetChoices(PromDataType type, string key)
        {
            // The key is wrapped in % on both sides, so a null or empty key becomes '%%' and
            // matches every row with a non-null code or name.
            var p = new Dictionary<string, object> { { "@key", "%" + (key ?? "") + "%" } };
            switch (type)
            {
                case PromDataType.ItemCls:
                    return Db.GetDataTable("select item_clsno as code, item_clsname as name from t_bd_item_cls where item_clsno like @key or item_clsname like @key order by item_clsno", p);
                case PromDataType.ItemPP:
                case PromDataType.ClsPP:
                    return Db.GetDataTable("select code_id as code, code_name as name from t_bd_base_code where type_no='PP' and (code_id like @key or code_name like @key) order by code_id", p);
                case PromDataType.SendGift:
                case PromDataType.RangeAll:
                    // SendGift and RangeAll share one query and differ only in the type_no bound
                    // to @type. The @key value is copied from p so every branch searches with the
                    // same pattern.
                    return Db.GetDataTable("select code_id as code, code_name as name from t_bd_base_code where type_no=@type and (code_id like @key or code_name like @key) order by code_id",
                        new Dictionary<string, object> { { "@key", p["@key"] }, { "@type", type == PromDataType.SendGift ? "GT" : "RG" } });
                // Every other type, including the item types, falls back to the item table, which
                // alone also returns unit_no and sale_price for FillRow to copy.
                default:
                    return Db.GetDataTable("select item_no as code, item_name as name, unit_no, sale_price from t_bd_item_info where item_no like @key or item_name like @key order by item_no", p);
            }
        }

        /// <summary>
        /// 按编码精确查找一条资料，找不到为 null
        /// </summary>
        public DataRow GetChoice(PromDataType type, string code)
        {
            // The LIKE search also returns partial matches, e.g. code 'A1' finds 'A10' and 'XA1'.
            // The loop keeps only the row whose code equals the input, ignoring case and the
            // spaces around the input; if none matches, null is returned.
            var dt = GetChoices(type, code);
            foreach (DataRow dr in dt.Rows)
            {
                if (SISString.TryStr(dr["code"]).ToUpper() == (code ?? "").Trim().ToUpper()) return dr;
            }
            return null;
        }

        /// <summary>
        /// 调价参考：商品进价、售价、会员价
        /// </summary>
        public DataTable GetItemRela(string itemNo)
        {
            return Db.GetDataTable("select item_no, item_name, price as in_price, sale_price, vip_price from t_bd_item_info where item_no=@item_no",
                new Dictionary<string, object> { { "@item_no", itemNo ?? "" } });
        }
    }

    /// <summary>
    /// 促销单编辑窗体（后台），承载 UCPromData 明细
    /// </summary>
    public class FrmSheetProm : System.Windows.Forms.Form
    {
    }
}
