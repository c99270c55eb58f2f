using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 无订货转销售单主表
    /// </summary>
    public class t_wm_sheet_master : BaseBusinessMaster
    {
        /// <summary>
        /// 解定类型
        /// </summary>
        public string db_no { get; set; }

        /// <summary>
        /// 无订转销凭证号
        /// </summary>
        public string voucher_no { get; set; }

        /// <summary>
        /// 往来客户
        /// </summary>
        public string supcust_no { get; set; }

        /// <summary>
        /// 支付方式
        /// </summary>
        public string pay_way { get; set; }

        /// <summary>
        /// 折扣
        /// </summary>
        public decimal? discount { get; set; }

        /// <summary>
        /// 币种18
        /// </summary>
        public string coin_no { get; set; }

        /// <summary>
        /// 配发金额
        /// </summary>
        public decimal? paid_amt { get; set; }

        /// <summary>
        /// 配发折扣率
        /// </summary>
        public decimal? paid_order { get; set; }

        /// <summary>
        /// 定单号/制单人
        /// </summary>
        public string order_man { get; set; }

        /// <summary>
        /// 有效日期
        /// </summary>
        public DateTime? valid_date { get; set; }

        /// <summary>
        /// 缴款日期
        /// </summary>
        public DateTime? pay_date { get; set; }

        /// <summary>
        /// 库存回传
        /// </summary>
        public string trans_flag { get; set; }

        /// <summary>
        /// 账户生成
        /// </summary>
        public string acct_flag { get; set; }

        /// <summary>
        /// 转凭证标志
        /// </summary>
        public string com_flag { get; set; }

        /// <summary>
        /// 修改人
        /// </summary>
        public string modified_id { get; set; }

        /// <summary>
        /// 修改日期
        /// </summary>
        public DateTime? modified_date { get; set; }

        /// <summary>
        /// 用户保留字
        /// </summary>
        public string other { get; set; }

        /// <summary>
        /// 门店类型
        /// </summary>
        public string Company_no { get; set; }

        /// <summary>
        /// 配送单号（抬头）
        /// </summary>
        public string send_no { get; set; }

        /// <summary>
        /// 配送车号（抬头）
        /// </summary>
        public string car_id { get; set; }

        /// <summary>
        /// 配送人员（抬头）
        /// </summary>
        public string send_man { get; set; }
        /// <summary>
        /// 其他1
        /// </summary>
        public string other1 { get; set; }
        /// <summary>
        /// 审批状态 0未审批 1已审批
        /// </summary>
        public string audit_status
        {
            // Returns the backing field, so a newly built sheet reads "0" (unapproved) until
            // something is assigned.
            get { return _audit_status; }
            // Stores whatever is assigned, including null or values other than "0" and "1".
            set { _audit_status = value; }
        }
        /// <summary>
        /// Public field that shares storage with audit_status. Writing either one changes both.
        /// </summary>
        public string _audit_status = "0";
        /// <summary>
        /// 单头的折扣金额
        /// </summary>
        public decimal? dis_amt { get; set; }
    }
}
