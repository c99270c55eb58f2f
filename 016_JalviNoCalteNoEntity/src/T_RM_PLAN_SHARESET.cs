/*
 * Share setting for a plan: the supcust type and number it applies to, and a share type with a
 * non-nullable decimal value.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
namespace JalviNo.CalteNo.Entity
{
    public class t_rm_plan_shareset:BaseEntity
    {
        public string plan_no { get; set; }
        public string supcust_type { get; set; }
        public string supcust_no { get; set; }
        public string share_type { get; set; }
        public decimal share_value { get; set; }
    }
}
