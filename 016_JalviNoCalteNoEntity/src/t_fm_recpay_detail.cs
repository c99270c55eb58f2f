/*
 * Detail line under BaseSheetDetail holding a voucher reference, discount, amounts, currency code,
 * generic other, num and chr_selected slots, other_amt and branch_no.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Attributes;
using JalviNo.CalteNo.Common.Log;

namespace JalviNo.CalteNo.Entity
{
	public class t_fm_recpay_detail : BaseSheetDetail
	{
		public string voucher_no { get; set; }
		public decimal? discount { get; set; }
		public decimal? sheet_amt { get; set; }
		public string coin_no { get; set; }
		/// <summary>
		/// sheet_amt and sheet_amt_native sit beside coin_no as separate nullable decimals; nothing
		/// here converts one into the other.
		/// </summary>
		public decimal? sheet_amt_native { get; set; }
		public string other1 { get; set; }
		public string other2 { get; set; }
		public string other3 { get; set; }
		public string chr_selected { get; set; }
		public decimal? num1 { get; set; }
		public decimal? num2 { get; set; }
		
		public decimal? other_amt { get; set; }
		public string branch_no { get; set; }

	}
    
}
