/*
 * Holds a decimal zjm_id and eight string properties, with no logic of its own.
 */
namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// No string property has a default, so each is null until assigned, and zjm_id starts at 0.
	/// </summary>
	public class t_sys_zjm : BaseEntity
	{
		/// <summary>ZJM#3103-</summary>
		public decimal zjm_id { get; set; }
		/// <summary>ZJM#3103-#30</summary>
		public string z { get; set; }
		/// <summary>ZJM#3103-反查#40</summary>
		public string n { get; set; }
		/// <summary>ZJM#3103-五笔简码#50</summary>
		public string wb { get; set; }
		/// <summary>ZJM#3103-拼音#80</summary>
		public string bpy { get; set; }
		/// <summary>ZJM#3103-上行#30</summary>
		public string ss { get; set; }
		/// <summary>ZJM#3103-#30</summary>
		public string j1 { get; set; }
		/// <summary>ZJM#3103-#30</summary>
		public string j2 { get; set; }
		/// <summary>ZJM#3103-五笔号#15</summary>
		public string wbh { get; set; }

	}
}
