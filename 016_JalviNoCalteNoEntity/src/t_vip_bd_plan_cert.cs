/*
 * Lists the coupons of a birthday plan, one plan_no and cert_code with a nullable decimal send
 * count on each row.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 生日赠送明细表
    ///</summary>
    public class t_vip_bd_plan_cert : BaseEntity
    {
        public string plan_no
        {
            get;set;
        }

        public string cert_code
        {
            get;set;
        }

        public decimal? send_num
        {
            get;set;
        }

    }
}
