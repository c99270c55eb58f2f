/*
 * One detail line of a deduct plan, linked by plan_no, with row_id, rule_para, item, class and
 * brand fields, a num_begin to num_end pair, and a dpfm type and number.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
namespace JalviNo.CalteNo.Entity
{
   public class t_deduct_plan_detail:BaseEntity
    {
       /// <summary>
       /// The database assigns this on insert and Entity Framework reads it back after saving.
       /// </summary>
       [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
       [Precision(16, 0)]
       public decimal flow_id { get; set; }
       public int row_id { get; set; }
       public string plan_no { get; set; }
       public string rule_para { get; set; }
       public string item_no { get; set; }
       public string item_clsno { get; set; }
       public string item_brand { get; set; }
       public decimal num_begin { get; set; }
       public decimal num_end { get; set; }
       public string dpfm_type { get; set; }
       [Precision(16,4)]
       public decimal dpfm_num { get; set; }
    }
}
