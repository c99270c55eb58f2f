/*
 * Pairs a plan number with an item number; the two together form the composite key, so each pair
 * can appear only once.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
         
namespace JalviNo.CalteNo.Entity
{
    public class t_rm_plan_exceptgoods :BaseEntity
    {
        [Key]
        [Column(Order =0)]
        public string plan_no { get; set; }
        [Key]
        [Column(Order =1)]
        public string item_no { get; set; }
    }
}
