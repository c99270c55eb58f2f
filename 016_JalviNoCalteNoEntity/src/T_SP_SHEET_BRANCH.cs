/*
 * Links an sp sheet number to one branch number; no key attribute is declared here.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
namespace JalviNo.CalteNo.Entity
{
    public class t_sp_sheet_branch : BaseEntity
    {
        public string sheet_no { get; set; }
        public string branch_no { get; set; }
    }
}
