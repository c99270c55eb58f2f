/*
 * Membership-card check shared by CCValidator and CFValidator. The instance wrapper and
 * CFValidator both call one static method that takes the repository.
 */
using System.Linq;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.Domain.Vip.Implement
{
    public partial class CCValidator
    {
        private bool checkVipCard(string card_id, string oper_id, string branch_no, ref string err)
        {
            // oper_id and branch_no are not used; only the card id is checked.
            return checkVipCard(_rep, card_id, ref err);
        }

        /// <summary>
        /// 会员卡检查 (CCValidator 和 CFValidator 共用): 卡号不为空, 会员存在且卡状态正常("0")
        /// </summary>
        internal static bool checkVipCard(EvmetorRepository rep, string card_id, ref string err)
        {
            // Null, empty and all-space ids are rejected before any query runs.
            if (string.IsNullOrEmpty(card_id) || string.IsNullOrEmpty(card_id.Trim()))
            {
                err = "会员卡为空!";
                return false;
            }
            // The trimmed id is used both for the lookup and in the messages.
            var id = card_id.Trim();
            var vip = rep.t_rm_vip_info.FirstOrDefault(v => v.card_id == id);
            if (vip == null)
            {
                err = string.Format("会员卡[{0}]不存在!", id);
                return false;
            }
            // Any status other than "0" fails, including a null status.
            if (vip.card_status != "0")
            {
                err = string.Format("会员卡[{0}]状态不正常!", id);
                return false;
            }
            return true;
        }
    }
}
