/*
 * Pairs a deduct plan number with a sale_id and a memo; no key attribute is declared in this
 * class.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace JalviNo.CalteNo.Entity
{
    public class t_deduct_plan_saleman:BaseEntity
    {
         public string plan_no{get;set;}
         public string sale_id { get; set; }
         public string memo { get; set; }
    }
}
