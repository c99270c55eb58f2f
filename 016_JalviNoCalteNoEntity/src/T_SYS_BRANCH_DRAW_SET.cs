/*
 * Draw setting for a branch and shop: award id, draw flag and memo.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    public class t_sys_branch_draw_set : BaseEntity
    {
        /// <summary>
        /// Identity key filled in by the database on insert; Entity Framework reads it back after
        /// SaveChanges.
        /// </summary>
        [Key]
        [Precision(16, 0)]        
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Column(Order = 0)]
        public decimal flow_id { get; set; }

        public string branch_no { get; set; }

        public string shopid { get; set; }

        public string award_id { get; set; }

        public string draw_flag { get; set; }

        public string memo { get; set; }
    }
}
