/*
 * Declares VIP lookups by id, a single-card query and command-driven sending of VIP accounts.
 */
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Vip.Command;
using JalviNo.CalteNo.Entity;
using System.Data;

namespace JalviNo.CalteNo.Domain.Vip.Contract
{
    public interface IVipService
    {
        bool IsExisits(string vipId);
        t_rm_vip_info GetSingleEntity(string vipId);

        /// <summary>
        /// The caller supplies area management, VIP flag, branch and area VIP type context; results
        /// come back as an untyped DataTable.
        /// </summary>
        DataTable GetSingleVipCard(string cardId, bool isManageByArea, int vipFlag, string vipAccDctType, string branchNo, string isVipOnly, bool ExistsAreaVipType);

        /// <summary>
        /// 发送VIP积分/折扣额/电子券
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        ExecuteResult SendVipAcc(VipSendAccCommand t);
    }
}
