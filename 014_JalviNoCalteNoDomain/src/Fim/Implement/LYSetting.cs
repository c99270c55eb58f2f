/*
 * Reads the bill_summary_mode system parameter through the system-setting service to tell whether
 * bill summary mode is on.
 */
using JalviNo.CalteNo.Domain.Fim.Contract;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Fim.Implement
{
    /// <summary>
    /// 进退货模块参数设置
    /// </summary>
    public sealed class LYSetting : ILYSetting
    {
        #region 依赖服务

        private ISysSettingService _sysSet;
        #endregion

        #region 构建函数
        public LYSetting()
        {
            _sysSet = new SysSettingService();
        }
        #endregion

        #region 实现接口
        public bool BillSummaryMode()
        {
            t_sys_system setSys = this.QueryByVarId("bill_summary_mode");

            // A missing row counts as off, and only the exact value "1" turns the mode on; " 1" or
            // "true" read as off.
            return null != setSys && setSys.sys_var_value == "1";
        }
        #endregion

        #region 内部方法
        /// <summary>
        /// 查询参数
        /// </summary>
        /// <param name="varId"></param>
        /// <returns></returns>
        private t_sys_system QueryByVarId(string varId)
        {
            return _sysSet.GetSysteItemByVarId(varId, true);
        }
        #endregion
    }
}
