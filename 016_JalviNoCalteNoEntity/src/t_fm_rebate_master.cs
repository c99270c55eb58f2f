using System;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 返利单主表
    /// </summary>
    public class t_fm_rebate_master : BaseSheetMaster
    {
        /// <summary>
        /// Starts as "0", so a new sheet carries that status until something assigns it. As a
        /// public field it can also be written directly, and Json.NET writes public fields, so JSON
        /// output holds both _audit_status and audit_status.
        /// </summary>
        public string _audit_status = "0";

        /// <summary>
        /// 返利方案名
        /// </summary>
        public string scheme_name { get; set; }

        /// <summary>
        /// 会计类号 AP 应付 AR 应收
        /// </summary>
        public string acc_type { get; set; }

        /// <summary>
        /// 单据号码 取AP,AR定义
        /// </summary>
        public string voucher_no { get; set; }

        /// <summary>
        /// 入账方向 1：增加  -1：减少
        /// </summary>
        public int? inout_flag { get; set; }

        /// <summary>
        /// 审核状态 0：未审核 1：已审核 2：回退审核
        /// </summary>
        public string approve_flag { get; set; }

        public string confirm_man { get; set; }

        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime? begin_date { get; set; }

        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime? end_date { get; set; }

        /// <summary>
        /// 是否允许内部供应商参与返利计算
        /// </summary>
        public string is_internal { get; set; }

        /// <summary>
        /// 单据金额
        /// </summary>
        [Precision(16, 4)]
        public decimal? sheet_amt { get; set; }

        /// <summary>
        /// 门店编码
        /// </summary>
        public string com_flag { get; set; }

        /// <summary>
        /// 归属门店
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 单据创建日期
        /// </summary>
        public DateTime? create_date { get; set; }

        /// <summary>
        /// 创建门店编码
        /// </summary>
        public string create_branch { get; set; }

        /// <summary>
        /// 创建员编码
        /// </summary>
        public string create_operid { get; set; }

        /// <summary>
        /// 单据状态
        /// </summary>
        public string audit_status
        {
            // Reads the shared field, so the "0" default shows until it is set.
            get { return _audit_status; }
            // Assigning null stores null; the "0" default is not restored.
            set { _audit_status = value; }
        }

        /// <summary>
        /// 返利方式 0现金
        /// </summary>
        public string pay_way { get; set; }

        /// <summary>
        /// 处理状态 0未生成 1已生成 2已删除
        /// </summary>
        public string order_status { get; set; }

        /// <summary>
        /// Nothing here ties this to modified_date; each must be set on its own.
        /// </summary>
        public string modified_id { get; set; }

        public DateTime? modified_date { get; set; }

        /// <summary>
        /// 作业日
        /// </summary>
        public DateTime? work_date { get; set; }
    }
}
