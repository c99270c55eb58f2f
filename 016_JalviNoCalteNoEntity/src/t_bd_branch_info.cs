using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_branch_info 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_branch_info : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so the numeric and date fields start null and the
		/// text fields start null.
		/// </summary>
		static t_bd_branch_info()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_branch_info()
		{
		}
		/// <summary>
		/// branch_no
		/// </summary>		
		public string branch_no
		{
			get;
			set;
		}
		/// <summary>
		/// branch_name
		/// </summary>		
		public string branch_name
		{
			get;
			set;
		}
		/// <summary>
		/// branch_man
		/// </summary>		
		public string branch_man
		{
			get;
			set;
		}
		/// <summary>
		/// property
		/// </summary>		
		public string property
		{
			get;
			set;
		}
		/// <summary>
		/// branch_clsno
		/// </summary>		
		public string branch_clsno
		{
			get;
			set;
		}
		/// <summary>
		/// address
		/// </summary>		
		public string address
		{
			get;
			set;
		}
		/// <summary>
		/// zip
		/// </summary>		
		public string zip
		{
			get;
			set;
		}
		/// <summary>
		/// branch_email
		/// </summary>		
		public string branch_email
		{
			get;
			set;
		}
		/// <summary>
		/// branch_tel
		/// </summary>		
		public string branch_tel
		{
			get;
			set;
		}
		/// <summary>
		/// branch_fax
		/// </summary>		
		public string branch_fax
		{
			get;
			set;
		}
		/// <summary>
		/// area
		/// </summary>		
		public decimal? area
		{
			// decimal? and nullable, so null differs from 0.
			get;
			set;
		}
		/// <summary>
		/// display_flag
		/// </summary>		
		public string display_flag
		{
			get;
			set;
		}
		/// <summary>
		/// trade_type
		/// </summary>		
		public string trade_type
		{
			get;
			set;
		}
		/// <summary>
		/// account
		/// </summary>		
		public string account
		{
			get;
			set;
		}
		/// <summary>
		/// indep_bal
		/// </summary>		
		public string indep_bal
		{
			get;
			set;
		}
		/// <summary>
		/// dc_no
		/// </summary>		
		public string dc_no
		{
			get;
			set;
		}
		/// <summary>
		/// com_date_up
		/// </summary>		
		public DateTime? com_date_up
		{
			// Nullable, as are com_date_down and init_date. Each is null when no date is recorded.
			get;
			set;
		}
		/// <summary>
		/// com_date_down
		/// </summary>		
		public DateTime? com_date_down
		{
			get;
			set;
		}
		/// <summary>
		/// com_oper_up
		/// </summary>		
		public string com_oper_up
		{
			get;
			set;
		}
		/// <summary>
		/// com_oper_down
		/// </summary>		
		public string com_oper_down
		{
			get;
			set;
		}
		/// <summary>
		/// pi_limited
		/// </summary>		
		public decimal? pi_limited
		{
			// Nullable, so null differs from 0.
			get;
			set;
		}
		/// <summary>
		/// dec_rate
		/// </summary>		
		public decimal? dec_rate
		{
			// Nullable, as is price_ratio, so null differs from a rate of 0.
			get;
			set;
		}
		/// <summary>
		/// price_ratio
		/// </summary>		
		public decimal? price_ratio
		{
			get;
			set;
		}
		/// <summary>
		/// price_option
		/// </summary>		
		public string price_option
		{
			get;
			set;
		}
		/// <summary>
		/// vip_flag
		/// </summary>		
		public string vip_flag
		{
			// Flags on this record are held as text, and this class does not restrict their
			// values.
			get;
			set;
		}
		/// <summary>
		/// vip_quota
		/// </summary>		
		public decimal? vip_quota
		{
			// Nullable, so null differs from 0.
			get;
			set;
		}
		/// <summary>
		/// vip_type
		/// </summary>		
		public string vip_type
		{
			get;
			set;
		}
		/// <summary>
		/// acc_flag
		/// </summary>		
		public string acc_flag
		{
			get;
			set;
		}
		/// <summary>
		/// query_local_flag
		/// </summary>		
		public string query_local_flag
		{
			get;
			set;
		}
		/// <summary>
		/// operator_flag
		/// </summary>		
		public string operator_flag
		{
			get;
			set;
		}
		/// <summary>
		/// zbtg_flag
		/// </summary>		
		public string zbtg_flag
		{
			get;
			set;
		}
		/// <summary>
		/// com_init
		/// </summary>		
		public string com_init
		{
			get;
			set;
		}
		/// <summary>
		/// init_date
		/// </summary>		
		public DateTime? init_date
		{
			get;
			set;
		}
		/// <summary>
		/// com_grant
		/// </summary>		
		public string com_grant
		{
			get;
			set;
		}
		/// <summary>
		/// sysBranch_no
		/// </summary>		
		public string sysBranch_no
		{
			// C# names are case-sensitive, so sysBranch_no, isSupVisible, IsVipOnly, IsClose and
			// isBranchPay must be written exactly as declared.
			get;
			set;
		}
		/// <summary>
		/// branch_up
		/// </summary>		
		public string branch_up
		{
			get;
			set;
		}
		/// <summary>
		/// ref_branch_no
		/// </summary>		
		public string ref_branch_no
		{
			// Text, the same type as branch_no.
			get;
			set;
		}
		/// <summary>
		/// max_online_count
		/// </summary>		
		public int? max_online_count
		{
			// int?, so null differs from 0.
			get;
			set;
		}
		/// <summary>
		/// isSupVisible
		/// </summary>		
		public string isSupVisible
		{
			get;
			set;
		}
		/// <summary>
		/// memo
		/// </summary>		
		public string memo
		{
			get;
			set;
		}
		/// <summary>
		/// IsVipOnly
		/// </summary>		
		public string IsVipOnly
		{
			get;
			set;
		}
		/// <summary>
		/// IsClose
		/// </summary>		
		public string IsClose
		{
			get;
			set;
		}
		/// <summary>
		/// isBranchPay
		/// </summary>		
		public string isBranchPay
		{
			get;
			set;
		}
		/// <summary>
		/// apply_branch_no
		/// </summary>		
		public string apply_branch_no
		{
			get;
			set;
		}
		/// <summary>
		/// branch_header
		/// </summary>		
		public string branch_header
		{
			get;
			set;
		}
		/// <summary>
		/// auto_selft
		/// </summary>		
		public string auto_selft
		{
			get;
			set;
		}
		/// <summary>
		/// auto_join
		/// </summary>		
		public string auto_join
		{
			get;
			set;
		}
		/// <summary>
		/// net_flag
		/// </summary>		
		public string net_flag
		{
			get;
			set;
		}
	}
}
