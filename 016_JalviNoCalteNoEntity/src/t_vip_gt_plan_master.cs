/*
 * Holds a communication plan header on top of CommunicationMaster: the plan_no key, name, text,
 * dates, model and mk numbers, approval, and operator, confirm and stop stamps. It overrides
 * primary_key so the base sees plan_no, and t_vip_gt_plan_detail rows carry the same plan_no name.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 会员沟通计划主表
    ///</summary>
    public class t_vip_gt_plan_master : CommunicationMaster
    {
        /// <summary>
        /// This read-only override returns plan_no each time it is read. It follows any later
        /// change to plan_no and is null while plan_no is unset. With no setter, the key can change
        /// only through plan_no.
        /// </summary>
        public override string primary_key {
            get {
                return plan_no;
            }
        }

        [Column(Order=0),Key]
        public string plan_no
        {
            get;set;
        }

        public string plan_name
        {
            get;set;
        }

        public string talk_content
        {
            get;set;
        }

        public DateTime? begin_date
        {
            get;set;
        }

        public DateTime? end_date
        {
            get;set;
        }

        public DateTime? finish_date
        {
            get;set;
        }

        public string model_no
        {
            get;set;
        }

        public string mk_no
        {
            get;set;
        }

        public string approve_flag
        {
            get;set;
        }

        public DateTime? oper_date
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

    }
}
