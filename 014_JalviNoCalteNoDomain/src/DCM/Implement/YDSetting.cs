/*
 * Reads order-screen switches from system settings and turns them into booleans or a day count.
 * Each public method asks QueryByVarId for one settings row by its variable id and falls back to a
 * default when no row comes back. Most flags are on only when the stored value equals "1" exactly,
 * with two exceptions: OnlyShowAreaBranch accepts any value starting with "1", and
 * AllowBranchDeliveryHeaderSBuying is inverted. The only shared state is the settings service
 * built in the constructor.
 */
using System;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.DCM.Contract;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.DCM.Implement
{
    /// <summary>
    /// 叮当订单参数配置
    /// </summary>
    public class YDSetting : IYDSetting
    {
        private ISysSettingService _sysSet;

        /// <summary>
        /// The service is created here, so each instance holds its own settings service.
        /// </summary>
        public YDSetting()
        {
            _sysSet = new SysSettingService();
        }

        /// <summary>
        /// 开启则显示库存
        /// </summary>
        /// <returns></returns>
        public bool CurStockDisplay()
        {
            var result = QueryByVarId("my_stock_display");
            if (result != null)
            {
                return result.sys_var_value == "1";
            }
            return false;
        }

        /// <summary>
        /// 目标库存是否显示
        /// </summary>
        /// <returns></returns>
        public bool TargetStockDisplay()
        {
            var result = QueryByVarId("other_stock_display");
            if (result != null)
            {
                return result.sys_var_value == "1";
            }
            return false;
        }

        /// <summary>
        /// 允许修改单据价格
        /// </summary>
        /// <returns></returns>
        public bool ChangeSheetPrice()
        {
            var result = QueryByVarId("change_dysheet_price");
            if (result != null)
            {
                return result.sys_var_value == "1";
            }
            return false;
        }

        /// <summary>
        /// 取配置
        /// </summary>
        /// <param name="varId"></param>
        /// <returns></returns>
        private t_sys_system QueryByVarId(string varId)
        {
            // All lookups pass true as the second argument, so every flag reads settings the same
            // way.
            return _sysSet.GetSysteItemByVarId(varId, true);
        }

        /// <summary>
        /// 查询叮当查询单据的最大历史日期范围
        /// </summary>
        /// <remarks>
        /// 查最近多少天的单据，day范围内的
        /// </remarks>
        /// <returns></returns>
        public int QueryDayRange()
        {
            var result = QueryByVarId("Query_Day");
            if (result != null)
            {
                // The fallback 30 given to TryInt is the same as the default returned below when
                // the row is missing.
                return SIConverter.TryInt(result.sys_var_value, 30);
            }
            return 30;
        }

        /// <summary>
        /// 开启后，叮当分店会自动过滤掉价格区域以外的分店，即不显示
        /// </summary>
        /// <returns></returns>
        public bool OnlyShowAreaBranch()
        {
            var result = QueryByVarId("only_show_areabranch");
            if (result != null)
            {
                // This is a prefix match, so a value such as "10" also turns the filter on, while
                // the other flags would treat "10" as off.
                return result.sys_var_value.StartsWith("1");
            }
            return false;
        }

        /// <summary>
        /// 叮当允许出现实发数量列
        /// </summary>
        /// <returns></returns>
        public bool DYqty()
        {
            var result = QueryByVarId("DYqty");
            if (result != null)
            {
                return result.sys_var_value == "1";
            }
            return false;
        }

        /// <summary>
        /// 允许门店叫停
        /// </summary>
        /// <returns></returns>
        public bool AllowBranchDeliveryHeaderSBuying()
        {
            var result = QueryByVarId("nallow_stopbuying");
            if (result != null)
            {
                // This flag is inverted: a stored "0" allows stopping, any other value forbids it,
                // and a missing row allows it.
                return result.sys_var_value == "0";
            }
            //默认为true
            return true;
        }

        /// <summary>
        /// 大仓计入出库扣减库存
        /// </summary>
        /// <returns></returns>
        public bool DcmInOut()
        {
            var row = QueryByVarId("dcm_in_out");
            // The && stops at a null row, so sys_var_value is read only when a row exists.
            return row != null && row.sys_var_value == "1";
        }
    }
}
