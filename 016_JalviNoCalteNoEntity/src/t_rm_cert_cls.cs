 
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;


namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// t_rm_cert_cls实体类
    /// </summary>
    public class t_rm_cert_cls:BaseEntity
	{

        #region Model

        /// <summary>
        /// 券类编号
        /// </summary>		
        public string cert_clsno { get; set; }

        /// <summary>
        /// 券类名称
        /// </summary>		
        public string cert_clsname { get; set; }

        /// <summary>
        /// 券类型（Y-券本身不允许分类，N-券本身允许分类）
        /// </summary>		
        public string cert_flag { get; set; }

        /// <summary>
        /// 父节点类别编号
        /// </summary>		
        public string cert_parent { get; set; }

        /// <summary>
        /// 是否显示（Y-是，N-否）
        /// </summary>		
        public string display_flag { get; set; }

        /// <summary>
        /// 退货返点比率
        /// </summary>		
        public decimal? return_rate { get; set; }

        /// <summary>
        /// 完任返点比率
        /// </summary>		
        public decimal? comp_rate { get; set; }

        /// <summary>
        /// 记交易标志（Y-记交易，N-不记）
        /// </summary>		
        public string trans_flag { get; set; }

		#endregion Model


	}
}
