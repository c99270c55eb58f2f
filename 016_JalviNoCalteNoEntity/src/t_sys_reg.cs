/*
 * Holds a decimal flow_id, which starts at 0 until assigned, with var_id and var_value strings.
 */
namespace JalviNo.CalteNo.Entity
{
	public class t_sys_reg : BaseEntity
	{
		/// <summary>REG#3633-标识#38,0</summary>
		public decimal flow_id { get; set; }
		/// <summary>REG#3633-序列号#6</summary>
		public string var_id { get; set; }
		/// <summary>REG#3633-序列值#44</summary>
		public string var_value { get; set; }

	}
}
