/*
 * Pairs a sheet_no with a branch_no on one row.
 */
namespace JalviNo.CalteNo.Entity
{
    public class t_pc_price_branch_list : BaseEntity
    {
        public string sheet_no { get; set; }
        public string branch_no { get; set; }
    }
}
