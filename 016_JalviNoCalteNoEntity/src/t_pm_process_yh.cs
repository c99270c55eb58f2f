/*
 * Per-branch, per-item row holding yh_qty, mo_qty, reco_qty and ord_qty with a sup_no and memo.
 * Every quantity is nullable, so missing values read null, not 0.
 */
namespace JalviNo.CalteNo.Entity
{
	using System;
    
    public class t_pm_process_yh : BaseEntity
    {
        public string branch_no { get; set; }
        public string item_no { get; set; }
        public Nullable<decimal> yh_qty { get; set; }
        public Nullable<decimal> mo_qty { get; set; }
        public Nullable<decimal> reco_qty { get; set; }
        public string sup_no { get; set; }
        public Nullable<decimal> ord_qty { get; set; }
        public string memo { get; set; }
    }
}
