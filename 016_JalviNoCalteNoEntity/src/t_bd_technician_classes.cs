using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 技师班次档案表
    /// </summary>
    public class t_bd_technician_classes : BaseEntity
    {
        /// <summary>
        /// 自增键
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public decimal flow_id { get; set; }

        /// <summary>
        /// 技师工号
        /// </summary>
        public string technician_no { get; set; }

        /// <summary>
        /// 周一班次单号
        /// </summary>
        public decimal? we_mon { get; set; }

        /// <summary>
        /// 周二班次单号
        /// </summary>
        public decimal? we_tues { get; set; }

        /// <summary>
        /// 周三班次单号
        /// </summary>
        public decimal? we_wed { get; set; }

        /// <summary>
        /// 周四班次单号
        /// </summary>
        public decimal? we_thur { get; set; }

        /// <summary>
        /// 周五班次单号
        /// </summary>
        public decimal? we_fri { get; set; }

        /// <summary>
        /// 周六班次单号
        /// </summary>
        public decimal? we_sat { get; set; }

        /// <summary>
        /// 周日班次单号
        /// </summary>
        public decimal? we_sun { get; set; }
    }
}
