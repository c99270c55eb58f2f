/*
 * Reads sales and cash-remittance settings stored as system-variable records and returns them as
 * typed values. Each integer setting goes through QueryByVarId, which asks the SysSettingService
 * built in the constructor for a t_sys_system row and converts its sys_var_value with
 * SIConverter.TryInt. When no row exists, the method returns the same default it passes to TryInt.
 * The boolean terminal flags instead read a string through GetSystemValByVarId with "0" as the
 * default, and are true only when the value is "1". CashierJKModel only holds data, and no code in
 * this file reads or writes it.
 */
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Rtm.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure;
using EVMETOR.Common;
using JalviNo.CalteNo.Common;
using System;

namespace JalviNo.CalteNo.Domain.Rtm.Implement
{
    /// <summary>
    /// Holds one cashier's remittance figures (expected, paid, other and actual amounts plus a
    /// rate), with every amount nullable; it has no behavior of its own.
    /// </summary>
    public class CashierJKModel
    {
        public string branch_no { get; set; }

        public string cashierId { get; set; }

        public string oper_date { get; set; }

        /// <summary>
        /// 按多少倍交款
        /// </summary>
        public decimal? rate { get; set; }

        public DateTime? hide_oper_date { get; set; }

        public string pay_way { get; set; }

        /// <summary>
        /// 应交金额
        /// </summary>
        public decimal? shouldJKAmt { get; set; }

        /// <summary>
        /// 交款金额
        /// </summary>
        public decimal? pay_amount { get; set; }

        /// <summary>
        /// 其它金额
        /// </summary>
        public decimal? other_amt { get; set; }

        /// <summary>
        /// 实际交款金额
        /// </summary>
        public decimal? hasJkAmt { get; set; }

        public string pay_flag { get; set; }

        public string sell_way { get; set; }
    }

    /// <summary>
    /// 销售工具设置
    /// </summary>
    public class SaleSettingService : ISaleSettingService
    {
        /// <summary>
        /// The single settings source that every query in this class uses; it is assigned once in
        /// the constructor, so each SaleSettingService instance owns its own SysSettingService.
        /// </summary>
        ISysSettingService _sysSet;

        public SaleSettingService()
        {
            _sysSet = new SysSettingService();
        }

        /// <summary>
        /// 交款超过的提醒次数
        /// </summary>
        /// <returns></returns>
        public int JKUpAlert()
        {
            t_sys_system entity = this.QueryByVarId("jk_up_alert");
            // A missing jk_up_alert row gives 0, the same default passed to TryInt.
            if (entity != null)
                return SIConverter.TryInt(entity.sys_var_value, 0);

            return 0;
        }

        /// <summary>
        /// 交款不足的提醒次数
        /// </summary>
        /// <returns></returns>
        public int JKDownAlert()
        {
            t_sys_system entity = this.QueryByVarId("jk_down_alert");
            if (entity != null)
                return SIConverter.TryInt(entity.sys_var_value, 0);

            return 0;
        }

        /// <summary>
        /// 交款允许下限
        /// </summary>
        /// <returns></returns>
        public int JKDownAmt()
        {
            t_sys_system entity = this.QueryByVarId("jk_down_amt");
            // Unlike the alert counts, both lower and upper remittance limits use 1 as their
            // default, in the TryInt call and when the row is absent.
            if (entity != null)
                return SIConverter.TryInt(entity.sys_var_value, 1);

            return 1;
        }

        /// <summary>
        /// 交款允许上限
        /// </summary>
        /// <returns></returns>
        public int JKUpAmt()
        {
            t_sys_system entity = this.QueryByVarId("jk_up_amt");
            if (entity != null)
                return SIConverter.TryInt(entity.sys_var_value, 1);

            return 1;
        }

        /// <summary>
        /// 交款计算方式
        /// </summary>
        /// <returns></returns>
        public int JKAmtFs()
        {
            t_sys_system entity = this.QueryByVarId("jk_amt_fs");
            if (entity != null)
                return SIConverter.TryInt(entity.sys_var_value, 0);

            return 0;
        }

        /// <summary>
        /// 促销员毛利率统计
        /// </summary>
        /// <returns></returns>
        public int RptSalemanProfit()
        {
            t_sys_system entity = this.QueryByVarId("rpt_saleman_profit");
            if (entity != null)
                return SIConverter.TryInt(entity.sys_var_value, 0);

            return 0;
        }
        /// <summary>
        /// 终端是否启用品牌折扣
        /// </summary>
        /// <returns></returns>
        public bool EnabledAndroidProm()
        {
            string paraValue = _sysSet.GetSystemValByVarId("use_Pub_ZKProm", "0", false);
            // string.Equals is ordinal and case-sensitive, so only the exact text "1" enables the
            // flag; values such as "true" or " 1" read as disabled.
            return paraValue.Equals("1");
        }

        /// <summary>
        /// 历史终端是否支持指定促销计划
        /// </summary>
        /// <returns></returns>
        public bool EnabledAndroidPromPlan()
        {
            string paraValue = _sysSet.GetSystemValByVarId("use_Pub_PromIF", "0", false);
            return paraValue.Equals("1");
        }
        /// <summary>
        /// 终端促销促销是否允许单品打折
        /// </summary>
        /// <returns></returns>
        public bool EnabledAndroidDiscountInProm()
        {
            string paraValue = _sysSet.GetSystemValByVarId("pos_cx_ma_sepcitem", "0", false);
            return paraValue.Equals("1");
        }

        /// <summary>
        /// 终端促销促销是否同同一范围只参与一个促销计划
        /// </summary>
        /// <returns></returns>
        public bool EnabledAndroidOnlyOneInSameRange()
        {
            string paraValue = _sysSet.GetSystemValByVarId("pos_one_fgmg", "0", false);
            return paraValue.Equals("1");
        }

        /// <summary>
        /// Same rule as the flags above: pos_cx_num_modify enables this only when it is exactly
        /// "1".
        /// </summary>
        public bool EnabledAndroidModifyQtyWhenSend()
        {
            string paraValue = _sysSet.GetSystemValByVarId("pos_cx_num_modify", "0", false);
            return paraValue.Equals("1");
        }

        private t_sys_system QueryByVarId(string varId)
        {
            // All integer settings come through here with true as the second argument, while the
            // boolean flags call GetSystemValByVarId with false.
            return _sysSet.GetSysteItemByVarId(varId, true);
        }
    }
}
