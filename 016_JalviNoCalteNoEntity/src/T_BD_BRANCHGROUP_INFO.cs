/*
 * Entity for a branch group, holding its id, name and memo on top of what BaseEntity supplies.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
 public class t_bd_branchgroup_info:BaseEntity
    {
      public string group_id { get; set; }
      public string group_name { get; set; }
      public string group_memo { get; set; }
    }
}
