using System;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// t_bd_service_info的实体类
    /// </summary>
    public class t_bd_service_info : BaseEntity
    {
        /// <summary>
        /// 服务项目编码（主键）
        /// </summary>
        public string service_id { get; set; }

        /// <summary>
        /// 服务项目名称
        /// </summary>
        public string service_name { get; set; }

        /// <summary>
        /// 服务项目分组编码
        /// </summary>
        public string group_id { get; set; }

        /// <summary>
        /// 状态（0-正常 1-停用）
        /// </summary>
        public string service_status { get; set; }

        /// <summary>
        /// 图片名称
        /// </summary>
        public string service_pic { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }

        /// <summary>
        /// 建档门店编码
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 建档日期
        /// </summary>
        public DateTime? oper_date { get; set; }
    }
}
