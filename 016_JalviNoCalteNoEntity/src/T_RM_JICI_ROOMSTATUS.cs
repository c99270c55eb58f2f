/*
 * Ties a jici room at a branch to a card_id for a span from dt_sdate to dt_edate; both ends are
 * nullable, so either may be left open.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace JalviNo.CalteNo.Entity
{
   public class t_rm_jici_roomstatus:BaseEntity
    {
       public string jici_roomno { get; set; }
       public string branch_no { get; set; }
       public string card_id { get; set; }
       public DateTime? dt_sdate { get; set; }
       public DateTime? dt_edate { get; set; }
    }
}
