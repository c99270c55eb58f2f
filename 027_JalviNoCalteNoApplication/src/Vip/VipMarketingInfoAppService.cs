using System.Data.SqlClient;
using System.Linq;
using JalviNo.CalteNo.Application.Core;

namespace JalviNo.CalteNo.Application.Vip
{
    /// <summary>
    /// 会员营销方案: the facts a plan's coupon gifts are checked against (the plan's coupon page).
    /// </summary>
    public class VipMarketingInfoAppService : BaseAppService
    {
        /// <summary>
        /// 已发券数: the coupons of the kind already sent (t_rm_gift_certificate rows of cert_code).
        /// </summary>
        public int QueryGiftCntBySend(string certCode)
        {
            using (var repository = CreateRepository())
            {
                return repository.Database.SqlQuery<int>("select count(1) from t_rm_gift_certificate where cert_code = @cert_code",
                    new SqlParameter("@cert_code", certCode ?? string.Empty)).Single();
            }
        }
    }
}
