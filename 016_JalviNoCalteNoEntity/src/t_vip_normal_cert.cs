/*
 * Lists the usual coupons for each card type: card_type, cert_code, a send_type string and a
 * nullable decimal send_num.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 卡类常用优惠券表
    ///</summary>
    public class t_vip_normal_cert : BaseEntity
    {
        public string card_type
        {
            get;set;
        }

        public string cert_code
        {
            get;set;
        }

        public string send_type
        {
            get;set;
        }

        public decimal? send_num
        {
            get;set;
        }

    }
}
