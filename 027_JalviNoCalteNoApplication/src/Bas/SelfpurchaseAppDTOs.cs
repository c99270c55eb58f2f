/*
 * Plain data carriers for the self-purchase master record and its detail lines, with no checks on
 * any field. The two dates and sup_rate are nullable, and each detail line carries the sp_no of
 * its master.
 */
using System;

namespace JalviNo.CalteNo.Application.Bas
{
    /// <summary>
    /// 自采地头档案主表 (t_bd_selfpurchase_master)
    /// </summary>
    public partial class SelfpurchaseAppDTO
    {
        public string sp_no { get; set; }
        public string sp_memo { get; set; }
        public string supcust_no { get; set; }
        public string approve_flag { get; set; }
        public string branch_no { get; set; }
        public string oper_id { get; set; }
        public DateTime? oper_date { get; set; }
        public string confirm_id { get; set; }
        public DateTime? confirm_date { get; set; }
    }

    /// <summary>
    /// 自采地头档案明细 (t_bd_selfpurchase_detail)
    /// </summary>
    public partial class SelfpurchaseAppDetailDTO
    {
        public string sp_no { get; set; }
        public string item_no { get; set; }
        public decimal? sup_rate { get; set; }
    }
}
