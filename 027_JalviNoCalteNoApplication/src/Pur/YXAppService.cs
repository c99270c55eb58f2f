/*
 * Data types for the YX sheets, which are kept in the same t_pm_sheet_master and t_pm_sheet_detail
 * tables that the Pur reports read. YXAppService adds nothing of its own. All its behaviour comes
 * from BaseBusinessAppService, bound here to YXMasterDTO for the head, YXDetailDTO for the lines,
 * YXOrderDTO for the list rows, YXItemDTO for choosing items, and the two entity types. The DTOs
 * only add the columns beyond the Base DTO classes they extend.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// YX 单据主表 (t_pm_sheet_master)
    /// </summary>
    public partial class YXMasterDTO : BaseSheetMasterDTO
    {
        public string modified_id { get; set; }
        public Nullable<System.DateTime> modified_date { get; set; }
        public string db_no { get; set; }
        public string d_branch_no { get; set; }
        public string voucher_no { get; set; }
        public string supcust_no { get; set; }
        public string coin_no { get; set; }
        public string pay_way { get; set; }
        public Nullable<System.DateTime> pay_date { get; set; }
        public Nullable<System.DateTime> valid_date { get; set; }
        public Nullable<decimal> order_amt { get; set; }
        public string order_man { get; set; }
        public string acct_flag { get; set; }
        public string com_flag { get; set; }
        public string in_flag { get; set; }
        public string trans_flag { get; set; }
        public Nullable<decimal> order_paid { get; set; }
        public string sale_way { get; set; }
        public Nullable<decimal> paid_amt { get; set; }
        public string audit_status { get; set; }
        /// <summary>
        /// A plain int, unlike the nullable fields around it, so it reads 0 when never set.
        /// </summary>
        public int is_syn { get; set; }
        public string syn_msg { get; set; }
        public string k3_no { get; set; }
    }

    /// <summary>
    /// YX 单据明细 (t_pm_sheet_detail)
    /// </summary>
    public partial class YXDetailDTO : BaseSheetDetailDTO
    {
        public Nullable<decimal> order_qty { get; set; }
        public Nullable<decimal> large_qty { get; set; }
        public Nullable<decimal> send_qty { get; set; }
        public Nullable<decimal> orgi_price { get; set; }
        /// <summary>
        /// The same column that the purchase detail query reports as each line's price.
        /// </summary>
        public Nullable<decimal> valid_price { get; set; }
        public Nullable<decimal> tax { get; set; }
        public Nullable<decimal> sale_price { get; set; }
        public Nullable<decimal> come_num { get; set; }
        public string memo { get; set; }
        public string other1 { get; set; }
        public Nullable<System.DateTime> produce_date { get; set; }
        public Nullable<System.DateTime> valid_date { get; set; }
        public string licence { get; set; }
        public string item_barcode { get; set; }
        /// <summary>
        /// Held as a nullable whole number, while the quantities and prices here are nullable
        /// decimals.
        /// </summary>
        public Nullable<int> package_ratio { get; set; }
        public Nullable<decimal> order_send_qty { get; set; }
    }

    /// <summary>
    /// YX 单据列表行
    /// </summary>
    public partial class YXOrderDTO : BaseSheetOrderDTO
    {

    }

    /// <summary>
    /// YX 商品选择行
    /// </summary>
    public partial class YXItemDTO
    {
        /// <summary>
        /// The only field, so an item choice row carries the item number and nothing else.
        /// </summary>
        public string item_no { get; set; }
    }

    /// <summary>
    /// YX 单据服务
    /// </summary>
    public partial class YXAppService : BaseBusinessAppService<YXMasterDTO, YXDetailDTO, YXOrderDTO, YXItemDTO, t_pm_sheet_master, t_pm_sheet_detail>
    {

    }
}
