/*
 * Lists the coupons a baby gift plan sends. Each row carries a plan_no, a time_guid, a cert_code,
 * a send count and pre_day.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 婴儿赠送明细表
    ///</summary>
    public class t_vip_bs_plan_cert : BaseEntity
    {
        /// <summary>
        /// Identity key with Precision(14, 0), filled by the database on insert.
        /// </summary>
        [Precision(14, 0) ]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public decimal flow_id
        {
            get;set;
        }
        /// <summary>
        /// 计划编号
        /// </summary>
        public string plan_no
        {
            get;set;
        }

        public string time_guid
        {
            get;set;
        }

        public string cert_code
        {
            get;set;
        }

        /// <summary>
        /// send_num and pre_day are non-nullable ints, so values left unset are 0.
        /// </summary>
        public int send_num
        {
            get;set;
        }

        public int pre_day
        {
            get;set;
        }
    }
}
