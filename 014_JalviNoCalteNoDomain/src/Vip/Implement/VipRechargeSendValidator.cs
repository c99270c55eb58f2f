/*
 * Decides whether a promotion plan may be applied to a recharge. The recharge row must exist, and
 * the plan must match the recharge's branch and the card's type.
 */
using JalviNo.CalteNo.Domain.Vip.Command;
using JalviNo.CalteNo.Domain.Vip.Contract;
using JalviNo.CalteNo.Infrastructure.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace JalviNo.CalteNo.Domain.Vip.Implement
{
    public class VipRechargeSendValidator : IVipRechargeSendValidator
    {
        private EvmetorRepository db = new EvmetorRepository();

        public bool SendByRechargeRecordValidate(WebChatVipRechargeSendCommand arg)
        {
            var rechargeInfo = db.t_rm_vip_savelist.FirstOrDefault(p => p.flow_no == arg.RechargeFlowNo);
            if (rechargeInfo == null)
            {
                return false;
            }
            StringBuilder sql = new StringBuilder();
            // An empty branch or card skips its filter. A list value of 'ALL' matches everything.
            // Otherwise CHARINDEX does a substring test, so the value only has to appear inside
            // the list.
            sql.Append(@"select 1 from t_rm_vip_saveset 
					where flow_id=@flow_id and (ISNULL(@branch_no,'')='' or branch_no='ALL' or CHARINDEX(@branch_no,branch_no)>0) 
					and (ISNULL(@card_id,'')='' or viptype_list='ALL' 
					or exists (select 1 from t_rm_vip_info with(nolock) where card_id=@card_id and CHARINDEX(card_type,t_rm_vip_saveset.viptype_list)>0))");
            List<System.Data.SqlClient.SqlParameter> pm = new List<System.Data.SqlClient.SqlParameter>();
            // Null values become DBNull, which ISNULL turns into '' and so disables that filter.
            pm.Add(new System.Data.SqlClient.SqlParameter("@branch_no", (object)rechargeInfo.branch_no ?? DBNull.Value));
            pm.Add(new System.Data.SqlClient.SqlParameter("@card_id", (object)rechargeInfo.card_id ?? DBNull.Value));
            pm.Add(new System.Data.SqlClient.SqlParameter("@flow_id", arg.SendPlanId));
            // True when at least one plan row matches.
            int rs = db.Database.SqlQuery<int>(sql.ToString(), pm.ToArray()).Count();
            return rs > 0;
        }
    }
}
