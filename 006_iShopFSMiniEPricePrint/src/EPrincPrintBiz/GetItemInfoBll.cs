using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using GarriVio.Dal;

namespace iShopFSMini.EPrincPrintBiz
{
    /// <summary>
    /// 价签信息: the item, price and promotion queries of the price-tag tool, on the connection the
    /// main program opened at sign-in (DbHelper.Instance). Result columns carry PrintItemInfo's
    /// names, so PrintItemInfoList.AddDataTableToValue takes the rows as they come.
    /// </summary>
    public class GetItemInfoBll
    {
        private const string ItemSql = @"select i.item_no, i.item_subno, i.item_name, i.unit_no, i.item_size, i.product_area,
                   i.item_clsno, i.item_brand, i.main_supcust, i.sale_price, i.base_price, i.vip_price, i.build_date, i.memo
              from t_bd_item_info i";

        private const string ItemDetailSql = @"select i.item_no, b.item_barcode as item_subno, b.item_barcode, b.color_code, b.size_code,
                   i.item_name, i.unit_no, i.item_size, i.product_area, i.item_clsno, i.item_brand, i.main_supcust,
                   i.sale_price, i.base_price, i.vip_price, i.build_date, i.memo
              from t_bd_item_info i join t_bd_item_barcode b on b.item_no = i.item_no";

        /// <summary>
        /// 是否显示供应商: "1" when the branch may see supplier data. The head office (0000) always
        /// may; a store follows the system setting sup_visible.
        /// </summary>
        public string GetIsSupVisible(string branchNo)
        {
            if (branchNo == "0000")
                return "1";
            object value = DbHelper.Instance.GetSingle("select sys_var_value from t_sys_system where sys_var_id = @id",
                new SqlParameter("@id", "sup_visible"));
            return value == null || value == DBNull.Value ? "0" : value.ToString().Trim();
        }

        /// <summary>
        /// 商品吊牌价 and the garment label texts of the items of a quoted list ('A','B'; quotes doubled
        /// inside), one parameter per item.
        /// </summary>
        public DataTable GetItemInfoTagsPrice(string itemNos)
        {
            List<string> items = new List<string>();
            string list = (itemNos ?? "").Trim();
            if (list.Length >= 2)
            {
                foreach (string item in list.Substring(1, list.Length - 2).Split(new[] { "','" }, StringSplitOptions.None))
                    items.Add(item.Replace("''", "'"));
            }
            if (items.Count == 0)
                return new DataTable();
            List<SqlParameter> parms = new List<SqlParameter>();
            string sql = @"select item_no, tags_price, item_level, safe_standard, exec_standard, model, inside_metrial,
                                  metrial_no, year_no, season_name
                             from t_bd_item_info where item_no in (" + InList(items, parms) + ")";
            return DbHelper.Instance.GetData(sql, parms.ToArray());
        }

        /// <summary>
        /// 商品面料: content_percent and fabric_name of each fabric of an item.
        /// </summary>
        public DataTable GetItemFabric(string itemNo)
        {
            return DbHelper.Instance.GetData("select content_percent, fabric_name from t_bd_item_fabric where item_no = @item_no",
                new SqlParameter("@item_no", itemNo));
        }

        /// <summary>
        /// 商品里料: content_percent and lining_name of each lining of an item.
        /// </summary>
        public DataTable GetItemLining(string itemNo)
        {
            return DbHelper.Instance.GetData("select content_percent, lining_name from t_bd_item_lining where item_no = @item_no",
                new SqlParameter("@item_no", itemNo));
        }

        /// <summary>
        /// 商品参与的促销活动日期: item_no, sales_begin_date, sales_end_date of the special-price
        /// promotions of the branch that run on the given day.
        /// </summary>
        public DataTable GetItemPromotionTime(List<string> itemNos, string branchNo, DateTime date)
        {
            List<SqlParameter> parms = new List<SqlParameter>();
            string sql = @"select item_no, start_date as sales_begin_date, end_date as sales_end_date
                             from t_rm_spec_price
                            where branch_no = @branch_no and start_date <= @date and end_date >= @date
                              and item_no in (" + InList(new List<string>(new HashSet<string>(itemNos)), parms) + ")";
            parms.Add(new SqlParameter("@branch_no", branchNo ?? ""));
            parms.Add(new SqlParameter("@date", date));
            return DbHelper.Instance.GetData(sql, parms.ToArray());
        }

