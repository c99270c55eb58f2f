/*
 * Links a supcyclecost sheet to one branch, keyed by the pair (sheet_no, branch_no), so each sheet
 * and branch pair can occur once.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
namespace JalviNo.CalteNo.Entity
{
    public class t_fm_supcyclecost_branch :BaseEntity
    {
        [Key]
        [Column(Order =0)]
        public string sheet_no { get; set; }
        [Key]
        [Column(Order = 1)]
        public string branch_no { get; set; }
    }
}
