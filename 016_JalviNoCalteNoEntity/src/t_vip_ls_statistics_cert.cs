/*
 * Holds only plan_no and cert_code pairs, with no count, unlike t_vip_ls_send_cert, which adds
 * send_num.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 免换券计划赠送卡券表
    ///</summary>
    public class t_vip_ls_statistics_cert : BaseEntity
    {
        public string plan_no
        {
            get;set;
        }

        public string cert_code
        {
            get;set;
        }

    }
}
