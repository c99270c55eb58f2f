/*
 * Reads a set of DCM-related switches from the system settings table and turns each into a bool,
 * int or string. Every public method looks up one fixed variable id through QueryByVarId, which
 * calls the settings service created in the constructor. QueryValByVarId adds a fallback value for
 * when the record is missing. Nothing is cached between calls, so each method does a fresh lookup.
 * A boolean switch is on only when its stored value is exactly "1".
 */
namespace JalviNo.CalteNo.Domain.DCM.Implement
{
    using JalviNo.CalteNo.Domain.Admin.Implement;
    using JalviNo.CalteNo.Domain.Admin.Contract;
    using JalviNo.CalteNo.Domain.DCM.Contract;
    using JalviNo.CalteNo.Entity;

    public class MDSetting:IMDSetting
    {
        /// <summary>
        /// The settings service that every lookup goes through. It is set once in the constructor
        /// and never replaced.
        /// </summary>
        private ISysSettingService _sysSet = null;

        public MDSetting()
        {
            this._sysSet = new SysSettingService();
        }

        #region 系统设置

        /// <summary>
        /// 地区经理调出仓库备货功能,1表示启用调拨单备货功能
        /// </summary>
        /// <returns></returns>
        public bool TransApprArea()
        {
            //查询值
            t_sys_system t_Sys = QueryByVarId("trans_appr_area");
            // True only for an existing record whose value is exactly "1". A missing record gives
            // false, and so do "0", " 1" and "true", because the comparison is an exact,
            // case-sensitive string match. The other bool switches below use the same test.
            return (t_Sys != null && t_Sys.sys_var_value == "1");
        }

        /// <summary>
        /// 总部调出仓库备货功能,1表示启用调拨单备货功能
        /// </summary>
        /// <returns></returns>
        public bool TransApprHQ()
        {
            //查询值
            t_sys_system t_Sys = QueryByVarId("trans_appr_hq");
            return (t_Sys != null && t_Sys.sys_var_value == "1");
        }

        /// <summary>
        /// 当前界面库存余额查看授权
        /// </summary>
        /// <returns></returns>
        public bool CurStockDisplay()
        {
            //查询值
            t_sys_system t_Sys = QueryByVarId("my_stock_display");
            return (t_Sys != null && t_Sys.sys_var_value == "1");
        }

        /// <summary>
        /// 查看对方仓库库存余额授权
        /// </summary>
        /// <returns></returns>
        public bool TargetStockDisplay()
        {
            //查询值
            t_sys_system t_Sys = QueryByVarId("other_stock_display");
            return (t_Sys != null && t_Sys.sys_var_value == "1");
        }

        /// <summary>
        /// 发货仓库先出备货
        /// </summary>
        /// <returns></returns>
        public bool InOnlyOne()
        {
            //查询值
            t_sys_system t_Sys = QueryByVarId("trans_sheet_app");
            return (t_Sys != null && t_Sys.sys_var_value == "1");
        }

        /// <summary>
        /// 是否收货退货功能
        /// </summary>
        /// <returns></returns>
        public bool DcmInOut()
        {
            //查询值
            t_sys_system t_Sys = QueryByVarId("dcm_in_out");
            return (t_Sys != null && t_Sys.sys_var_value == "1");
        }

        /// <summary>
        /// 快速收货功能
        /// </summary>
        /// <returns></returns>
        public string DcmFastIn()
        {
            // Returns the stored text unchanged. The value is "0" only when no record exists.
            return QueryValByVarId("dcm_fast_in", "0");
        }

        /// <summary>
        /// 货位库存=0，配送单查询货品是否可以出库
        /// </summary>
        /// <returns></returns>
        public int StockageBoundOut()
        {
            string str = QueryValByVarId("stockage_bound_out", "0");
            int dataInt = 0;
            // TryParse leaves dataInt at 0 on failure. So "2" gives 2, "abc" gives 0, a null
            // stored value gives 0, and a missing record yields the "0" default, which also gives
            // 0.
            int.TryParse(str, out dataInt);
            return dataInt;
        }

        /// <summary>
        /// 内部销售出库单是否只显示小于库存的货品
        /// </summary>
        /// <returns></returns>
        public bool DOSheetISList()
        {
            //查询值
            t_sys_system t_Sys = QueryByVarId("DO_sheet_ISList");
            return (t_Sys != null && t_Sys.sys_var_value == "1");
        }

        /// <summary>
        /// 内部销售出库单是否会员商品价格加载
        /// </summary>
        /// <returns></returns>
        public bool DoSheetVipprice()
        {
            //查询值
            t_sys_system t_Sys = QueryByVarId("do_sheet_vipprice");
            return (t_Sys != null && t_Sys.sys_var_value == "1");
        }

        /// <summary>
        /// 允许录入金额为0为之提醒状态
        /// </summary>
        /// <returns></returns>
        public string PromptZero()
        {
            t_sys_system t_Sys = QueryByVarId("prompt_zero"); //允许录入金额为0为之提醒状态
            if (t_Sys != null)
            {
                // The stored value is passed back as it is, even if it is null or empty. The "0"
                // fallback applies only when the record itself is missing.
                return t_Sys.sys_var_value;
            }
            return "0";
        }
        /// <summary>
        /// 允许录入金额为0为之提醒状态(总部与调出仓的金额之0是/否)
        /// </summary>
        /// <returns></returns>
        public string PromptZeroOnlyHQ()
        {
            t_sys_system t_Sys = QueryByVarId("prompt_zero_OnlyHQ"); //允许录入金额为0为之提醒状态
            if (t_Sys != null)
            {
                // Same rule as PromptZero: an existing record's value is returned unchecked.
                return t_Sys.sys_var_value;
            }
            return "0";
        }

        /// <summary>
        /// 货品批次
        /// </summary>
        /// <returns></returns>
        public bool ItemBatch()
        {
            //查询值
            t_sys_system t_Sys = QueryByVarId("item_batch");
            // Same exact "1" test as the other bool switches.
            return (t_Sys != null && t_Sys.sys_var_value == "1");
        }

        /// <summary>
        /// 无批发价警告
        /// </summary>
        /// <returns></returns>
        public bool NoPriceWarning()
        {
            var txt = QueryValByVarId("no_price_warming","1");
            // Unlike the other bool switches, a missing record defaults to "1". The warning is
            // therefore on unless a record exists holding a value other than "1".
            return txt == "1";
        }

        /// <summary>
        /// 根据VarId查询系统设置对象
        /// </summary>
        /// <param name="varId"></param>
        /// <returns></returns>
        t_sys_system QueryByVarId(string varId)
        {
            // The second argument is passed to the service unchanged. Every setting read in this
            // class ends up at this call.
            return this._sysSet.GetSysteItemByVarId(varId, true);
        }

        /// <summary>
        /// 根据VarId查询系统设置对象的value
        /// </summary>
        /// <param name="varId"></param>
        /// <param name="defVal">默认返回值</param>
        /// <returns></returns>
        string QueryValByVarId(string varId, string defVal = null)
        {
            t_sys_system t_Sys = QueryByVarId(varId);
            // A null or empty default becomes string.Empty. Callers that omit defVal therefore get
            // "" rather than null when the record is missing.
            if (string.IsNullOrEmpty(defVal))
            {
                defVal = string.Empty;
            }
            if (t_Sys != null)
            {
                // A present record wins over the default, even when its value is null or empty.
                return t_Sys.sys_var_value;
            }
            return defVal;
        }
        #endregion 系统设置
    }
}
