/*
 * Answers a yes/no setting by looking up a system variable record through a settings service
 * created in the constructor, then checking that record's value.
 */
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Stm.Contract;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Stm.Implement
{
    public class YPSetting : IYPSetting
    {
        private ISysSettingService _sysSet;
        public YPSetting()
        {
            _sysSet = new SysSettingService();
        }

        /// <summary>
        /// 重复项目进订单
        /// </summary>
        /// <returns></returns>
        public bool RepeatItemAllowed()
        {
            //设置变量ID
            // cr_repeat_item_y
            t_sys_system item = QueryByVarId("cr_repeat_item_y");
            // A missing record counts as not allowed, and only the exact string "1" allows, so
            // "true" or " 1" do not.
            return item != null && item.sys_var_value == "1";
        }

        private t_sys_system QueryByVarId(string varId)
        {
            return _sysSet.GetSysteItemByVarId(varId, true);
        }
    }
}
