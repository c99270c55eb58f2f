/*
 * Wraps a SysSettingService that each instance builds for itself, and reads single system setting
 * records from it by variable id through a private lookup.
 */
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Stm.Contract;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Stm.Implement
{
    /// <summary>
    /// 通用设置服务
    /// </summary>
    public class TGSetting : ITGSetting
    {
        private ISysSettingService _sysSet;

        public TGSetting()
        {
            // The service is created here rather than passed in, so callers cannot supply another
            // one.
            this._sysSet = new SysSettingService();   //实例化一个设置对象
        }

        /// <summary>
        /// 查询某项设置
        /// </summary>
        /// <param name="varId">设置项变量</param>
        /// <returns></returns>
        private t_sys_system QueryByVarId(string varId)
        {
            return _sysSet.GetSysteItemByVarId(varId, true);
        }
    }

}
