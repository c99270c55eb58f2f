using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 供应商、客户地区档案
    /// </summary>
    public class t_bd_supcust_area : BaseEntity
    {
        /// <summary>
        /// 地区类别编码
        /// </summary>
        public string supcust_clsno { get; set; }
        /// <summary>
        /// 地区类别名称
        /// </summary>
        public string supcust_clsname { get; set; }
        /// <summary>
        /// 往来标志 0供应商关系  1客户关系
        /// </summary>
        public string supcust_flag { get; set; }
        /// <summary>
        /// 上级地区编码
        /// </summary>
        public string supcust_cls_parent { get; set; }
        /// <summary>
        /// 显示标志 0不显示  1显示
        /// </summary>
        public string supcust_display_flag { get; set; }
        /// <summary>
        /// 各级换算比例(条码统一结算预留字段)
        /// </summary>
        public decimal? supcust_comp_rate { get; set; }
    }
}
