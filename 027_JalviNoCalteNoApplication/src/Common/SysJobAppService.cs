using System;
using System.Linq;
using System.Threading;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Common.Contract;
using JalviNo.CalteNo.Domain.Common.Implement;
using JalviNo.CalteNo.Domain.Feature.Command;
using JalviNo.CalteNo.Domain.Feature.Implement;
using JalviNo.CalteNo.Domain.Service.Command;
using JalviNo.CalteNo.Domain.Service.Implement;
using JalviNo.CalteNo.Domain.Vip.Command;
using JalviNo.CalteNo.Domain.Vip.Implement;
using JalviNo.CalteNo.Entity.Sys;
using JalviNo.CalteNo.Infrastructure.Repositories;
using Newtonsoft.Json;

namespace JalviNo.CalteNo.Application.Common
{
    /// <summary>
    /// 系统任务: publishes jobs to t_sys_job and consumes them. The consumer runs each waiting job
    /// (job_status 0) with the domain service of its command type (job_type, arg = the command's
    /// JSON) and records the outcome through SystemJobService.NotifySystemJob.
    /// </summary>
    public class SysJobAppService
    {
        /// <summary>
        /// 最多执行次数: a job that failed this often is left alone.
        /// </summary>
        private const int MaxFailTimes = 3;

        public static readonly SysJobAppService Instance = new SysJobAppService();

        private readonly ISystemJobService _jobService = new SystemJobService();
        private Timer _timer;
        private int _running;

        private SysJobAppService()
        {
        }

        /// <summary>
        /// 注册消费者: consumes the waiting jobs now and every 30 seconds.
        /// </summary>
        public void RegisterConsumeService()
        {
            if (_timer == null)
            {
                _timer = new Timer(state => ConsumeJobs(), null, TimeSpan.Zero, TimeSpan.FromSeconds(30));
            }
        }

        /// <summary>
        /// 储值卡反充值: publishes the refund of the PLUS benefits the recharge chargeNo gave, for the
        /// reversing flow flowNo.
        /// </summary>
        public void PulicVipReverseRefundPlus(string flowNo, string chargeNo)
        {
            _jobService.AddSystemJob(new VipPlusRefundCommand(flowNo, chargeNo, true));
            ConsumeJobs();
        }

        /// <summary>
        /// Runs every waiting job once; returns how many ran.
        /// </summary>
        public int ConsumeJobs()
        {
            if (Interlocked.Exchange(ref _running, 1) == 1)
            {
                return 0;
            }
            int count = 0;
            try
            {
                using (EvmetorRepository rep = new EvmetorRepository())
                {
                    var jobs = rep.t_sys_job.Where(j => j.job_status == "0" && j.fail_times < MaxFailTimes)
                        .OrderBy(j => j.flow_id).ToList();
                    foreach (t_sys_job job in jobs)
                    {
                        ExecuteResult result;
                        try
                        {
                            result = Execute(job.job_type, job.arg);
                        }
                        catch (Exception ex)
                        {
                            result = new ExecuteResult(false, ex.Message);
                        }
                        _jobService.NotifySystemJob(job.flow_id, result.Success, result.Message);
                        count++;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("系统任务执行失败", ex);
            }
            finally
            {
                Interlocked.Exchange(ref _running, 0);
            }
            return count;
        }

        private static ExecuteResult Execute(string jobType, string arg)
        {
            switch (jobType)
            {
                case nameof(VipSendAccCommand):
                    return new VipService().SendVipAcc(JsonConvert.DeserializeObject<VipSendAccCommand>(arg));
                case nameof(VipSendGoodsCommand):
                    return new VipGiftGoodService().SendToVip(JsonConvert.DeserializeObject<VipSendGoodsCommand>(arg));
                case nameof(VipCardRechargeSendTimesServiceCommand):
                    return new TimesService().Execute(JsonConvert.DeserializeObject<VipCardRechargeSendTimesServiceCommand>(arg));
                case nameof(VipCardRechargeSendPlusCommand):
                    return new VipPlusService().Execute(JsonConvert.DeserializeObject<VipCardRechargeSendPlusCommand>(arg));
                case nameof(VipCardRechargeSendRebateCommand):
                    return new VipRechargeSendService().SendRebate(JsonConvert.DeserializeObject<VipCardRechargeSendRebateCommand>(arg));
                case nameof(VipPlusRefundCommand):
                    return new VipPlusService().Execute(JsonConvert.DeserializeObject<VipPlusRefundCommand>(arg));
                default:
                    return new ExecuteResult(false, "未知的任务类型: " + jobType);
            }
        }
    }
}
