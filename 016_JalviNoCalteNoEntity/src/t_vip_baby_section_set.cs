/*
 * Defines named age sections, each with a pregnancy type, a time type, start and end numbers and a
 * memo.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 婴儿月龄设定表
    ///</summary>
    public class t_vip_baby_section_set : BaseEntity
    {
        public string section_id
        {
            get;set;
        }

        public string section_name
        {
            get;set;
        }

        public string preg_type
        {
            get;set;
        }

        public string time_type
        {
            get;set;
        }

        /// <summary>
        /// Both bounds are nullable ints, so either one may be stored as null. This type does not
        /// fix their unit; only time_type sits beside them.
        /// </summary>
        public int? section_start
        {
            get;set;
        }

        public int? section_end
        {
            get;set;
        }

        public string memo
        {
            get;set;
        }

    }
}