        /// <summary>
        /// 新品: the items built on or after the given date; with detail, one row per barcode
        /// (colour/size or sub-code) instead of one per item.
        /// </summary>
        public DataTable GetNewItem(bool detail, string branchNo, string date)
        {
            string sql = (detail ? ItemDetailSql : ItemSql) + " where i.build_date >= @date order by i.item_no";
            return DbHelper.Instance.GetData(sql, new SqlParameter("@date", Convert.ToDateTime(date).Date));
        }

        /// <summary>
        /// 选择商品: the items whose number, sub-code or name contains the text (all items when it
        /// is empty); with detail one row per barcode.
        /// </summary>
        public DataTable GetItemInfo(bool detail, string text)
        {
            string sql = (detail ? ItemDetailSql : ItemSql)
                + " where i.item_no like @text or i.item_subno like @text or i.item_name like @text order by i.item_no";
            return DbHelper.Instance.GetData(sql, new SqlParameter("@text", "%" + (text ?? "").Trim() + "%"));
        }

        /// <summary>
        /// The items of a list of item numbers or sub-codes (text-file import, typed item numbers),
        /// in one query; with detail, the barcode rows of a list of barcodes (colour mode).
        /// </summary>
        public DataTable GetItemInfoByNos(List<string> itemNos, bool detail = false)
        {
            if (itemNos.Count == 0)
                return new DataTable();
            List<SqlParameter> parms = new List<SqlParameter>();
            string list = InList(new List<string>(new HashSet<string>(itemNos)), parms);
            string sql = detail ? ItemDetailSql + " where b.item_barcode in (" + list + ")"
                : ItemSql + " where i.item_no in (" + list + ") or i.item_subno in (" + list + ")";
            return DbHelper.Instance.GetData(sql, parms.ToArray());
        }

        /// <summary>
        /// The approved sheets of a master table and transaction code (newest first).
        /// </summary>
        public DataTable GetSheetList(string masterTable, string transNo)
        {
            string sql = "select sheet_no, branch_no, oper_date from " + masterTable
                + " where trans_no = @trans_no and approve_flag = '1' order by oper_date desc";
            return DbHelper.Instance.GetData(sql, new SqlParameter("@trans_no", transNo));
        }

        /// <summary>
        /// 盘点机单据: the sheets scanned by the stock-taking scanner (t_im_pdjin) for the branch.
        /// </summary>
        public DataTable GetPdjSheetList(string branchNo)
        {
            return DbHelper.Instance.GetData(@"select sheet_no, branch_no, max(uptime) as oper_date from t_im_pdjin
                 where branch_no = @branch_no group by sheet_no, branch_no order by sheet_no desc",
                new SqlParameter("@branch_no", branchNo ?? ""));
        }

        /// <summary>
        /// The items of a sheet of a detail table. priceColumns and qtyColumn are fixed select
        /// fragments of the callers: where the prices and the print count come from.
        /// </summary>
        public DataTable GetSheetItems(string detailTable, string sheetNo, string priceColumns, string qtyColumn)
        {
            string sql = @"select i.item_no, i.item_subno, i.item_name, i.unit_no, i.item_size, i.product_area,
                       i.item_clsno, i.item_brand, i.main_supcust, i.base_price, i.build_date, i.memo, "
                + priceColumns + ", " + qtyColumn + " as print_num"
                + " from " + detailTable + " d join t_bd_item_info i on i.item_no = d.item_no where d.sheet_no = @sheet_no order by i.item_no";
            return DbHelper.Instance.GetData(sql, new SqlParameter("@sheet_no", sheetNo));
        }

        private static string InList(List<string> values, List<SqlParameter> parms)
        {
            List<string> names = new List<string>();
            foreach (string value in values)
            {
                string name = "@p" + parms.Count;
                parms.Add(new SqlParameter(name, value));
                names.Add(name);
            }
            return string.Join(",", names);
        }
    }
}
