/*
 * Maps a rebate ledger number to a branch number. Unlike most entities in this namespace it has no
 * base class, and rebate_no alone is its key.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{ 
    /// <summary>
    /// t_rm_rebate_branch实体类
    /// </summary>
    public class t_rm_rebate_branch
	{
		#region Model
		public t_rm_rebate_branch(){}
	
		/// <summary>
		/// 返点台帐号
		/// </summary>
        [Key]		
		public string rebate_no { get; set; }
		/// <summary>
		/// 店铺编号
		/// </summary>		
		public string branch_no { get; set; }
		#endregion Model
			
	}
}
