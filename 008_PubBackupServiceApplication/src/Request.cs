/*
 * Declares two sealed request classes built only from public get/set properties, with no logic of
 * their own. Value-typed properties fall back to their defaults when a caller never sets them, so
 * nullable types mark the fields that can truly be absent.
 */
using System;

namespace PubBackupService.Application
{
    public sealed class VipSavCardSpecRequest
    {
        public string card_id { get; set; }
        public decimal acc_num { get; set; }
        public decimal real_num { get; set; }
        public string check_flag { get; set; }
        public string check_items { get; set; }
        public string savelist_flowno { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value is DateTime.MinValue rather than null.
        /// </summary>
        public DateTime oper_date { get; set; }
        public string value_type { get; set; }
        public string pay_rate { get; set; }
        public string spec_name { get; set; }
        /// <summary>
        /// Nullable, unlike oper_date, so a missing begin or end date stays null.
        /// </summary>
        public DateTime? begin_date { get; set; }
        public DateTime? end_date { get; set; }
    }

    public sealed class VipSavCardRequest
    {
        public string card_id { get; set; }
        public string card_no { get; set; }
        public string branch_no { get; set; }
        public string flow_no { get; set; }
        public string oper_id { get; set; }
        public DateTime oper_date { get; set; }
        public decimal consum_amt { get; set; }
        public decimal remain_amt { get; set; }
        /// <summary>
        /// Nullable, unlike consum_amt and remain_amt, which read as 0 when unset.
        /// </summary>
        public decimal? real_amt { get; set; }
        /// <summary>
        /// An unset value reads as 0.
        /// </summary>
        public int db_flag { get; set; }
        public string oper_type { get; set; }
        public string oper_des { get; set; }
        public string memo { get; set; }
        public string other { get; set; }
        /// <summary>
        /// Nullable, so an absent amount differs from an explicit 0.
        /// </summary>
        public decimal? pay_num { get; set; }
        public string item_no { get; set; }
        public string specsav_flag { get; set; }
    }
}
