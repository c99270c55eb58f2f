/*
 * Holds per-branch, per-item stock limits min_qty and max_qty with display_flag and place_no. Both
 * limits are nullable, so either may be absent.
 */
namespace JalviNo.CalteNo.Entity
{
	using System;
    
    public class t_im_stock_target : BaseEntity
    {
        public string branch_no { get; set; }
        public string item_no { get; set; }
        public Nullable<decimal> min_qty { get; set; }
        public Nullable<decimal> max_qty { get; set; }
        public string display_flag { get; set; }
        public string place_no { get; set; }
    }
}
