/*
 * Links a member card_id to a tag_id and stores the operator id and time beside the link; every
 * member is a plain auto-property with no logic.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 会员标签明细表
    ///</summary>
    public class t_rm_vip_info_tag : BaseEntity
    {
        public string card_id
        {
            get;set;
        }

        public string tag_id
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
