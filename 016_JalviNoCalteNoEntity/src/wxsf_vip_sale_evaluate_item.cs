using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// wxsf_vip_sale_evaluate_item
    /// </summary>
    public class wxsf_vip_sale_evaluate_item
    {
        /// <summary>
        /// id
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Precision(18,0)]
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
        /// item_no
        /// </summary>
        public string item_no { get; set; }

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
        /// score
        /// </summary>
        public int? score { get; set; }

        /// <summary>
        /// isreply
        /// </summary>
        public string isreply { get; set; }

        /// <summary>
        /// memo
        /// </summary>
        public string memo { get; set; }
    }
}
