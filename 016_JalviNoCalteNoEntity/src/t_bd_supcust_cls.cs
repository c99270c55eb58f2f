using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 供应商、客户类别档案
    /// </summary>
    public class t_bd_supcust_cls : BaseEntity
    {
        /// <summary>
        /// 类别编码
        /// </summary>
        public string supcust_clsno { get; set; }
        /// <summary>
        /// 类别名称
        /// </summary>
        public string supcust_clsname { get; set; }
        /// <summary>
        /// 往来标志 0供应商 1客户类型 2供应商类型
        /// </summary>
        public string supcust_flag { get; set; }
        /// <summary>
        /// 上级类型编码
        /// </summary>
        public string supcust_cls_parent { get; set; }
        /// <summary>
        /// 显示标志 0不显示  1显示
        /// </summary>
        public string supcust_display_flag { get; set; }
        /// <summary>
        /// 备用
        /// </summary>
        public decimal? supcust_comp_rate { get; set; }
    }
}
