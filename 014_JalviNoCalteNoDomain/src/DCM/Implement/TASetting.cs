/*
 * Answers a sale-to-trial configuration question by reading a system setting through the system
 * settings service and turning its text value into a flag. The private lookup fetches the setting
 * record by code and falls back to a default when the stored value is missing or empty. The public
 * method then compares that text with "1".
 */
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;


namespace JalviNo.CalteNo.Domain.DCM.Implement
{
    /// <summary>
    /// 试用品配置
    /// </summary>
    public class TASetting : Contract.ITASetting
    {
        /// <summary>
        /// 系统配置基础数据业务
        /// </summary>
        private ISysSettingService _sysSet;

        /// <summary>
        /// 构造函数
        /// </summary>
        public TASetting()
        {
            // Each instance creates its own settings service; none is passed in.
            _sysSet = new SysSettingService();
        }
        /// <summary>
        /// 试用转换单提交前检查库存不用审核
        /// </summary>
        /// <returns></returns>
        public bool SaleToTryApprHQ()
        {
            var sysVarValue = this.GetSystemValByVarId("saleToTry_appr_hq", "0");
            // Only the exact text "1" yields true. An absent or empty setting falls back to "0"
            // and yields false, and so would "true" or " 1".
            return sysVarValue == "1" ? true : false;
        }




        /// <summary>根据代号获取系统配置项数据实体</summary>
        /// <param name="varId">系统配置项代号</param>
        /// <returns></returns>
        private t_sys_system GetSystemSettingByVarId(string varId)
        {
            return _sysSet.GetSysteItemByVarId(varId, true);
        }

        /// <summary>在系统配置查找指定配置项代号的配置值</summary>
        /// <param name="varId">配置代号</param>
        /// <param name="defaultVal">默认值</param>
        /// <returns></returns>
        private string GetSystemValByVarId(string varId, string defaultVal = null)
        {
            t_sys_system sys = GetSystemSettingByVarId(varId);
            if (sys != null && !string.IsNullOrEmpty(sys.sys_var_value))
            {
                return sys.sys_var_value;
            }
            else if (!string.IsNullOrEmpty(defaultVal))
            {
                return defaultVal;
            }
            else
            {
                // With neither a stored value nor a non-empty default, callers get an empty string
                // rather than null.
                return string.Empty;
            }
        }
    }

}
