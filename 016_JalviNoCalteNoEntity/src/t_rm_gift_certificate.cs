/*
 * Holds one t_rm_gift_certificate record on BaseEntity, with giftcert_no marked as its key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace JalviNo.CalteNo.Entity
{
	public class t_rm_gift_certificate:BaseEntity
    {
		/// <summary>
		/// The constructor gives used_type, send_flowno and plan_no starting values. As a result, a
		/// new instance carries non-null strings in those three properties while every other string
		/// stays null until set.
		/// </summary>
		public t_rm_gift_certificate()
		{
            used_type = "0";
            send_flowno = "";
            plan_no = "";
		}
		/// <summary>
		/// Key marks giftcert_no as the primary key for frameworks that read data annotations. No
		/// DatabaseGenerated attribute is applied, unlike flow_id on t_rm_giftgoodsvip.
		/// </summary>
		[Key]
		 public string giftcert_no{get;set;}
		 public string gift_type{get;set;}
		 public decimal? gift_money{get;set;}
		 public string oper_id{get;set;}
		 public DateTime? oper_date{get;set;}
		 public string status{get;set;}
		 public DateTime? begin_date{get;set;}
		 public DateTime? end_date{get;set;}
		 public string send_branch{get;set;}
		 public string flow_no{get;set;}
		 public string pay_oper{get;set;}
		 public DateTime? pay_date{get;set;}
		 public string pay_branch{get;set;}
		 public string branchlist{get;set;}
		 public string datatype{get;set;}
		 public string datalist{get;set;}
		 public string cert_code{get;set;}
		 public string card_id{get;set;}
		 public string usecard_id{get;set;}
		 public string send_flowno{get;set;}
		 public string plan_no{get;set;}
		 public string used_type{get;set;}
		 public string memo{get;set;}

	}
}
