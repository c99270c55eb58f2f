/*
 * Manages item classes for the shop in t_bd_item_cls_weixin, with a check against the shop's item
 * table so a class still in use can be kept. Class numbers are trimmed on every path, and each
 * method runs one statement and reports through a count.
 */
using System;
using System.Data;
using EVMETOR.ISHOP4.DAL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>微店商品类别 (t_bd_item_cls_weixin): the classes of the WeChat shop's items.</summary>
    public class t_bd_item_cls_weixin
    {
        public bool Exists(string clsNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_item_cls_weixin WHERE item_clsno = @no", P("@no", (clsNo ?? "").Trim()))) > 0;
        }

        /// <summary>True when some WeChat item is in the class (it is then not deleted).</summary>
        public bool IsExistsItem(string clsNo)
        {
            // Looks in t_bd_item_info_weixin, the item table, not in the class table.
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_item_info_weixin WHERE item_clsno = @no", P("@no", (clsNo ?? "").Trim()))) > 0;
        }

        /// <summary>All classes (item_clsno, item_clsname).</summary>
        public DataTable SelectByParentNo()
        {
            // Takes no parent number and returns every class, ordered by item_clsno.
            return DBHelper.GetData("SELECT item_clsno, item_clsname FROM t_bd_item_cls_weixin ORDER BY item_clsno");
        }

        public bool Add(MODEL.t_bd_item_cls_weixin model)
        {
            return DBHelper.ExecuteSql("INSERT INTO t_bd_item_cls_weixin (item_clsno, item_clsname) VALUES (@no, @name)",
                P("@no", (model.item_clsno ?? "").Trim()), P("@name", model.item_clsname)) > 0;
        }

        public bool Update(MODEL.t_bd_item_cls_weixin model)
        {
            // Only the name changes, since the number selects the row; false when no class has it.
            return DBHelper.ExecuteSql("UPDATE t_bd_item_cls_weixin SET item_clsname = @name WHERE item_clsno = @no",
                P("@no", (model.item_clsno ?? "").Trim()), P("@name", model.item_clsname)) > 0;
        }

        public bool Delete(string clsNo)
        {
            // Deletes regardless of items in the class; the item check exists only in
            // IsExistsItem.
            return DBHelper.ExecuteSql("DELETE FROM t_bd_item_cls_weixin WHERE item_clsno = @no", P("@no", (clsNo ?? "").Trim())) > 0;
        }
    }
}
