/*
 * Detail line under BaseSheetDetail holding a fee code, a fee amount, a memo and the com_flag
 * marker.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using JalviNo.CalteNo.Common.Log;
using JalviNo.CalteNo.Common.Attributes;


namespace JalviNo.CalteNo.Entity
{
	public class t_fm_cash_detail : BaseSheetDetail
	{
		public string fee_code { get; set; }
		/// <summary>
		/// Nullable, so a line with no amount stays distinct from a zero one.
		/// </summary>
		public decimal? fee_amount { get; set; }
		public string memo { get; set; }
		/// <summary>
		/// I:内部往来跟踪 E:merge from BrinoRia 
		/// </summary>
		public string com_flag { get; set; }
	}
    
}
