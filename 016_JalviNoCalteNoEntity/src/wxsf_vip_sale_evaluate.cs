using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// wxsf_vip_sale_evaluate
    /// </summary>
    public class wxsf_vip_sale_evaluate
    {
        /// <summary>
        /// id
        /// </summary>
        [Key]
        [Precision(18, 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public decimal id { get; set; }

        /// <summary>
        /// shopid
        /// </summary>
        public string shopid { get; set; }

        /// <summary>
        /// openid
        /// </summary>
        public string openid { get; set; }

        /// <summary>
        /// orderno
        /// </summary>
        public string orderno { get; set; }

        /// <summary>
        /// branch_no
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// order_date
        /// </summary>
        public DateTime? order_date { get; set; }

        /// <summary>
        /// sale_man
        /// </summary>
        public string sale_man { get; set; }

        /// <summary>
        /// adultscontent
        /// </summary>
        public string adultscontent { get; set; }

        /// <summary>
        /// oper_date
        /// </summary>
        public DateTime? oper_date { get; set; }

        /// <summary>
        /// oper_man
        /// </summary>
        public string oper_man { get; set; }

        /// <summary>
        /// doflag
        /// </summary>
        public string doflag { get; set; }

        /// <summary>
        /// opertel
        /// </summary>
        public string opertel { get; set; }

        /// <summary>
        /// score_sve
        /// </summary>
        public int? score_sve { get; set; }

        /// <summary>
        /// score_env
        /// </summary>
        public int? score_env { get; set; }

        /// <summary>
        /// isreply
        /// </summary>
        public string isreply { get; set; }

        /// <summary>
        /// iseval
        /// </summary>
        private string _iseval = "0";
        /// <summary>
        /// A new instance reads "0" here until it is set, so an evaluation created without this
        /// field still has a value. Setting it to null stores null, and the "0" default does not
        /// come back.
        /// </summary>
        public string iseval
        {
            get { return _iseval; }
            // Any string is accepted with no check, so callers must keep to the values the rest of
            // the program compares against.
            set { _iseval = value; }
        }
        

        /// <summary>
        /// memo
        /// </summary>
        public string memo { get; set; }
    }
}
