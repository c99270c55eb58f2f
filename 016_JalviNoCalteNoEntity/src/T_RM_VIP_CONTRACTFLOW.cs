/*
 * Header of a VIP contract flow: number, title, memo and type, who created it and when, who
 * changed it last and when, and a remark; both dates are nullable.
 */
using System;
using System.ComponentModel.DataAnnotations;
namespace JalviNo.CalteNo.Entity
{
    public class t_rm_vip_contractflow:BaseEntity
    {          
         public string flow_no { get; set; }
         public string flow_title { get; set; }
         public string flow_memo { get; set; }
         public string flow_type { get; set; }
         public string oper_id { get; set; }
         public DateTime? oper_date { get; set; }
         public string oper_lastid { get; set; }
         public DateTime? oper_lastdate { get; set; }
         public string remark { get; set; }

    }
}
