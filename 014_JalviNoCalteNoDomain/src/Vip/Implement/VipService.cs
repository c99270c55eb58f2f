/*
 * Member lookups and point gifts on t_rm_vip_info. The card search uses raw SQL over the
 * repository's connection, and the point gift updates the member and writes an acclist row in one
 * SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Vip.Command;
using JalviNo.CalteNo.Domain.Vip.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.Domain.Vip.Implement
{
    /// <summary>
    /// 会员信息与积分赠送 (t_rm_vip_info, t_rm_vip_acclist)
    /// </summary>
    public class VipService : IVipService
    {
        private readonly EvmetorRepository _rep = new EvmetorRepository();

        /// <summary>
        /// 会员是否存在
        /// </summary>
        public bool IsExisits(string vipId)
        {
            // An exact card_id match whatever the status, unlike GetSingleVipCard.
            return _rep.t_rm_vip_info.Any(x => x.card_id == vipId);
        }

        /// <summary>
        /// 取得单一会员
        /// </summary>
        public t_rm_vip_info GetSingleEntity(string vipId)
        {
            // Null when no member has this card_id.
            return _rep.t_rm_vip_info.FirstOrDefault(x => x.card_id == vipId);
        }

        /// <summary>
        /// 按卡内码或卡号取得正常状态的会员卡; 按区域管理时只取本机构(前4位)的会员
        /// </summary>
        public DataTable GetSingleVipCard(string cardId, bool isManageByArea, int vipFlag, string vipAccDctType, string branchNo, string isVipOnly, bool ExistsAreaVipType)
        {
            // One parameter serves both card_id and card_no, so an inner code or a printed card
            // number both match; only status "0" is returned.
            var sql = "select * from t_rm_vip_info where (card_id=@card_id or card_no=@card_id) and card_status='0'";
            var ps = new List<SqlParameter> { new SqlParameter("@card_id", cardId) };
            // The area filter needs at least 4 branch characters; shorter or empty branches search
            // all areas.
            if (isManageByArea && !string.IsNullOrEmpty(branchNo) && branchNo.Length >= 4)
            {
                sql += " and branch_no like @branch_no";
                // A prefix LIKE: branch "0102001" becomes "0102%".
                ps.Add(new SqlParameter("@branch_no", branchNo.Substring(0, 4) + "%"));
            }
            var dt = new DataTable("GetSingleVipCard");
            // The command is disposed after use, and the connection belongs to the repository's
            // context.
            using (var cmd = _rep.Database.Connection.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.Parameters.AddRange(ps.ToArray());
                // The connection is opened only if it is not already open.
                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                using (var reader = cmd.ExecuteReader())
                {
                    dt.Load(reader);
                }
            }
            return dt;
        }

        /// <summary>
        /// 发送VIP积分: 累计积分加上赠送积分, 并记一笔积分流水
        /// </summary>
        public ExecuteResult SendVipAcc(VipSendAccCommand t)
        {
            try
            {
                // The member is looked up by card_id only; a card_no will not match here.
                var vip = _rep.t_rm_vip_info.FirstOrDefault(x => x.card_id == t.CardId);
                if (vip == null)
                {
                    return ExecuteResult.Excute(false, string.Format("会员[{0}]不存在", t.CardId));
                }
                // Zero points count as success with nothing written.
                if (t.SendAcc == 0)
                {
                    return ExecuteResult.Excute(true);
                }
                // A null total counts as 0; for example 100 plus a gift of 20 gives 120.
                vip.acc_num = (vip.acc_num ?? 0) + t.SendAcc;
                // remain_acc is the new total minus dec_num (null as 0): with acc 120 and dec 30
                // it records 90.
                _rep.t_rm_vip_acclist.Add(new t_rm_vip_acclist()
                {
                    card_id = vip.card_id,
                    card_no = vip.card_no,
                    card_type = vip.card_type,
                    branch_no = t.BranchNo,
                    flow_no = t.FlowNo,
                    acc_num = t.SendAcc,
                    remain_acc = vip.acc_num - (vip.dec_num ?? 0),
                    oper_type = "0",
                    oper_des = t.Memo,
                    oper_id = t.OperId,
                    ope_date = t.SendTime,
                    memo = t.Memo
                });
                // The member update and the flow row are saved in one call; success requires at
                // least one affected row.
                return ExecuteResult.Excute(_rep.SaveChanges() > 0);
            }
            catch (Exception e)
            {
                // The full exception is logged, while the caller gets only a generic message.
                Logger.Error(string.Format("赠送会员积分失败:{0}", e.ToString()));
                return ExecuteResult.Excute(false, "赠送积分出现异常错误");
            }
        }
    }
}
