using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 返拆单主表
    /// </summary>
    public class t_fm_recpay_ft_master : BaseSheetMaster
    {
        /// <summary>
        /// 应收客户/供应商编码
        /// </summary>
        public string supcust_no { get; set; }
        /// <summary>
        /// 经营门店编码
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 审批标志 0未审 1审核 2审核未过
        /// </summary>
        public string approve_flag { get; set; }
        /// <summary>
        /// 收款方式编码
        /// </summary>
        public string pay_way { get; set; }
        /// <summary>
        /// 实中断
        /// </summary>
        public decimal sheet_amt { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime create_date { get; set; }
        /// <summary>
        /// 审核员
        /// </summary>
        public string confirm_man { get; set; }
        /// <summary>
        /// 处理日期
        /// </summary>
        public DateTime work_date { get; set; }
        /// <summary>
        /// 录入员
        /// </summary>
        public string create_operid { get; set; }
        /// <summary>
        /// 预留 0未审核|1已审核
        /// </summary>
        public string audit_status { get; set; }
    }
}
