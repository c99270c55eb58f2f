/*
 * Defines a filter item by filter_no, with names, a brief description, an int category and
 * sequence, and a memo.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 营销分组条件项目
    ///</summary>
    public class t_vip_marketing_group_items : BaseEntity
    {

        public string filter_no
        {
            get;set;
        }

        public string filter_name
        {
            get;set;
        }

        public string english_name
        {
            get;set;
        }

        public string brief_desc
        {
            get;set;
        }

        public int category
        {
            get;set;
        }

        /// <summary>
        /// sequence is a non-nullable int, so an item saved without it holds 0.
        /// </summary>
        public int sequence
        {
            get;set;
        }

        public string memo
        {
            get;set;
        }

    }
}
