/*
 * Lists the coupons of a marketing gift plan, each with a cert_code and a nullable decimal count
 * per plan_no; [Serializable] lets .NET runtime serializers handle instances.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 营销赠送卡券明细表
    ///</summary>
    [System.Serializable]
    public class t_vip_mk_plan_cert : BaseEntity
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
