/*
 * Defines one timing point of a baby gift plan, keyed by time_guid under a plan_no, with an int
 * day count and a range string.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 婴儿赠送时间明细表
    ///</summary>
    public class t_vip_bs_plan_time : BaseEntity
    {
        [Key]
        public string time_guid
        {
            get;set;
        }

        public string plan_no
        {
            get;set;
        }

        public int birth_days
        {
            get;set;
        }

        public string birth_range
        {
            get;set;
        }

    }
}
