using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 有赞商品 (t_bd_item_info_yz): the items put on the Youzan shop, with their shop price, stock, description and
    /// the shop's item id (num_iid; upflag 1 once uploaded); saleflag 0 on sale, 1 off the shop.
    /// </summary>
    public class BDItemInfoYZBll
    {
        private const string Columns = "item_no, item_name, item_rem, item_size, item_clsno, unit_no, price, orgi_price, saleflag, stock_qty, memo, num_iid, upflag";

        public bool Exists(string itemNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_item_info_yz WHERE item_no = @item_no", P("@item_no", (itemNo ?? "").Trim()))) > 0;
        }

        public bool Exists(string itemNo, string clsNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_item_info_yz WHERE item_no = @item_no AND item_clsno = @cls",
                P("@item_no", (itemNo ?? "").Trim()), P("@cls", (clsNo ?? "").Trim()))) > 0;
        }

        /// <summary>True when the item is on the shop already (it has the shop's item id).</summary>
        public bool BussExists(string itemNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_item_info_yz WHERE item_no = @item_no AND ISNULL(num_iid, 0) <> 0",
                P("@item_no", (itemNo ?? "").Trim()))) > 0;
        }

        private static SqlParameter[] Params(t_bd_item_info_yz m)
        {
            return new[]
            {
                P("@item_no", (m.item_no ?? "").Trim()), P("@item_name", m.item_name), P("@item_rem", m.item_rem), P("@item_size", m.item_size),
                P("@item_clsno", m.item_clsno), P("@unit_no", m.unit_no), P("@price", m.price), P("@orgi_price", m.orgi_price), P("@saleflag", m.saleflag ?? "0"),
                P("@stock_qty", m.stock_qty), P("@memo", m.memo), P("@num_iid", m.num_iid), P("@upflag", m.upflag ?? "0"),
            };
        }

        public int Add(t_bd_item_info_yz model)
        {
            return DBHelper.ExecuteSql("INSERT INTO t_bd_item_info_yz (" + Columns + ") VALUES (@item_no, @item_name, @item_rem, @item_size, @item_clsno, @unit_no, @price,"
                + " @orgi_price, @saleflag, @stock_qty, @memo, @num_iid, @upflag)", Params(model));
        }

        public int Update(t_bd_item_info_yz model)
        {
            return DBHelper.ExecuteSql("UPDATE t_bd_item_info_yz SET item_name = @item_name, item_rem = @item_rem, item_size = @item_size, item_clsno = @item_clsno, unit_no = @unit_no,"
                + " price = @price, orgi_price = @orgi_price, stock_qty = @stock_qty, memo = @memo, num_iid = ISNULL(@num_iid, num_iid) WHERE item_no = @item_no", Params(model));
        }

        public int NewUpdatePrice(t_bd_item_info_yz model)
        {
            return DBHelper.ExecuteSql("UPDATE t_bd_item_info_yz SET price = @price WHERE item_no = @item_no", P("@price", model.price), P("@item_no", (model.item_no ?? "").Trim()));
        }

        public int UpdateDesc(t_bd_item_info_yz model)
        {
            return DBHelper.ExecuteSql("UPDATE t_bd_item_info_yz SET memo = @memo WHERE item_no = @item_no", P("@memo", model.memo), P("@item_no", (model.item_no ?? "").Trim()));
        }

        /// <summary>Takes the item off the shop (1) or puts it on sale (0).</summary>
        public int UpdateItemStatus(string itemNo, int saleFlag)
        {
            return DBHelper.ExecuteSql("UPDATE t_bd_item_info_yz SET saleflag = @flag WHERE item_no = @item_no", P("@flag", saleFlag.ToString()), P("@item_no", (itemNo ?? "").Trim()));
        }

        /// <summary>Keeps the shop's id of a newly uploaded item and marks it uploaded.</summary>
        public int UploadIID(string itemNo, string numIid)
        {
            return DBHelper.ExecuteSql("UPDATE t_bd_item_info_yz SET num_iid = @iid, upflag = '1' WHERE item_no = @item_no", P("@iid", ToIid(numIid)), P("@item_no", (itemNo ?? "").Trim()));
        }

        /// <summary>Keeps the shop's id returned by an update.</summary>
        public int UploadIID1(string itemNo, string numIid)
        {
            return DBHelper.ExecuteSql("UPDATE t_bd_item_info_yz SET num_iid = @iid WHERE item_no = @item_no", P("@iid", ToIid(numIid)), P("@item_no", (itemNo ?? "").Trim()));
        }

        private static object ToIid(string value)
        {
            decimal iid;
            return decimal.TryParse(value, out iid) ? (object)iid : null;
        }

        public int Delete(string itemNo)
        {
            return DBHelper.ExecuteSql("DELETE FROM t_bd_item_info_yz WHERE item_no = @item_no", P("@item_no", (itemNo ?? "").Trim()));
        }

        public DataTable GetYZItemByID(string itemNo)
        {
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_item_info_yz WHERE item_no = @item_no", P("@item_no", (itemNo ?? "").Trim()));
        }

        public DataTable GetYZItemByID(List<string> itemNos)
        {
            var ps = new List<SqlParameter>();
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_item_info_yz WHERE item_no IN (" + In("n", itemNos ?? new List<string>(), ps) + ") ORDER BY item_no", ps.ToArray());
        }

        /// <summary>The archive items of the list to put on the shop (with their sale price and stock). The pages give the
        /// numbers as SQL literals ('A''1' for A'1), which are read back to the numbers.</summary>
        public DataTable GetItemFromBaseByID(List<string> itemNos)
        {
            var ps = new List<SqlParameter>();
            return DBHelper.GetData("SELECT i.item_no, i.item_name, i.item_rem, i.item_size, i.unit_no, i.price, i.sale_price, i.memo,"
                + " ISNULL((SELECT SUM(s.stock_qty) FROM t_im_branch_stock s WHERE s.item_no = i.item_no), 0) AS stock_qty"
                + " FROM t_bd_item_info i WHERE i.item_no IN (" + In("n", Unquote(itemNos), ps) + ") ORDER BY i.item_no", ps.ToArray());
        }

        /// <summary>The shop's items of a category ("" all) whose number or name holds the text, one page.</summary>
        public PagingBase GetItemByID(string text, string clsNo, string query, PagingBase page)
        {
            PagingHelper.Fill(page, "SELECT " + Columns + " FROM t_bd_item_info_yz WHERE (@cls = '' OR item_clsno = @cls) AND (item_no LIKE @text OR item_name LIKE @text)", "item_no",
                P("@cls", (clsNo ?? "").Trim()), P("@text", "%" + (text ?? "").Trim() + "%"));
            return page;
        }
    }
}
