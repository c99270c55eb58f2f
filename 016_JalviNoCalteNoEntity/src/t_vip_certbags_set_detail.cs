/*
 * Lists the coupons inside a bag, one certbags_id and cert_code with a nullable decimal count on
 * each row; certbags_id shares its name with t_vip_certbags_set.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 卡券包明细表
    ///</summary>
    public class t_vip_certbags_set_detail : BaseEntity
    {
        public string certbags_id
        {
            get;set;
        }

        public string cert_code
        {
            get;set;
        }

        public decimal? cert_num
        {
            get;set;
        }

    }
}
