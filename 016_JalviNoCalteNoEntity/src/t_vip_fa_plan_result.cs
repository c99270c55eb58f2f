/*
 * Records one result line of a points discount push plan: the referer and member card, the sale
 * flow, branch, time and item, the quantity and amount, the deduct rate and amount, the plan_no, a
 * calculation date, and a status with its own date and flow number.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 积分优惠推送结果表
    ///</summary>
    public class t_vip_fa_plan_result : BaseEntity
    {
        /// <summary>
        /// This [Key] has no DatabaseGenerated attribute, so flow_id has to be supplied with the
        /// row rather than filled by the database.
        /// </summary>
        [Key]
        public decimal flow_id
        {
            get;set;
        }

        /// <summary>
        /// 推介人
        /// </summary>
        public string referer_id
        {
            get;set;
        }

        public string card_id
        {
            get;set;
        }

        public string flow_no
        {
            get;set;
        }

        public string branch_no
        {
            get;set;
        }

        public DateTime? oper_date
        {
            get;set;
        }

        public string item_no
        {
            get;set;
        }

        public decimal? sale_qty
        {
            get;set;
        }

        public decimal? sale_amt
        {
            get;set;
        }

        /// <summary>
        /// deduct_rate and deduct_amt are both stored as given; nothing here keeps them in line
        /// with sale_amt.
        /// </summary>
        public decimal? deduct_rate
        {
            get;set;
        }

        public decimal? deduct_amt
        {
            get;set;
        }

        public string plan_no
        {
            get;set;
        }

        public DateTime? cal_date
        {
            get;set;
        }

        public string fa_status
        {
            get;set;
        }

        public DateTime? fa_date
        {
            get;set;
        }

        public string fa_flow_no
        {
            get;set;
        }

    }
}
