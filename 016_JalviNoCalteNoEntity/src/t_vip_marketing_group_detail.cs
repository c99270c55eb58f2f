/*
 * Stores one filter condition of a marketing group: group_no and filter_no, then from and to
 * bounds as text, number and amount pairs, a value_list and a type string.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 营销分组条件明细档
    ///</summary>
    public class t_vip_marketing_group_detail : BaseEntity
    {
        /// <summary>
        /// Identity decimal key assigned on insert. group_no has the same decimal type as the
        /// flow_id of t_vip_marketing_group_master.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public decimal flow_id
        {
            get;set;
        }

        public decimal group_no
        {
            get;set;
        }

        public string filter_no
        {
            get;set;
        }

        public string value_text_from
        {
            get;set;
        }

        public string value_text_to
        {
            get;set;
        }

        /// <summary>
        /// Read as precision and scale, these four bounds hold up to 12 digits before the point and
        /// 4 after, for example 1234.5678.
        /// </summary>
        [Precision(16, 4) ]
        public decimal? value_num_from
        {
            get;set;
        }

        [Precision(16, 4) ]
        public decimal? value_num_to
        {
            get;set;
        }

        [Precision(16, 4) ]
        public decimal? value_amt_from
        {
            get;set;
        }

        [Precision(16, 4) ]
        public decimal? value_amt_to
        {
            get;set;
        }

        public string value_list
        {
            get;set;
        }

        public string type
        {
            get;set;
        }

    }
}
