/*
 * Keeps the new-item defaults in t_bd_item_setup. Columns is shared by Select and the INSERT,
 * whose VALUES list must follow the same order. Params builds one parameter per column for both
 * Insert and Update. Select reads only the row whose item_no is 'default', while Exists checks any
 * number.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>新商品默认值 (t_bd_item_setup): the defaults the item page fills a new item with.</summary>
    public class BDItemSetupBll
    {
        /// <summary>
        /// Adding a column means adding it here, to the VALUES list of Insert, to the SET list of
        /// Update and to Params, with matching names. The INSERT pairs columns with values by
        /// position, so a column added here without its value in the same place shifts every later
        /// value.
        /// </summary>
        private const string Columns = "item_no, item_subno, item_name, item_subname, item_clsno, item_brand, item_brandname, combine_sta, item_rem, unit_no, item_size, main_supcust, item_stock, branch_price, change_price, promote_flag, vip_acc_flag, en_dis, status, en_gift, dpfm_type, price, sale_price, base_price, vip_price, sale_min_price, trans_price, purchase_tax, sale_tax, return_rate, po_cycle";

        public bool Exists(string itemNo)
        {
            // Trims the number and maps null to empty text before counting.
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_item_setup WHERE item_no = @item_no", P("@item_no", (itemNo ?? "").Trim()))) > 0;
        }

        /// <summary>The defaults (the "default" row).</summary>
        public DataTable Select()
        {
            // Returns an empty table when no default row exists yet.
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_item_setup WHERE item_no = 'default'");
        }

        public int Insert(t_bd_item_setup model)
        {
            // Writes every column. To store the defaults the model's item_no must be 'default',
            // the row Select reads.
            return DBHelper.ExecuteSql("INSERT INTO t_bd_item_setup (" + Columns + ") VALUES (@item_no, @item_subno, @item_name, @item_subname, @item_clsno, @item_brand, @item_brandname, @combine_sta, @item_rem, @unit_no, @item_size, @main_supcust, @item_stock, @branch_price, @change_price, @promote_flag, @vip_acc_flag, @en_dis, @status, @en_gift, @dpfm_type, @price, @sale_price, @base_price, @vip_price, @sale_min_price, @trans_price, @purchase_tax, @sale_tax, @return_rate, @po_cycle)", Params(model));
        }

        public int Update(t_bd_item_setup model)
        {
            // Every column but item_no is overwritten from the model; item_no only picks the row.
            return DBHelper.ExecuteSql("UPDATE t_bd_item_setup SET item_subno = @item_subno, item_name = @item_name, item_subname = @item_subname, item_clsno = @item_clsno, item_brand = @item_brand, item_brandname = @item_brandname, combine_sta = @combine_sta, item_rem = @item_rem, unit_no = @unit_no, item_size = @item_size, main_supcust = @main_supcust, item_stock = @item_stock, branch_price = @branch_price, change_price = @change_price, promote_flag = @promote_flag, vip_acc_flag = @vip_acc_flag, en_dis = @en_dis, status = @status, en_gift = @en_gift, dpfm_type = @dpfm_type, price = @price, sale_price = @sale_price, base_price = @base_price, vip_price = @vip_price, sale_min_price = @sale_min_price, trans_price = @trans_price, purchase_tax = @purchase_tax, sale_tax = @sale_tax, return_rate = @return_rate, po_cycle = @po_cycle WHERE item_no = @item_no", Params(model));
        }

        /// <summary>
        /// Insert and Update use this same array. SqlClient matches parameters by name, so the
        /// order here does not matter as long as every placeholder has one entry.
        /// </summary>
        private static SqlParameter[] Params(t_bd_item_setup m)
        {
            return new[]
            {
                P("@item_no", m.item_no),
                P("@item_subno", m.item_subno),
                P("@item_name", m.item_name),
                P("@item_subname", m.item_subname),
                P("@item_clsno", m.item_clsno),
                P("@item_brand", m.item_brand),
                P("@item_brandname", m.item_brandname),
                P("@combine_sta", m.combine_sta),
                P("@item_rem", m.item_rem),
                P("@unit_no", m.unit_no),
                P("@item_size", m.item_size),
                P("@main_supcust", m.main_supcust),
                P("@item_stock", m.item_stock),
                P("@branch_price", m.branch_price),
                P("@change_price", m.change_price),
                P("@promote_flag", m.promote_flag),
                P("@vip_acc_flag", m.vip_acc_flag),
                P("@en_dis", m.en_dis),
                P("@status", m.status),
                P("@en_gift", m.en_gift),
                P("@dpfm_type", m.dpfm_type),
                P("@price", m.price),
                P("@sale_price", m.sale_price),
                P("@base_price", m.base_price),
                P("@vip_price", m.vip_price),
                P("@sale_min_price", m.sale_min_price),
                P("@trans_price", m.trans_price),
                P("@purchase_tax", m.purchase_tax),
                P("@sale_tax", m.sale_tax),
                P("@return_rate", m.return_rate),
                P("@po_cycle", m.po_cycle),
            };
        }
    }
}
