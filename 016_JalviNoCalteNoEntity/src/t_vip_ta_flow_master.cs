using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 电访记录
    /// </summary>
    public class t_vip_ta_flow_master : CommunicationMaster
    {        
        /// <summary>
        /// 工单号
        /// </summary>
        [Key]
        [Column(Order = 0)]
        public string sheet_no { get; set; }

        /// <summary>
        /// 销售员
        /// </summary>

        public string sale_id { get; set; }
        

        /// <summary>
        /// 计划编号
        /// </summary>

        public string plan_no { get; set; }

        /// <summary>
        /// 审批标志
        /// </summary>
        public string approve_flag { get; set; }
        /// <summary>
        /// 操作人
        /// </summary>

        public string oper_man { get; set; }

        /// <summary>
        /// 确认日期
        /// </summary>

        public DateTime? confirm_date { get; set; }

        /// <summary>
        /// 确认人
        /// </summary>

        public string confirm_man { get; set; }

        /// <summary>
        /// 主键
        /// </summary>
        public override string primary_key {
            // The base class reads its key through this override, so it must return the same value
            // as the [Key] column sheet_no. If it returned any other field, the key the base class
            // sees would differ from the stored key.
            get { return sheet_no; }
        }
    }
}
