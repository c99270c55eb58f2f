using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 微店商品 (t_bd_item_info_weixin): the items put on the WeChat shop from the item archive, with their shop
    /// price, description, pictures and stop flag (stopflag 1: taken off the shop).
    /// </summary>
    public class t_bd_item_info_weixin
    {
        private const string Columns = "w.item_no, w.item_clsno, c.item_clsname, w.item_name, w.unit_no, w.price, w.dish_desc, w.big_pic, w.small_pic, ISNULL(w.stopflag, 0) AS stopflag";

        private const string From = " FROM t_bd_item_info_weixin w LEFT JOIN t_bd_item_cls_weixin c ON c.item_clsno = w.item_clsno";

        /// <summary>The WeChat shop's merchant id (t_sys_system weixin_shop_id), written by the WeChat docking program; "" when none.</summary>
        public string GetShopId()
        {
            return Str(DBHelper.GetSingle("SELECT sys_var_value FROM t_sys_system WHERE sys_var_id = 'weixin_shop_id'"));
        }

        /// <summary>True when the item is in the shop under the class already.</summary>
        public bool Exists(string itemNo, string clsNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_item_info_weixin WHERE item_no = @item_no AND item_clsno = @cls",
                P("@item_no", (itemNo ?? "").Trim()), P("@cls", (clsNo ?? "").Trim()))) > 0;
        }

        public int Add(MODEL.t_bd_item_info_weixin model)
        {
            return DBHelper.ExecuteSql("INSERT INTO t_bd_item_info_weixin (item_no, item_clsno, item_name, unit_no, price, dish_desc, stopflag) VALUES (@item_no, @cls, @name, @unit, @price, @desc, 0)",
                P("@item_no", (model.item_no ?? "").Trim()), P("@cls", (model.item_clsno ?? "").Trim()), P("@name", model.item_name), P("@unit", model.unit_no),
                P("@price", model.price), P("@desc", model.dish_desc));
        }

        /// <summary>Sets the shop price of the item.</summary>
        public int NewUpdate(MODEL.t_bd_item_info_weixin model)
        {
            return DBHelper.ExecuteSql("UPDATE t_bd_item_info_weixin SET price = @price WHERE item_no = @item_no", P("@price", model.price), P("@item_no", (model.item_no ?? "").Trim()));
        }

        public int UpdateDesc(MODEL.t_bd_item_info_weixin model)
        {
            return DBHelper.ExecuteSql("UPDATE t_bd_item_info_weixin SET dish_desc = @desc WHERE item_no = @item_no", P("@desc", model.dish_desc), P("@item_no", (model.item_no ?? "").Trim()));
        }

        /// <summary>Takes the item off the shop (1) or puts it back (0).</summary>
        public int UpdateItemStatus(string itemNo, int stopFlag)
        {
            return DBHelper.ExecuteSql("UPDATE t_bd_item_info_weixin SET stopflag = @flag WHERE item_no = @item_no", P("@flag", stopFlag), P("@item_no", (itemNo ?? "").Trim()));
        }

        public int UploadPic(string itemNo, string bigPic, string smallPic)
        {
            return DBHelper.ExecuteSql("UPDATE t_bd_item_info_weixin SET big_pic = @big, small_pic = @small WHERE item_no = @item_no",
                P("@big", bigPic), P("@small", smallPic), P("@item_no", (itemNo ?? "").Trim()));
        }

        public int Delete(string itemNo)
        {
            return DBHelper.ExecuteSql("DELETE FROM t_bd_item_info_weixin WHERE item_no = @item_no", P("@item_no", (itemNo ?? "").Trim()));
        }

        public DataTable GetWItemByID(string itemNo)
        {
            return DBHelper.GetData("SELECT " + Columns + From + " WHERE w.item_no = @item_no", P("@item_no", (itemNo ?? "").Trim()));
        }

        public DataTable GetWItemByID(List<string> itemNos)
        {
            var ps = new List<SqlParameter>();
            return DBHelper.GetData("SELECT " + Columns + From + " WHERE w.item_no IN (" + In("n", itemNos ?? new List<string>(), ps) + ") ORDER BY w.item_no", ps.ToArray());
        }

        /// <summary>The archive items of the list (item_no, item_name, unit_no, sale_price) to put on the shop; the page gives
        /// the numbers as SQL literals ('A''1' for A'1), which are read back to the numbers.</summary>
        public DataTable GetItemFromBaseByID(List<string> itemNos)
        {
            var ps = new List<SqlParameter>();
            return DBHelper.GetData("SELECT item_no, item_name, unit_no, sale_price FROM t_bd_item_info WHERE item_no IN (" + In("n", Unquote(itemNos), ps) + ") ORDER BY item_no",
                ps.ToArray());
        }

        /// <summary>The shop's items of a class ("" all) whose number or name holds the text, one page.</summary>
        public PagingBase GetItemByID(string text, string clsNo, string query, PagingBase page)
        {
            PagingHelper.Fill(page, "SELECT " + Columns + From + " WHERE (@cls = '' OR w.item_clsno = @cls) AND (w.item_no LIKE @text OR w.item_name LIKE @text)", "item_no",
                P("@cls", (clsNo ?? "").Trim()), P("@text", "%" + (text ?? "").Trim() + "%"));
            return page;
        }
    }
}
