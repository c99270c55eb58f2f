/*
 * Lists the coupons an exchange-coupon plan gives, with a cert_code and a nullable decimal
 * send_num per plan_no.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 免换券计划赠送卡券表
    ///</summary>
    public class t_vip_ls_send_cert : BaseEntity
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
