using System;
using System.Data;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>商品附加条码 (t_bd_item_barcode): further barcodes an item is found by.</summary>
    public class BDItemBarcodeBll
    {
        /// <summary>True when the code is taken: an additional barcode of some item, or an item number.</summary>
        public bool Exists(string barcode)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT (SELECT COUNT(1) FROM t_bd_item_barcode WHERE item_barcode = @code)"
                + " + (SELECT COUNT(1) FROM t_bd_item_info WHERE item_no = @code)", P("@code", (barcode ?? "").Trim()))) > 0;
        }

        public int Insert(t_bd_item_barcode model)
        {
            return DBHelper.ExecuteSql("INSERT INTO t_bd_item_barcode (item_no, item_barcode, modify_date) VALUES (@item_no, @item_barcode, @modify_date)",
                P("@item_no", (model.item_no ?? "").Trim()), P("@item_barcode", (model.item_barcode ?? "").Trim()), P("@modify_date", model.modify_date ?? DateTime.Now));
        }

        public int Delete(string barcode)
        {
            return DBHelper.ExecuteSql("DELETE FROM t_bd_item_barcode WHERE item_barcode = @code", P("@code", (barcode ?? "").Trim()));
        }

        /// <summary>The additional barcodes of an item (item_no, item_barcode, modify_date).</summary>
        public DataTable selBarcodeFlag(string itemNo)
        {
            return DBHelper.GetData("SELECT item_no, item_barcode, modify_date FROM t_bd_item_barcode WHERE item_no = @item_no ORDER BY item_barcode",
                P("@item_no", (itemNo ?? "").Trim()));
        }
    }
}
