/*
 * Tells whether a card id is present in t_rm_vip_info, using its own repository.
 */
using System.Linq;
using JalviNo.CalteNo.Domain.Vip.Contract;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.Domain.Vip.Implement
{
    /// <summary>
    /// 会员验证 (t_rm_vip_info)
    /// </summary>
    public class VipMemberValidator : IVipMemberValidator
    {
        private readonly EvmetorRepository _rep = new EvmetorRepository();

        /// <summary>
        /// 会员卡内码是否存在
        /// </summary>
        public bool IsExisits(string card_id)
        {
            // An exact, untrimmed match on card_id; the card status is not checked here.
            return _rep.t_rm_vip_info.Any(x => x.card_id == card_id);
        }
    }
}
