/*
 * Links a dm sheet number to one branch number, with no key attribute in this class.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace JalviNo.CalteNo.Entity
{
    public class t_dm_sheet_branch: BaseEntity
    {
        public string sheet_no { get; set; }
        public string branch_no { get; set; }
    }
}
