/*
 * Reads system setting rows by variable id through a settings service created in the constructor,
 * and turns each value into a switch or mode for transfer documents. Boolean switches are true
 * only when the stored value is exactly "1", and a missing row gives false. The area-branch checks
 * instead need a value starting with "1", then read a later slash-separated position.
 */
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.DCM.Contract;

using System;

namespace JalviNo.CalteNo.Domain.DCM.Implement
{
    public class APSetting : IAPSetting
    {
        #region 初始化

        private ISysSettingService _sysSet;

        public APSetting()
        {
            // Each instance builds its own concrete service, so every query below goes through it.
            this._sysSet = new SysSettingService();
        }

        #endregion

        #region 对外方法

        /// <summary>
        /// 调拨单是否需要审批
        /// </summary>
        public bool TransApprArea()
        {
            var sys = QueryByVarId("trans_appr_area");

            if (sys != null && sys.sys_var_value == "1")
                return true;

            return false;
        }


        public bool TransApprHQ()
        {
            var sys = QueryByVarId("trans_appr_hq");

            if (sys != null && sys.sys_var_value == "1")
                return true;

            return false;
        }

        /// <summary>
        /// 门店间是否允许互转
        /// </summary>
        public bool TransferInChainStores()
        {
            var sys = QueryByVarId("trans_in_chainstores");

            if (sys != null && sys.sys_var_value == "1")
                return true;

            return false;
        }

        /// <summary>
        /// 调拨界面的门店模式
        /// </summary>
        public string DcmBranchMode()
        {
            var sys = QueryByVarId("dcm_branch_mode");

            if (sys != null)
                return sys.sys_var_value;

            // With no row, "0" is returned; a row whose value is null is returned as null.
            return "0";
        }
        /// <summary>
        /// 查询条件/门店下拉列表中是否只显示区域中心的门店（不包括区域中心本身）
        /// </summary>
        public bool OnlyShowAreaBranch()
        {
            var sys = QueryByVarId("only_show_areabranch");

            if (sys != null && !string.IsNullOrWhiteSpace(sys.sys_var_value) && sys.sys_var_value.StartsWith("1"))
            {
                // RemoveEmptyEntries drops empty segments, so "1//0/1" becomes three parts and the
                // later positions shift.
                var vallst = sys.sys_var_value.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                // For example, "1/0/0/1" splits into four parts with the fourth "1", giving true;
                // "1/0/0" has only three parts, giving false.
                if (vallst.Length>=4&&vallst[3].Equals("1"))
                    return true;
            }

            return false;
        }
        public bool OnlyShowAreaBranchExceptionZB()
        {
            var sys = QueryByVarId("only_show_areabranch");

            if (sys != null && !string.IsNullOrWhiteSpace(sys.sys_var_value) && sys.sys_var_value.StartsWith("1"))
            {
                var vallst = sys.sys_var_value.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                // This reads the same setting as OnlyShowAreaBranch but needs at least six parts,
                // with the sixth equal to "1".
                if (vallst.Length >= 6 && vallst[5].Equals("1"))
                    return true;
            }

            return false;
        }
        #endregion

        #region 内部方法

        private t_sys_system QueryByVarId(string varId)
        {
            return _sysSet.GetSysteItemByVarId(varId, true);
        }

        #endregion
    }
}
