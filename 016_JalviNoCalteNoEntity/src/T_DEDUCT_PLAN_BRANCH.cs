/*
 * Pairs a deduct plan number with a branch number; no key attribute is declared in this class.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace JalviNo.CalteNo.Entity
{
    public class t_deduct_plan_branch:BaseEntity
    {
          public string plan_no {get;set;}
          public string branch_no { get; set; }
    }
}
