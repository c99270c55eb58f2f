/*
 * Ties one branch_no to a plan_no of the exchange-coupon plan.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 免换券计划门店
    ///</summary>
    public class t_vip_ls_plan_branch : BaseEntity
    {
        public string plan_no
        {
            get;set;
        }

        public string branch_no
        {
            get;set;
        }

    }
}
