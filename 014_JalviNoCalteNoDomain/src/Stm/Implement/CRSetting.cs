/*
 * Reads the system setting with id "cr_repeat_item_y" through a system-setting service that the
 * constructor creates, and reports from it whether repeated items are allowed.
 */
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Stm.Contract;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Stm.Implement
{
    public class CRSetting : ICRSetting
    {
        private ISysSettingService _sysSet;

        // Constructors
        public CRSetting()
        {
            _sysSet = new SysSettingService();
        }

        /// <summary>
        ///  调价单明细中是否允许重复商品=1
        /// </summary>
        public bool CRRepeatItemAllowed()
        {
            var sys_cr_repeat_item_allowed_setting = QueryByVarId("cr_repeat_item_y");
            // True only when the setting row exists and its value is exactly "1". A missing row,
            // "0" or " 1" all give false.
            return sys_cr_repeat_item_allowed_setting != null && sys_cr_repeat_item_allowed_setting.sys_var_value == "1";
        }

        // Misc            
        private t_sys_system QueryByVarId(string varId)
        {
            return _sysSet.GetSysteItemByVarId(varId, true);
        }
    }
}
