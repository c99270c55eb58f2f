/*
 * Records one sale of a plus scheme to a member card: the card and card type, the scheme, the
 * branch and sale number, the listed and actual amounts, how and by whom it was sold and when, the
 * validity window, and return details. Each amount and date here is nullable, and so is
 * valid_days, so any row may carry null in them.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// t_rm_vip_plusflow实体类
    /// </summary>
    public class t_rm_vip_plusflow : BaseEntity
    {
        #region Model
        /// <summary>
        /// The key is generated by the database on insert, is typed decimal and is tagged
        /// Precision(16, 0).
        /// </summary>
        [DatabaseGeneratedAttribute(DatabaseGeneratedOption.Identity)]
        [Key]
        [Precision(16, 0)]
        public decimal flow_id
        {
            get;
            set;
        }
        /// <summary>
        /// 顾客编码
        /// </summary>		
        public string card_id
        {
            get;
            set;
        }

        /// <summary>
        /// 售卡时作废，同时生成新卡，这是新卡关联旧卡号
        /// </summary>		
        public string card_no
        {
            get;
            set;
        }

        /// <summary>
        /// 客户类型
        /// </summary>		
        public string card_type
        {
            get;
            set;
        }

        /// <summary>
        /// 方案编号
        /// </summary>		
        public string plus_no
        {
            get;
            set;
        }

        /// <summary>
        /// 门店编号
        /// </summary>		
        public string branch_no
        {
            get;
            set;
        }

        /// <summary>
        /// 销售单号
        /// </summary>		
        public string flow_no
        {
            get;
            set;
        }

        /// <summary>
        /// 套餐金额
        /// </summary>		
        public decimal? sale_amt
        {
            // sale_amt and real_amt are both decimal?, and C# lifted arithmetic returns null if
            // either side is null: sale_amt 100 minus a null real_amt gives null, not 100, so
            // default each side with GetValueOrDefault() before doing arithmetic.
            get;
            set;
        }

        /// <summary>
        /// 实售金额
        /// </summary>		
        public decimal? real_amt
        {
            get;
            set;
        }

        /// <summary>
        /// 0-单卡销售，1-团购卡
        /// </summary>		
        public string sell_way
        {
            get;
            set;
        }

        /// <summary>
        /// 销售员
        /// </summary>		
        public string oper_id
        {
            get;
            set;
        }

        /// <summary>
        /// 销售时间
        /// </summary>		
        public DateTime? oper_date
        {
            get;
            set;
        }

        /// <summary>
        /// 营业员
        /// </summary>		
        public string sale_man
        {
            get;
            set;
        }

        /// <summary>
        /// 退卡金额
        /// </summary>		
        public decimal? return_amt
        {
            // return_amt is nullable too, so adding it to real_amt gives null whenever either one
            // is unset unless both are defaulted first.
            get;
            set;
        }

        /// <summary>
        /// 备注
        /// </summary>		
        public string memo
        {
            get;
            set;
        }

        /// <summary>
        /// 佣金计算标记(0-未计算，1-已计算)
        /// </summary>		
        public string com_flag
        {
            // com_flag is a string, so its 0 and 1 values must be compared as text, not as
            // numbers.
            get;
            set;
        }

        /// <summary>
        /// 充值有效天数
        /// </summary>		
        public int? valid_days
        {
            // valid_days, begin_date and end_date are independent nullable fields, and nothing in
            // this class derives one from the others.
            get;
            set;
        }

        /// <summary>
        /// 生效日期
        /// </summary>		
        public DateTime? begin_date
        {
            get;
            set;
        }

        /// <summary>
        /// 有效日期
        /// </summary>		
        public DateTime? end_date
        {
            get;
            set;
        }

        /// <summary>
        /// 退卡时才有值，退卡的销售单号
        /// </summary>		
        public string return_flowno
        {
            get;
            set;
        }

        /// <summary>
        /// 团购单编码
        /// </summary>		
        public string voucher_no
        {
            // voucher_no is a plain string with no key or relation annotation in this class.
            get;
            set;
        }

        #endregion Model

    }
}
