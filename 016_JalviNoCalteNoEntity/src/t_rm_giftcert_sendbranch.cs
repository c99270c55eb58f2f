/*
 * Pairs a cert_code string with a branch_no string as one t_rm_giftcert_sendbranch row.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_rm_giftcert_sendbranch:BaseEntity
	{
		 public string cert_code{get;set;}
		 public string branch_no{get;set;}

	}
}
