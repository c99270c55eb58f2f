/*
 * Holds one row of item stock data for a branch and sheet: the item's category, its valid and
 * produce dates, three nullable quantities and six code strings. It has no logic, so all values
 * are set and read by other code.
 */
using System;


namespace JalviNo.CalteNo.Domain.Admin.Implement
{
    public class ValidStockItem
    {
        public string branch_no { get; set; }
        public string branch_name { get; set; }
        public string sheet_no { get; set; }
        public string item_clsno { get; set; }
        public string item_clsname { get; set; }
        public string item_no { get; set; }
        public string item_name { get; set; }
        /// <summary>
        /// Both dates are nullable, so a row may carry neither, one or both.
        /// </summary>
        public DateTime? valid_date { get; set; }
        public DateTime? produce_date { get; set; }
        public decimal? pm_qty { get; set; }
        public decimal? send_qty { get; set; }
        public decimal? stock_qty { get; set; }
        /// <summary>
        /// valid_days is a nullable decimal, not an integer, so it can hold fractional or missing
        /// values.
        /// </summary>
        public decimal? valid_days { get; set; }
        /// <summary>
        /// pro_code1 to pro_code6 are plain strings with no checks on their content.
        /// </summary>
        public string pro_code1 { get; set; }
        public string pro_code2 { get; set; }
        public string pro_code3 { get; set; }
        public string pro_code4 { get; set; }
        public string pro_code5 { get; set; }
        public string pro_code6 { get; set; }
    }

}
