/*
 * Entity for a lottery draw setting: shop id, award name, draw mode, fullmoney, start and end
 * times, and num with award_id, with those three repeated in numbered sets up to six. flow_id is a
 * database-generated key of precision 16 and scale 0, and the class holds no logic.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 抽奖内容表t_wx_lottery_draw_info
    /// </summary>
    public class t_wx_lottery_draw_info : BaseEntity
    {
        /// <summary>
        /// 流水号
        /// </summary>
        [Precision(16, 0)]
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]

        public decimal flow_id { get; set; }

        /// <summary>
        /// id is a separate long value kept beside the generated flow_id key.
        /// </summary>
        public long id { get; set; }

        public string shopid { get; set; }

        public string award_name { get; set; }

        /// <summary>
        /// 抽奖方式 1：单笔 2：累计
        /// </summary>
        public int typeflag { get; set; }

        /// <summary>
        /// fullmoney is nullable while num is not, so num defaults to 0 when unset.
        /// </summary>
        public decimal? fullmoney { get; set; }

        /// <summary>
        /// starttime and endtime are non-nullable, so an unset row gets DateTime.MinValue.
        /// </summary>
        public DateTime starttime { get; set; }

        public DateTime endtime { get; set; }

        public decimal num { get; set; }

        /// <summary>
        /// 1：则代表抽奖方式搜索选购卷第一个框输入 2：则代表第二个框输入 3：活动抽奖
        /// </summary>
        public int onlineoroffline { get; set; }

        public long? award_id { get; set; }

        /// <summary>
        /// 1为使用 0 ：为未使用
        /// </summary>
        public string useflag { get; set; }

        /// <summary>
        /// num2 to num6, fullmoney2 to fullmoney6 and award_id2 to award_id6 repeat num, fullmoney
        /// and award_id in five more numbered sets.
        /// </summary>
        public decimal num2 { get; set; }

        public decimal num3 { get; set; }

        public decimal num4 { get; set; }

        public decimal num5 { get; set; }

        public decimal num6 { get; set; }

        public decimal? fullmoney2 { get; set; }

        public decimal? fullmoney3 { get; set; }

        public decimal? fullmoney4 { get; set; }

        public decimal? fullmoney5 { get; set; }

        public decimal? fullmoney6 { get; set; }

        public long? award_id2 { get; set; }

        public long? award_id3 { get; set; }

        public long? award_id4 { get; set; }

        public long? award_id5 { get; set; }

        public long? award_id6 { get; set; }

        /// <summary>
        /// 1为启用  0为不启用
        /// </summary>
        public string is_gf { get; set; }
    }
}
