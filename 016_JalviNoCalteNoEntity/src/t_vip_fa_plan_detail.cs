/*
 * Lists the detail rows of a points discount push plan, one code_no and a nullable push_amt per
 * plan_no.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 积分优惠推送计划明细表
    ///</summary>
    public class t_vip_fa_plan_detail : BaseEntity
    {
        public string plan_no
        {
            get;set;
        }

        public string code_no
        {
            get;set;
        }

        public decimal? push_amt
        {
            get;set;
        }

    }
}
