using System;
using System.Threading;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Core;

namespace JalviNo.CalteNo.WebApi.Timingtask
{
    /// <summary>
    /// 计划任务: started once by the site's Application_Start. Every hour it drops the system
    /// settings (t_sys_system) that SysSettingService and ConfigManager keep in the cache, so
    /// settings changed by the tills or another server are read afresh.
    /// </summary>
    public static class TimingtaskControl
    {
        private static readonly TimeSpan Interval = TimeSpan.FromHours(1);
        private static Timer _timer;

        public static void Start()
        {
            if (_timer == null)
            {
                _timer = new Timer(state => Run(), null, Interval, Interval);
            }
        }

        private static void Run()
        {
            try
            {
                new SysSettingService().ClearAllCache();
                ConfigManager.ClearDBConfigCache();
            }
            catch (Exception ex)
            {
                Logger.Error("计划任务执行失败", ex);
            }
        }
    }
}
