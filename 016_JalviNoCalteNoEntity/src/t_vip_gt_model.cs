/*
 * Holds a communication script template: number, name, memo, talk type, a validity in days, a
 * status string and the script text.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 沟通话术模板
    ///</summary>
    public class t_vip_gt_model : BaseEntity
    {
        public string model_no
        {
            get;set;
        }

        public string model_name
        {
            get;set;
        }

        public string memo
        {
            get;set;
        }

        public string talk_type
        {
            get;set;
        }

        /// <summary>
        /// valid_days is an int?, so a stored null stays distinct from 0.
        /// </summary>
        public int? valid_days
        {
            get;set;
        }

        public string status
        {
            get;set;
        }

        public string talk_content
        {
            get;set;
        }

    }
}
