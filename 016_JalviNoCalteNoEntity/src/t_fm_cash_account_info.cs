/*
 * Lookup row pairing account_no with a display name, an owning branch_no and a memo, all plain
 * strings.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_fm_cash_account_info :BaseEntity
	{
		public string account_no { get; set; }
		public string account_name { get; set; }
		public string branch_no { get; set; }
		public string memo { get; set; }
	}
    
}
