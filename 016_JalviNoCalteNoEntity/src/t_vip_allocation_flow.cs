/*
 * Logs each move of a member card from an old operator id to a new one, with the operator who made
 * the change and when.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 会员迁移日志表
    ///</summary>
    public class t_vip_allocation_flow : BaseEntity
    {
        /// <summary>
        /// Identity key with Precision(14, 0), so whole numbers of up to 14 digits (at most
        /// 99999999999999), assigned by the database on insert.
        /// </summary>
        [Column(Order=0),Key,Precision(14, 0) ]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public decimal flow_id
        {
            get;set;
        }

        public string card_id
        {
            get;set;
        }

        public string old_oper_id
        {
            get;set;
        }

        public string new_oper_id
        {
            get;set;
        }

        public string oper_id
        {
            get;set;
        }

        public DateTime? oper_date
        {
            get;set;
        }

    }
}
