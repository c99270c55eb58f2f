using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 电子秤信息表
    /// </summary>
    public class t_bd_scale_info : BaseEntity
    {
        /// <summary>
        /// 电子秤代码
        /// </summary>
        public string scale_code { get; set; }

        /// <summary>
        /// 电子秤描述
        /// </summary>
        public string scale_name { get; set; }

        /// <summary>
        /// 电子秤IP地址
        /// </summary>
        public string ip_addr { get; set; }

        /// <summary>
        /// 电子秤端口
        /// </summary>
        public int port { get; set; }

        /// <summary>
        /// 门店编码
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }

        /// <summary>
        /// 操作员
        /// </summary>
        public string oper_id { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public string status { get; set; }

        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime oper_date { get; set; }
    }
}
