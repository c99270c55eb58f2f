using System;

using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// t_rm_vip_packageinfo实体类
    /// </summary>
    public class t_rm_vip_packageinfo : BaseEntity
    {
        /// <summary>
        /// Service package definition; its services are t_rm_vip_packageinfo_detail rows.
        /// </summary>
        public t_rm_vip_packageinfo() { }

        #region Model
        /// <summary>
        /// 套餐编码
        /// </summary>		
        public string package_no { get; set; }

        /// <summary>
        /// 套餐ID
        /// </summary>		
        public string package_id { get; set; }

        /// <summary>
        /// 套餐名称
        /// </summary>		
        public string package_name { get; set; }

        /// <summary>
        /// 充值金额
        /// </summary>		
        [Precision(16, 4)]
        public decimal consum_amt { get; set; }

        /// <summary>
        /// 专属顾客
        /// </summary>		
        public string branch_no { get; set; }

        /// <summary>
        /// 停用标志
        /// </summary>		
        public string stop_flag { get; set; }

        /// <summary>
        /// 备注
        /// </summary>		
        public string memo { get; set; }

        /// <summary>
        /// 销售金额
        /// </summary>		
        [Precision(16, 4)]
        public decimal sale_amt { get; set; }

        /// <summary>
        /// 套餐类型(0-按次，1-按时间段)
        /// </summary>		
        public string pack_way { get; set; }

        /// <summary>
        /// 审核标志
        /// </summary>		
        public string approve_flag { get; set; }

        /// <summary>
        /// 累计折扣
        /// </summary>		
        [Precision(16, 4)]
        public decimal rate { get; set; }

        /// <summary>
        /// Stored without a description, as a flow number string.
        /// </summary>
        public string contract_flowno { get; set; }

        /// <summary>
        /// 建档人
        /// </summary>		
        public string oper_id { get; set; }

        /// <summary>
        /// 建档日期
        /// </summary>
        public DateTime? oper_date { get; set; }

        /// <summary>
        /// oper_lastid and oper_lastdate track the last change.
        /// </summary>
        public string oper_lastid { get; set; }

        public DateTime? oper_lastdate { get; set; }

        #endregion Model

    }
}
