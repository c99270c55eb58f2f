/*
 * Lists the coupons a holiday greeting plan sends, one cert_code and int count per plan_no.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 节日问候计划明细表
    ///</summary>
    public class t_vip_jd_plan_cert : BaseEntity
    {
        /// <summary>
        /// Identity key with Precision(14, 0), filled by the database. send_num is a plain int, so
        /// it defaults to 0.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Precision(14, 0) ]
        public decimal flow_id
        {
            get;set;
        }

        public string plan_no
        {
            get;set;
        }

        public string cert_code
        {
            get;set;
        }

        public int send_num
        {
            get;set;
        }

    }
}
