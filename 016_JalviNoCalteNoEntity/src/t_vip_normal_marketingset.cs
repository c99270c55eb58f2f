using JalviNo.CalteNo.Common.Data;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 普通会员送赠品
    /// </summary>
    public class t_vip_normal_marketingset : BaseEntity
    {
        /// <summary>
        ///卡类型
        /// </summary>
        [Key]
        public string card_type { get; set; }
        /// <summary>
        ///只有是"PLUS会员"才赠送。如会员卡类型是一般会员，那么most_attempt='Y'才赠送
        /// </summary>
        public string only_send_plus { get; set; }
        /// <summary>
        ///New_send=Y、07=代金券里必须选择慢病代金券 
        /// </summary>
        public string New_chk_giftcert { get; set; }
        /// <summary>
        ///New_send=Y 、07=新卡赠送的商品类型
        /// </summary>
        public string New_gift_type { get; set; }
        /// <summary>
        ///New_send=Y 、07=新卡赠送的数量
        /// </summary>
        public decimal? New_send_qty { get; set; }
        /// <summary>
        ///New_send=Y 、07=赠送返利金
        /// </summary>
        public string New_chk_amt { get; set; }
        /// <summary>
        ///New_send=Y 、07=新卡赠送返利金额度
        /// </summary>
        public decimal? New_amt { get; set; }
        /// <summary>
        ///New_send=Y 、07=赠送储蓄金
        /// </summary>
        public string New_chk_acc { get; set; }
        /// <summary>
        ///07=New_send=Y 、07=新卡赠送储蓄金额度
        /// </summary>
        public decimal? New_acc_num { get; set; }
        /// <summary>
        ///07=生日前多少天开始赠送
        /// </summary>
        public decimal? Birth_send_day { get; set; }
        /// <summary>
        ///Birth_send=Y、07=代金券里必须选择慢病代金券
        /// </summary>
        public string Birth_chk_giftcert { get; set; }
        /// <summary>
        ///Birth_send=Y 、07=生日赠送的商品类型
        /// </summary>
        public string Birth_gift_type { get; set; }
        /// <summary>
        ///Birth_send=Y 、07=生日赠送的数量
        /// </summary>
        public decimal? Birth_send_qty { get; set; }
        /// <summary>
        ///Birth_send=Y 、07=生日赠送返利金
        /// </summary>
        public string Birth_chk_amt { get; set; }
        /// <summary>
        ///Birth_send=Y 、07=生日赠送返利额度
        /// </summary>
        public decimal? Birth_amt { get; set; }
        /// <summary>
        ///Birth_send=Y 、07=生日赠送储蓄金
        /// </summary>
        public string Birth_chk_acc { get; set; }
        /// <summary>
        ///Birth_send=Y 、07=生日赠送储蓄金额度
        /// </summary>
        public decimal? Birth_acc_num { get; set; }
        /// <summary>
        ///Recom_send=Y 、07=推荐赠送是否需要代金券
        /// </summary>
        public string Recom_chk_giftcert { get; set; }
        /// <summary>
        ///Recom_send=Y 、07=推荐赠送的商品类型
        /// </summary>
        public string Recom_gift_type { get; set; }
        /// <summary>
        ///Recom_send=Y 、07=推荐赠送的数量
        /// </summary>
        public decimal? Recom_send_qty { get; set; }
        /// <summary>
        ///Recom_send=Y 、07=推荐赠送返利金
        /// </summary>
        public string Recom_chk_amt { get; set; }
        /// <summary>
        ///Recom_send=Y 、07=推荐赠送返利额度
        /// </summary>
        public decimal? Recom_amt { get; set; }
        /// <summary>
        ///Recom_send=Y 、07=推荐赠送储蓄金
        /// </summary>
        public string Recom_chk_acc { get; set; }
        /// <summary>
        ///Recom_send=Y 、07=推荐赠送储蓄金额度
        /// </summary>
        public decimal? Recom_acc_num { get; set; }
        /// <summary>
        ///日期
        /// </summary>
        public DateTime? Oper_date { get; set; }

        /// <summary>
        ///操作员
        /// </summary>
        public string Oper_id { get; set; }
    }
}
