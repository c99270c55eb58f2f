/*
 * Entity for one lottery history row: branch, card, flow number, sale amount and date, then shop
 * id, lottery and award ids, full_money, num, flags and memo, keyed by a database-generated
 * flow_id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 抽奖历史表
    /// </summary>
    public class t_wx_lottery_his : BaseEntity
    {
       
        [Precision(16, 0)]
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public decimal flow_id { get; set; }

        public string branch_no { get; set; }

        public string card_id { get; set; }

        public string flow_no { get; set; }

        public decimal sale_amount { get; set; }

        public DateTime oper_date { get; set; }

        public string shopid { get; set; }

        /// <summary>
        /// lottery_id, award_id, full_money and num are nullable, so they can stay null while
        /// sale_amount and oper_date cannot.
        /// </summary>
        public long? lottery_id { get; set; }

        public long? award_id { get; set; }

        public decimal? full_money { get; set; }

        public int? num { get; set; }

        public string flag { get; set; }

        /// <summary>
        /// 转积分
	    /// </summary>
        public string com_flag { get; set; }

        public string memo { get; set; }
    }
}
