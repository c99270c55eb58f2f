/*
 * Hands out the rewards of a recharge promotion plan for one recorded recharge: points, gift
 * goods, times-card counts, Plus benefits and an instalment rebate. SendByRechargeRecord first
 * asks the validator whether the plan applies to the recharge. It then loads the recharge row and
 * the plan row and runs each reward step inside its own try block. A step whose result is not
 * successful has its command handed to the system job service. SendRebate is the last of those
 * steps and writes its rows itself through raw SQL and a stored procedure.
 */
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Common.Contract;
using JalviNo.CalteNo.Domain.Common.Implement;
using JalviNo.CalteNo.Domain.Feature.Command;
using JalviNo.CalteNo.Domain.Feature.Contract;
using JalviNo.CalteNo.Domain.Feature.Implement;
using JalviNo.CalteNo.Domain.Service.Command;
using JalviNo.CalteNo.Domain.Service.Contract;
using JalviNo.CalteNo.Domain.Service.Implement;
using JalviNo.CalteNo.Domain.Vip.Command;
using JalviNo.CalteNo.Domain.Vip.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Entity.Vip;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.PublicComponent;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace JalviNo.CalteNo.Domain.Vip.Implement
{
    public class VipRechargeSendService : IVipRechargeSendService
    {

        private EvmetorRepository db;
        private IVipService vipService;
        private ISystemJobService jobService;
        private IVipRechargeSendValidator vipRechargeSendValidator;
        private IVipGiftGoodService vipGiftGoodService;
        private ITimesService timesService;
        private IVipPlusService vipPlusService;

        /// <summary>
        /// Every collaborator and the repository are created here with new, so each service
        /// instance works with its own repository context.
        /// </summary>
        public VipRechargeSendService()
        {
            db = new EvmetorRepository();
            vipService = new VipService();
            jobService = new SystemJobService();
            vipRechargeSendValidator = new VipRechargeSendValidator();
            vipGiftGoodService = new VipGiftGoodService();
            timesService = new TimesService();
            vipPlusService = new VipPlusService();
        }

        /// <summary>
        /// Returns failure, with a message, only when validation rejects the request. Past that
        /// point the result is always success, so a step that returned a failed result shows up
        /// only as a queued system job.
        /// </summary>
        public ExecuteResult SendByRechargeRecord(WebChatVipRechargeSendCommand arg)
        {
            if (!vipRechargeSendValidator.SendByRechargeRecordValidate(arg))
            {
                return ExecuteResult.Excute(false, "赠送验证不通过");
            }
            // Validation passes only when the recharge row exists and a plan row with this flow_id
            // matched the branch and card filters, so both lookups are expected to find a row.
            t_rm_vip_savelist rechargeInfo = db.t_rm_vip_savelist.FirstOrDefault(p => p.flow_no == arg.RechargeFlowNo);
            t_rm_vip_saveset sendPlanInfo = db.t_rm_vip_saveset.FirstOrDefault(p => p.flow_id == arg.SendPlanId);
            ExecuteResult rs = null;
            //赠送积分
            try
            {
                // Points are send_acc times a factor. The factor is 1 when acc_type is blank or
                // "0", and the recharge amount otherwise. Example: send_acc 2 and acc_type "1"
                // with consum_amt 100 gives 200 points, while acc_type "0" gives 2.
                VipSendAccCommand cmdAcc = new VipSendAccCommand(rechargeInfo.card_id, rechargeInfo.flow_no, sendPlanInfo.send_acc.Value * (string.IsNullOrWhiteSpace(sendPlanInfo.acc_type)
                    || sendPlanInfo.acc_type == "0" ? 1 : rechargeInfo.consum_amt.HasValue ? rechargeInfo.consum_amt.Value : 0), rechargeInfo.consum_amt.HasValue ? rechargeInfo.consum_amt.Value : 0, rechargeInfo.branch_no, rechargeInfo.oper_id, "充值优惠积分赠送");
                rs = vipService.SendVipAcc(cmdAcc);
                if (!rs.Success)
                {
                    // The failed award is not dropped; the same command goes to the system job
                    // service.
                    jobService.AddSystemJob<VipSendAccCommand>(cmdAcc);
                }
            }
            catch { }
            //赠送商品
            try
            {
                VipSendGoodsCommand cmdSendGood;
                // Time type "1", which is also the fallback, makes gift goods valid for
                // sendg_daynum days. Other types use the plan's fixed start and end dates.
                if (SIConverter.TryStr(sendPlanInfo.sendg_timetype, "1").Equals("1"))
                {
                    cmdSendGood = new VipSendGoodsCommand(rechargeInfo.card_id, rechargeInfo.flow_no, sendPlanInfo.sendg_list,
                    rechargeInfo.branch_no, rechargeInfo.oper_id, sendPlanInfo.sendg_daynum);
                }
                else
                {
                    // A fixed window needs both dates; if either is missing, the day count is used
                    // instead.
                    if (sendPlanInfo.sendg_startdate != null && sendPlanInfo.sendg_enddate != null)
                        cmdSendGood = new VipSendGoodsCommand(rechargeInfo.card_id, rechargeInfo.flow_no, sendPlanInfo.sendg_list,
                            rechargeInfo.branch_no, rechargeInfo.oper_id, sendPlanInfo.sendg_startdate.Value, sendPlanInfo.sendg_enddate.Value);
                    else
                        cmdSendGood = new VipSendGoodsCommand(rechargeInfo.card_id, rechargeInfo.flow_no, sendPlanInfo.sendg_list,
                        rechargeInfo.branch_no, rechargeInfo.oper_id, sendPlanInfo.sendg_daynum);
                }
                rs = vipGiftGoodService.SendToVip(cmdSendGood);
                if (!rs.Success)
                {
                    jobService.AddSystemJob<VipSendGoodsCommand>(cmdSendGood);
                }
            }
            catch { }
            //赠送减次活动次数
            try
            {
                // Runs only when the '|'-separated list has at least one non-empty entry. Example:
                // "|" splits to nothing and the step is skipped, while "A|B" gives two entries.
                if (!string.IsNullOrWhiteSpace(sendPlanInfo.sends_list) && sendPlanInfo.sends_list.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Length > 0)
                {
                    VipCardRechargeSendTimesServiceCommand cmd = new VipCardRechargeSendTimesServiceCommand(rechargeInfo.card_id, rechargeInfo.branch_no, rechargeInfo.oper_id, rechargeInfo.flow_no, sendPlanInfo.sends_list);
                    rs = timesService.Execute(cmd);
                    if (!rs.Success)
                    {
                        jobService.AddSystemJob<VipCardRechargeSendTimesServiceCommand>(cmd);
                    }
                }
            }
            catch { }
            //赠送Plus权益
            try
            {
                if (!string.IsNullOrWhiteSpace(sendPlanInfo.sendp_list) && sendPlanInfo.sendp_list.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Length > 0)
                {
                    // The list is split again by the same rule, so the command receives only
                    // non-empty entries, together with the recharge amount (0 when missing).
                    VipCardRechargeSendPlusCommand cmd = new VipCardRechargeSendPlusCommand(rechargeInfo.card_id, rechargeInfo.branch_no, rechargeInfo.oper_id,
                        rechargeInfo.consum_amt.HasValue ? rechargeInfo.consum_amt.Value : 0, rechargeInfo.flow_no, sendPlanInfo.sendp_list.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries));
                    rs = vipPlusService.Execute(cmd);
                    if (!rs.Success)
                    {
                        jobService.AddSystemJob<VipCardRechargeSendPlusCommand>(cmd);
                    }
                }
            }
            catch { }
            //赠送分期返利
            try
            {
                // A rebate is sent when any of these is set: a positive plain amount, a positive
                // special amount, a coupon code or a coupon bag id.
                if ((sendPlanInfo.send_amt > 0 && sendPlanInfo.send_amt != null) || (sendPlanInfo.send_amt_spec > 0 && sendPlanInfo.send_amt_spec != null)
                    || !string.IsNullOrWhiteSpace(sendPlanInfo.Send_Cert_code) || !string.IsNullOrWhiteSpace(sendPlanInfo.send_certbag_id))
                {
                    // The final "1" is the IsOnline flag, which SendRebate passes to the procedure
                    // as @is_online = "1".
                    VipCardRechargeSendRebateCommand cmdSendRebate = new VipCardRechargeSendRebateCommand(rechargeInfo.card_id, rechargeInfo.flow_no, arg.SendPlanId, rechargeInfo.branch_no, rechargeInfo.oper_id, "1");
                    rs = SendRebate(cmdSendRebate);
                    if (!rs.Success)
                    {
                        jobService.AddSystemJob<VipCardRechargeSendRebateCommand>(cmdSendRebate);
                    }
                }
            }
            catch { }

            return ExecuteResult.Excute(true);
        }

        /// <summary>
        /// Both rows are reloaded from the ids in the command, so the method needs nothing from its
        /// caller but the command. The optional spec insert and the procedure call run as one SQL
        /// batch. Any exception is logged and returned as a failed result.
        /// </summary>
        public ExecuteResult SendRebate(VipCardRechargeSendRebateCommand t)
        {
            try
            {
                Logger.Debug("充值优惠赠送分期返利开始");
                t_rm_vip_savelist rechargeInfo = db.t_rm_vip_savelist.FirstOrDefault(p => p.flow_no == t.FlowNo);
                t_rm_vip_saveset sendPlanInfo = db.t_rm_vip_saveset.FirstOrDefault(p => p.flow_id == t.SendPlanFlowId);
                StringBuilder sql = new StringBuilder();
                List<System.Data.SqlClient.SqlParameter> pm = new List<System.Data.SqlClient.SqlParameter>();
                // The spec row is written only when the special amount and count are both positive
                // and the plan has at least one row in t_rm_vip_saveset_spec.
                if (sendPlanInfo.send_amt_spec > 0 && sendPlanInfo.send_amt_spec != null && sendPlanInfo.send_cnt_spec>0 && sendPlanInfo.send_cnt_spec != null
                    && db.t_rm_vip_saveset_spec.Any(p => p.ref_id == sendPlanInfo.flow_id))
                {
                    // Each FOR XML PATH('') subquery joins one column from all spec rows of the
                    // plan, each value followed by a comma, and ends the result with ';'. Example:
                    // two rows with check_flag A and B give "A,B,;", and a null flag adds only
                    // ",".
                    sql.Append(@"
insert into t_rm_vip_specsav (card_id,acc_num,real_num,check_flag,check_items,savelist_flowno,oper_date,value_type,pay_rate,spec_name,begin_date,end_date) 
values (@card_id,0,0,
(select isnull(check_flag,'')+',' from t_rm_vip_saveset_spec where ref_id=@flow_id for xml path(''))+';'
,
(select isnull(check_item_no,'')+',' from t_rm_vip_saveset_spec where ref_id=@flow_id for xml path(''))+';',@flow_no,GETDATE(),'1',
(select CONVERT(varchar(250),pay_rate)+',' from t_rm_vip_saveset_spec where ref_id=@flow_id for xml path(''))+';',@spec_name,NULL,NULL)
");
                }
                // The procedure call is appended after the optional insert, so it runs in every
                // case, with or without spec rows.
                sql.AppendLine(@"exec pr_vip_save_rebate_cert_set @voucher_no=@flow_no,@card_id=@card_id,@send_cnt=@send_cnt,@send_amt=@send_amt,@oper_id=@oper_id,
	@login_branch_no=@branch_no,@send_cert_code=@Send_Cert_code,@send_cert_qty=@Send_cert_perqty,@send_cert_cnt=@Send_cert_cnt,
	@send_certbag_id=@send_certbag_id,@send_certbag_perqty=@send_certbag_perqty,@send_certbag_cnt=@send_certbag_cnt,
	@send_cnt_spec=@send_cnt_spec,@send_amt_spec=@send_amt_spec,@is_online=@is_online");
                pm.Add(new System.Data.SqlClient.SqlParameter("@card_id", rechargeInfo.card_id));
                pm.Add(new System.Data.SqlClient.SqlParameter("@flow_id", sendPlanInfo.flow_id));
                pm.Add(new System.Data.SqlClient.SqlParameter("@flow_no", rechargeInfo.flow_no));
                // Optional plan values are sent as DBNull when null, because a parameter whose
                // value is null would not be passed.
                pm.Add(new System.Data.SqlClient.SqlParameter("@spec_name", (object)sendPlanInfo.spec_name ?? DBNull.Value));
                pm.Add(new System.Data.SqlClient.SqlParameter("@send_cnt", (object)sendPlanInfo.send_cnt ?? DBNull.Value));
                pm.Add(new System.Data.SqlClient.SqlParameter("@send_amt", (object)sendPlanInfo.send_amt ?? DBNull.Value));
                pm.Add(new System.Data.SqlClient.SqlParameter("@oper_id", rechargeInfo.oper_id));
                pm.Add(new System.Data.SqlClient.SqlParameter("@branch_no", rechargeInfo.branch_no));
                pm.Add(new System.Data.SqlClient.SqlParameter("@Send_Cert_code", (object)sendPlanInfo.Send_Cert_code ?? DBNull.Value));
                pm.Add(new System.Data.SqlClient.SqlParameter("@Send_cert_perqty", (object)sendPlanInfo.Send_cert_perqty ?? DBNull.Value));
                pm.Add(new System.Data.SqlClient.SqlParameter("@Send_cert_cnt", (object)sendPlanInfo.Send_cert_cnt ?? DBNull.Value));
                pm.Add(new System.Data.SqlClient.SqlParameter("@send_certbag_id", (object)sendPlanInfo.send_certbag_id ?? DBNull.Value));
                pm.Add(new System.Data.SqlClient.SqlParameter("@send_certbag_perqty", (object)sendPlanInfo.send_certbag_perqty ?? DBNull.Value));
                pm.Add(new System.Data.SqlClient.SqlParameter("@send_certbag_cnt", (object)sendPlanInfo.send_certbag_cnt ?? DBNull.Value));
                pm.Add(new System.Data.SqlClient.SqlParameter("@send_cnt_spec", (object)sendPlanInfo.send_cnt_spec ?? DBNull.Value));
                pm.Add(new System.Data.SqlClient.SqlParameter("@send_amt_spec", (object)sendPlanInfo.send_amt_spec ?? DBNull.Value));
                // Any value other than "1" is sent as "0".
                pm.Add(new System.Data.SqlClient.SqlParameter("@is_online", t.IsOnline == "1" ? "1" : "0"));
                // Success means the batch reported at least one affected row. That count includes
                // the spec insert when it ran.
                int rs = db.Database.ExecuteSqlCommand(sql.ToString(), pm.ToArray());
                return ExecuteResult.Excute(rs > 0);
            }
            catch (Exception ex)
            {
                // The full exception is logged, while the caller gets only a generic message.
                Logger.Error(string.Format("充值优惠赠送分期返利失败:{0}", ex.ToString()));
                return ExecuteResult.Excute(false, "赠送过程出现异常");
            }
        }
    }
}
