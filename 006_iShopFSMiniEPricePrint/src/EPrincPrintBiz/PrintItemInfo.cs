/*
 * Holds one price-tag item as plain settable properties whose names are the DataPropertyName
 * values of the main grid's columns. A property renamed here stops showing in its grid column.
 * Prices and most quantities are decimals defaulting to 0, and the remaining data is kept as
 * strings.
 */
namespace iShopFSMini.EPrincPrintBiz
{
    /// <summary>
    /// 价签商品信息: one row of the tag list (grid) and the source of one label. Text fields start
    /// empty, because the print data set trims and reads them without a null check.
    /// </summary>
    public class PrintItemInfo
    {
        public string item_no { get; set; } = string.Empty;
        public string item_subno { get; set; } = string.Empty;
        public string item_barcode { get; set; } = string.Empty;
        public string sub_no { get; set; } = string.Empty;
        public string item_name { get; set; } = string.Empty;
        public string unit_no { get; set; } = string.Empty;
        public string item_size { get; set; } = string.Empty;
        public string product_area { get; set; } = string.Empty;
        public string item_clsno { get; set; } = string.Empty;
        public string item_clsname { get; set; } = string.Empty;
        public string item_brand { get; set; } = string.Empty;
        public string item_brandname { get; set; } = string.Empty;
        public string main_supcust { get; set; } = string.Empty;
        public string supcust_no { get; set; } = string.Empty;
        public string item_supcust { get; set; } = string.Empty;
        public string color_code { get; set; } = string.Empty;
        public string size_code { get; set; } = string.Empty;
        /// <summary>
        /// Prices default to 0, so an item with no member or special price carries 0 rather than a
        /// blank.
        /// </summary>
        public decimal sale_price { get; set; }
        public decimal base_price { get; set; }
        public decimal vip_price { get; set; }
        public decimal vip_price2 { get; set; }
        public decimal vip_price3 { get; set; }
        public decimal vip_price4 { get; set; }
        public decimal vip_price5 { get; set; }
        public decimal spec_price { get; set; }
        public decimal plus_price { get; set; }
        public decimal Tags_price { get; set; }
        public string vip_acc_flag { get; set; } = string.Empty;
        /// <summary>
        /// These stock quantities are decimals and have no column in the main grid; they reach
        /// labels only through the print columns of the same names.
        /// </summary>
        public decimal large_qty { get; set; }
        public decimal purchase_spec { get; set; }
        public decimal pick_qty { get; set; }
        public decimal source_qty { get; set; }
        public string branch_name { get; set; }
        /// <summary>
        /// Unlike the other quantities, min_qty and max_qty are kept as text.
        /// </summary>
        public string min_qty { get; set; } = string.Empty;
        public string max_qty { get; set; } = string.Empty;
        /// <summary>
        /// valid_days is numeric, unlike the date fields around it, which are all text.
        /// </summary>
        public decimal valid_days { get; set; }
        /// <summary>
        /// Dates are stored as text, so the grid and labels show them exactly as they were set,
        /// with no date formatting applied here.
        /// </summary>
        public string build_date { get; set; } = string.Empty;
        public string print_date { get; set; } = string.Empty;
        public string sales_begin_date { get; set; } = string.Empty;
        public string sales_end_date { get; set; } = string.Empty;
        public string memo { get; set; } = string.Empty;
        /// <summary>
        /// Starting at 1 means a newly created item prints one tag. The decimal type matches the
        /// value the batch count dialog hands back and the 打印份数 grid column.
        /// </summary>
        public decimal print_num { get; set; } = 1;
        /// <summary>
        /// pro_code1 to pro_code9 have no column in the main grid; they appear only among the print
        /// columns.
        /// </summary>
        public string pro_code1 { get; set; } = string.Empty;
        public string pro_code2 { get; set; } = string.Empty;
        public string pro_code3 { get; set; } = string.Empty;
        public string pro_code4 { get; set; } = string.Empty;
        public string pro_code5 { get; set; } = string.Empty;
        public string pro_code6 { get; set; } = string.Empty;
        public string pro_code7 { get; set; } = string.Empty;
        public string pro_code8 { get; set; } = string.Empty;
        public string pro_code9 { get; set; } = string.Empty;
        // 服装: 吊牌价 and the garment label texts
        public string item_level { get; set; } = string.Empty;
        public string safe_standard { get; set; } = string.Empty;
        public string exec_standard { get; set; } = string.Empty;
        public string model { get; set; } = string.Empty;
        public string inside_metrial { get; set; } = string.Empty;
        public string metrial_no { get; set; } = string.Empty;
        public string year_no { get; set; } = string.Empty;
        public string season_name { get; set; } = string.Empty;
    }
}
