/*
 * Holds a coupon bag definition: id, name, memo, price, status, a per-member limit, and a points
 * option through acc_flag and accpoint, with the operator and time.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 卡券包主表
    ///</summary>
    public class t_vip_certbags_set : BaseEntity
    {
        public string certbags_id
        {
            get;set;
        }

        public string certbags_name
        {
            get;set;
        }

        public string memo
        {
            get;set;
        }

        public decimal? certbags_price
        {
            get;set;
        }

        public string status
        {
            get;set;
        }

        public DateTime? oper_date
        {
            get;set;
        }

        public string oper_id
        {
            get;set;
        }

        /// <summary>
        /// vip_limit_qty is a nullable int, so a bag can store no limit at all. status and acc_flag
        /// are strings whose values this type leaves open.
        /// </summary>
        public int? vip_limit_qty
        {
            get;set;
        }

        public string acc_flag
        {
            get;set;
        }

        public decimal? accpoint
        {
            get;set;
        }

    }
}
