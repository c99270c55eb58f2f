/*
 * Decides whether a value-added function may be used. It reads the function's stored setting
 * through the system settings service, then passes the key's value, that setting and the current
 * login branch to LockOper.ValueAddedFunV2 and returns its verdict. The parameterless overload
 * checks SystemKeyConstants.Vfunc19.
 */
using System.Collections.Generic;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.PublicComponent;

namespace JalviNo.CalteNo.Domain.Vip.Implement
{
    public class AccessAuthorization
    {
        /// <summary>定义访问授权值</summary>
        private ISysSettingService _sysSetting;

        public AccessAuthorization()
        {
            _sysSetting = new SysSettingService();
        }

        /// <summary>
        /// 是否可访问,默认会员模块
        /// </summary>
        /// <returns></returns>
        public bool IsAccessible()
        {
            return IsAccessible(SystemKeyConstants.Vfunc19);
        }

        public bool IsAccessible(KeyValuePair<string, string> key)
        {
            // key.Key names the setting row. A missing or empty value denies access before any
            // branch lookup.
            string oper_days = _sysSetting.GetSystemValByVarId(key.Key, "", true);
            if (string.IsNullOrEmpty(oper_days)) return false;
            string res = string.Empty;

            // If there is no global context or no login branch, "0000" is used, so the call below
            // never gets a null branch.
            string brach_no = GlobalContext.Gvar == null || GlobalContext.Gvar.LoginBranchNo == null ? "0000" : GlobalContext.Gvar.LoginBranchNo;
            bool result = JalviNo.CalteNo.Common.LockOper.ValueAddedFunV2(key.Value, oper_days, brach_no, ref res);
            return result;
        }
    }
}
