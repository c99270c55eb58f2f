/*
 * Pairs cert_code and branch_no strings with a share_rate value.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_rm_giftcert_usebranch:BaseEntity
	{
		 public string cert_code{get;set;}
		 public string branch_no{get;set;}
		 /// <summary>
		 /// share_rate is a non-nullable decimal and reads 0 when unset.
		 /// </summary>
		 public decimal share_rate{get;set;}
	}
}
