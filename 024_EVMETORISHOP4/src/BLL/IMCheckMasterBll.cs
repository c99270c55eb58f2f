using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 盘点 (t_im_check_init): whether an item lies in a stocktake's range.
    /// </summary>
    public class IMCheckMasterBll
    {
        /// <summary>
        /// Range 2 (类别) asks the item's class to start with one of the classes, range 3 (品牌) its brand to be one of
        /// them; any other range takes every item. The classes or brands come as a list ("'01','02'"), else from the
        /// stocktake <paramref name="checkNo"/>.
        /// </summary>
        public bool CheckItemRange(string checkNo, string itemNo, string checkRange, string list)
        {
            if (checkRange != "2" && checkRange != "3") return true;
            string[] values = BdSql.Split(list);
            if (values.Length == 0)
            {
                object cls = DBHelper.GetSingle("SELECT check_cls FROM t_im_check_init WHERE sheet_no = @sheet_no", BdSql.P("@sheet_no", (checkNo ?? "").Trim()));
                values = BdSql.Split(cls == null ? "" : cls.ToString());
            }
            if (values.Length == 0) return true;
            var ps = new List<SqlParameter> { BdSql.P("@item_no", (itemNo ?? "").Trim()) };
            string where;
            if (checkRange == "3")
            {
                where = "item_brand IN (" + BdSql.In("v", values, ps) + ")";
            }
            else
            {
                var likes = new List<string>();
                foreach (string v in values)
                {
                    string name = "@v" + ps.Count;
                    likes.Add("item_clsno LIKE " + name);
                    ps.Add(BdSql.P(name, v + "%"));
                }
                where = "(" + string.Join(" OR ", likes) + ")";
            }
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(*) FROM t_bd_item_info WHERE item_no = @item_no AND " + where, ps.ToArray())) > 0;
        }
    }
}
