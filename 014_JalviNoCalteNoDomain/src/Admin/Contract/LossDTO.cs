/*
 * Carries a branch's loss-limit figures: branch code and name, two nullable quantities and a rate
 * held as text.
 */
namespace JalviNo.CalteNo.Domain.Admin.Contract
{
    /// <summary>
    /// 损耗限量
    /// </summary>
    public class LossDTO
    {
        public string branch_no { get; set; }
        public string branch_name { get; set; }

        public decimal? di_qty { get; set; }

        public decimal? jo_qty { get; set; }

        public string jo_rate { get; set; }

    }
}
