/*
 * Declares the combination/split sheet: a head naming one item with its quantity, price, flag and
 * batch data, and detail lines for component items with their own quantity, price and batch data.
 * It also declares the list row. The service binds these to t_im_comb_split_master and
 * t_im_comb_split_detail through BaseSheetAppService. Its lookups, such as QuerySheetNoList, are
 * declared with the same partial class.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Stm
{
    /// <summary>
    /// CS 单据主表 (t_im_comb_split_master)
    /// </summary>
    public partial class CSMasterDTO : BaseSheetMasterDTO
    {
        public string item_no { get; set; }
        public Nullable<decimal> qty { get; set; }
        public Nullable<decimal> price { get; set; }
        /// <summary>
        /// The kind of sheet; QuerySheetNoList compares it with its mode.
        /// </summary>
        public string cs_flag { get; set; }
        public string db_no { get; set; }
        public Nullable<System.DateTime> valid_date { get; set; }
        public Nullable<System.DateTime> produce_date { get; set; }
        public string item_barcode { get; set; }
        public string dept_id { get; set; }
        public string com_flag { get; set; }
        public string confirmFlag { get; set; }
        public string audit_status { get; set; }
    }

    /// <summary>
    /// CS 单据明细 (t_im_comb_split_detail)
    /// </summary>
    public partial class CSDetailDTO : BaseSheetDetailDTO
    {
        public string item_barcode { get; set; }
        public Nullable<System.DateTime> produce_date { get; set; }
        public Nullable<decimal> qty { get; set; }
        /// <summary>
        /// Set by CompletePriceInfo to the store's average cost, else the item price, and
        /// multiplied by qty into the line amount.
        /// </summary>
        public Nullable<decimal> price { get; set; }
        public Nullable<System.DateTime> valid_date { get; set; }
        public string memo { get; set; }
        public Nullable<decimal> hide_qty { get; set; }
    }

    /// <summary>
    /// CS 单据列表行
    /// </summary>
    public partial class CSOrderDTO : BaseSheetOrderDTO
    {

    }

    /// <summary>
    /// CS 单据服务
    /// </summary>
    public partial class CSAppService : BaseSheetAppService<CSMasterDTO, CSDetailDTO, CSOrderDTO, t_im_comb_split_master, t_im_comb_split_detail>
    {

    }
}
