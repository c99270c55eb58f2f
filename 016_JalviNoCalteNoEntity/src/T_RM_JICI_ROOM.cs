/*
 * Describes a jici room at a branch: number and name, floor, jici_person and jici_bed as nullable
 * decimals, a lock flag, status and memo, and the operator id and date, which is nullable.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
namespace JalviNo.CalteNo.Entity
{
    public class t_rm_jici_room: BaseEntity
    {
          public string jici_roomno { get; set; }
          public string jici_roomname { get; set; }
          public string branch_no { get; set; }
          public decimal? jici_floorno { get; set; }
          public decimal? jici_person { get; set; }
          public decimal? jici_bed { get; set; }
          public string ch_lockflag { get; set; }
          public string oper_id { get; set; }
          public DateTime? oper_date { get; set; }
          public string status { get; set; }
          public string memo { get; set; }
    }
}
