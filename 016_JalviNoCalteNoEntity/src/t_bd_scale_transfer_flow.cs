using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 电子秤档案下载流水
    /// </summary>
    public class t_bd_scale_transfer_flow : BaseEntity
    {
        /// <summary>
        /// The database assigns this key on insert. A value set in code before saving is not
        /// written, so read id back after the save instead of assigning it.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public decimal id { get; set; }

        /// <summary>
        /// 电子秤代码
        /// </summary>
        public string scale_code { get; set; }

        /// <summary>
        /// 传输档案类型 0:商品 1:折扣 2:告示 3 节日
        /// </summary>
        public string scale_type { get; set; }

        /// <summary>
        /// 商品号
        /// </summary>
        public string item_no { get; set; }

        /// <summary>
        /// 门店编码
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 下传日期 默认从电子秤信息表中提取
        /// </summary>
        public DateTime oper_date { get; set; }

        /// <summary>
        /// 下载日期
        /// </summary>
        public DateTime? down_date { get; set; }

        /// <summary>
        /// 上传下传标志 0：待上传 1：待下传 2：已下发 3：无数据 4：失败
        /// </summary>
        public string down_flag { get; set; }

        /// <summary>
        /// 参考 EDL004，设计如下； 0.自动换算方式 2.按品种 3.特定按品种 4.按码
        /// </summary>
        public string department_no { get; set; }
    }
}
