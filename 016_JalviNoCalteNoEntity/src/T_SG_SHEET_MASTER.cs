/*
 * Header of an sg sheet: trans number, name and memo, approve flag, begin and end dates, operator,
 * confirm and stop data, branch and memo. Every date here is nullable.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace JalviNo.CalteNo.Entity
{
  public class t_sg_sheet_master:BaseEntity
    {
        /// <summary>
        /// sheet_no is the sole key and has no DatabaseGenerated attribute, so the caller supplies
        /// it before insert.
        /// </summary>
        [Key]
      public string sheet_no { get; set; }
      public string trans_no { get; set; }
      public string sheet_name { get; set; }
      public string sheet_memo { get; set; }
      public string approve_flag { get; set; }
      public DateTime? begin_date { get; set; }
      public DateTime? end_date { get; set; }
      public string oper_id { get; set; }
      public DateTime? oper_date { get; set; }
      public string confirm_man { get; set; }
      public DateTime? work_date { get; set; }
      public string stop_man { get; set; }
      public DateTime? stop_date { get; set; }
      public string branch_no { get; set; }
      public string memo { get; set; }
    }
}
