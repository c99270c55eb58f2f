/*
 * Holds the header of a member special-price sheet: a memo, a validity window, the member type,
 * operator, confirm and stop stamps, an approval state, the operating branch, a mode type and
 * three nullable quantity limits. Its sheet_no key shares its name with the sheet_no in the
 * detail, branch and sale-flow rows.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 会员特价单
    ///</summary>
    public class t_rm_vip_speprice_master : BaseEntity
    {
        /// <summary>
        /// There is only one [Key] here, so Column(Order=0) has no second key part to order
        /// against.
        /// </summary>
        [Key]
        [Column(Order=0)]
        public string sheet_no
        {
            get;set;
        }

        public string sheet_memo
        {
            get;set;
        }

        /// <summary>
        /// Non-nullable, so a row built without setting it holds DateTime.MinValue rather than
        /// null; end_date and oper_date behave the same way.
        /// </summary>
        public DateTime begin_date
        {
            get;set;
        }

        public DateTime end_date
        {
            get;set;
        }

        public string vip_type
        {
            get;set;
        }

        public DateTime oper_date
        {
            get;set;
        }

        public string oper_man
        {
            get;set;
        }

        public DateTime? confirm_date
        {
            get;set;
        }

        public string confirm_man
        {
            get;set;
        }

        public DateTime? stop_date
        {
            get;set;
        }

        public string stop_man
        {
            get;set;
        }

        public ApprovalStatus approve_flag
        {
            get;set;
        }

        public string oper_branch
        {
            get;set;
        }

        public string mode_type
        {
            get;set;
        }

        public decimal? total_limit_qty
        {
            get;set;
        }

        public decimal? vip_limit_qty
        {
            get;set;
        }

        public decimal? day_limit_qty
        {
            get;set;
        }

    }
}
