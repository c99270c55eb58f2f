/*
 * Per-branch, per-register record carrying a byte[] filebody and a memo.
 */
namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// filebody is a byte array, not a string, so any text stored in it is encoded and decoded by
	/// the caller.
	/// </summary>
	public class t_sys_system_branch : BaseEntity
	{
		/// <summary>SYSTEM_BRANCH#3364-分店#2</summary>
		public string branch_no { get; set; }
		/// <summary>SYSTEM_BRANCH#3364-收银机号#20,0</summary>
		public string pos_id { get; set; }
		/// <summary>SYSTEM_BRANCH#3364-文本信息#2147483647,0</summary>
		public byte[] filebody { get; set; }
		/// <summary>SYSTEM_BRANCH#3364-备注#255</summary>
		public string memo { get; set; }

	}
}
