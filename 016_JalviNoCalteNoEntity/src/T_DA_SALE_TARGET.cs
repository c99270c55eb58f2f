/*
 * Entity for a sales target: a year_month and code with their plan and time types, a code name,
 * target sale and profit amounts (both nullable), and a memo.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    public class t_da_sale_target : BaseEntity
    {

        public string year_month { get; set; }
        public string code_id { get; set; }
        public string plan_type { get; set; }
        public string time_type { get; set; }
        public string code_name { get; set; }
        public decimal? sale_amt { get; set; }
        public decimal? profit_amt { get; set; }
        public string memo { get; set; }
    }
}
