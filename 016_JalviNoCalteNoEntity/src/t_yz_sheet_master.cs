using System;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 云账况单主表
    /// </summary>
    public class t_yz_sheet_master : BaseEntity
    {
        /// <summary>
        /// 云账况单号
        /// </summary>
        public string sheet_no { get; set; }

        /// <summary>
        /// 单据交易号
        /// </summary>
        public string trans_no { get; set; }

        /// <summary>
        /// 产单类型
        /// </summary>
        public string db_no { get; set; }

        /// <summary>
        /// 接收方单据号
        /// </summary>
        public string voucher_no { get; set; }

        /// <summary>
        /// 门店编号
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 买家会员名
        /// </summary>
        public string buyer_id { get; set; }

        /// <summary>
        /// 买家昵称
        /// </summary>
        public string buyer_nick { get; set; }

        /// <summary>
        /// 买家留言
        /// </summary>
        public string buyer_message { get; set; }

        /// <summary>
        /// 收件人姓名
        /// </summary>
        public string receiver_name { get; set; }

        /// <summary>
        /// 收件人地址
        /// </summary>
        public string receiver_address { get; set; }

        /// <summary>
        /// 收件地邮编
        /// </summary>
        public string receiver_zip { get; set; }

        /// <summary>
        /// 收件人手机
        /// </summary>
        public string receiver_mobile { get; set; }

        /// <summary>
        /// 订单，状态
        /// </summary>
        public string status { get; set; }

        /// <summary>
        /// 神马单号
        /// </summary>
        public string feedback { get; set; }


        /// <summary>
        /// 配送方式
        /// </summary>
        public string shipping_type { get; set; }

        /// <summary>
        /// 物流费用
        /// </summary>
        public decimal? post_fee { get; set; }

        /// <summary>
        /// 总收费
        /// </summary>
        public decimal? total_fee { get; set; }

        /// <summary>
        /// 折扣费用
        /// </summary>
        public decimal? discount_fee { get; set; }
        /// <summary>
        /// 实付金额
        /// </summary>
        public decimal? payment { get; set; }
        /// <summary>
        /// 付款时间
        /// </summary>
        public DateTime? pay_time { get; set; }
        /// <summary>
        /// 支付类型
        /// </summary>
        public string pay_type { get; set; }
        /// <summary>
        /// 接单人
        /// </summary>
        public string order_man { get; set; }
        /// <summary>
        /// 发货时间
        /// </summary>
        public DateTime? consign_time { get; set; }
        /// <summary>
        /// 签收时间
        /// </summary>
        public DateTime? sign_time { get; set; }
        /// <summary>
        /// 操作人
        /// </summary>
        public string oper_id { get; set; }
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime? oper_date { get; set; }

        /// <summary>
        /// 门店接收标识
        /// </summary>
        public string branch_flag { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
        /// <summary>
        /// 修改人
        /// </summary>
        public string modified_id { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? modified_date { get; set; }

        /// <summary>
        /// 物流公司编号
        /// </summary>
        public string out_stype { get; set; }

        /// <summary>
        /// 是否物流  0 :是 1：不是
        /// </summary>
        public string is_no_express { get; set; }

        /// <summary>
        /// 物流单号
        /// </summary>
        public string out_sid { get; set; }

        /// <summary>
        /// 其他1
        /// </summary>
        public string other1 { get; set; }
    }
}
