/*
 * Extends CommunicationDetail with the plan_no, member card_id and talk status of one member's row
 * in a communication plan.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 会员沟通计划明细表
    ///</summary>
    public class t_vip_gt_plan_detail : CommunicationDetail
    {

        public string plan_no
        {
            get;set;
        }

        public string card_id
        {
            get;set;
        }

        public string talk_status
        {
            get;set;
        }

    }
}
