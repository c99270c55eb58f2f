/*
 * Per-branch, per-item price extras: a commission flag, memos, dm volume max and min and sale
 * price max and min; each of those is a nullable decimal, so null means no value set.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
namespace JalviNo.CalteNo.Entity
{
    public class t_pc_branch_price_extend : BaseEntity
    {

        public string branch_no { get; set; }
        public string item_no { get; set; }
        public string IsNotCalcCommission { get; set; }
        public string memo { get; set; }
        public decimal? dm_max_vol { get; set; }
        public decimal? dm_min_vol { get; set; }
        public string dm_memo { get; set; }
        public decimal? sale_max_price { get; set; }
        public decimal? sale_min_price { get; set; }
        public string price_memo { get; set; }
    }
}
