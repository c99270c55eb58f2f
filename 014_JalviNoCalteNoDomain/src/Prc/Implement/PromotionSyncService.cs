/*
 * Syncs promotions to the promotion middle platform on demand through a single repository call,
 * pr_prom_oneclicksync. The outcome is reported as an ExecuteResult: true on success, or false
 * with the exception text on failure.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Prc.Command;
using JalviNo.CalteNo.Domain.Prc.Contract;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.Domain.Prc.Implement
{
    public class PromotionSyncService : IPromotionSyncService
    {
        /// <summary>
        /// 数据库仓储
        /// </summary>
        private EvmetorRepository db;

        public PromotionSyncService()
        {
            // Each service instance creates and keeps its own repository.
            this.db = new EvmetorRepository();
        }

        /// <summary>
        /// 实时同步促销到促销中台
        /// </summary>
        /// <param name="command">同步命令</param>
        /// <returns>执行结果</returns>
        public ExecuteResult Execute(PromotionSyncWithAndroidMidCommand command)
        {
            // The command is only serialized into the debug log; none of its values reach the
            // repository call.
            Logger.Debug(string.Format("同步促销到促销中台:{0}", JsonConvert.SerializeObject(command)));
            try
            {
                db.pr_prom_oneclicksync();
                return ExecuteResult.Excute(true);
            }
            catch (Exception ex)
            {
                // An exception from the repository call is logged and turned into a failed result
                // carrying the full exception text, so the caller gets it as a result rather than
                // a throw.
                Logger.ErrorFormat("同步促销到促销中台失败:{0}", ex.ToString());
                return ExecuteResult.Excute(false, ex.ToString());
            }
        }
    }
}
