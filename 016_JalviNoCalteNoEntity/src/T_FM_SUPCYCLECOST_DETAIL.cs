/*
 * One charge line of a supcyclecost sheet on BaseSheetDetail: charge number, pay type, nullable
 * default amount, a calender string, charge_date as an int, charge type and memo.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using JalviNo.CalteNo.Common.Attributes;
namespace JalviNo.CalteNo.Entity
{
   public class t_fm_supcyclecost_detail:BaseSheetDetail
    {
         public string charge_no { get; set; }
         public string pay_type { get; set; }
         [Precision(16, 4)]
         public decimal? default_amt { get; set; }
         public string calender { get; set; }
         public int charge_date { get; set; }
         public string charge_type { get; set; }
         public string memo { get; set; }
         
    }
}
