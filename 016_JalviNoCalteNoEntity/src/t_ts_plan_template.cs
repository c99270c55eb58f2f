/*
 * Holds one template entry of a push plan under its ts_plan_no: a template number and name, a
 * table name and a data URL, with the int sort_no giving the entry's place in the plan.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 推送计划模板
    ///</summary>
    public class t_ts_plan_template : BaseEntity
    {
        /// <summary>
        /// Uses the same identity decimal key as t_ts_plan_info: the database assigns it, so an
        /// insert can leave it at 0.
        /// </summary>
        [Column(Order=0), Key, Precision(16, 0) ]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public decimal flow_id
        {
            get;set;
        }

        public string ts_plan_no
        {
            get;set;
        }

        public string template_no
        {
            get;set;
        }

        public string table_name
        {
            get;set;
        }

        public string template_name
        {
            get;set;
        }

        public string data_url
        {
            get;set;
        }

        public int sort_no
        {
            get;set;
        }

    }
}
