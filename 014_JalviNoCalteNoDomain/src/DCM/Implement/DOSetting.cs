/*
 * Reads delivery-order settings from the system settings table and turns each into a typed value
 * for callers. Nearly every accessor looks up one variable id through QueryByVarId, which calls
 * the settings service in _sysSet. A flag is on only when the stored text is exactly "1", and a
 * missing row reads as off or as a fixed default. QueryValByVarId adds default handling for text
 * settings. The only_show_areabranch setting is a slash-separated list whose positions drive three
 * separate flags. Apart from the service reference, the class keeps nothing between calls, so each
 * accessor queries the service again.
 */
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.DCM.Contract;
using JalviNo.CalteNo.Entity;
using System;

namespace JalviNo.CalteNo.Domain.DCM.Implement
{
    /// <summary>
    /// 出货指令系统设置接口
    /// </summary>
    public class DOSetting : IDOSetting
    {
        /// <summary>
        /// Assigned once in the constructor to a new SysSettingService, so every instance is tied
        /// to that implementation.
        /// </summary>
        private ISysSettingService _sysSet;
        public DOSetting()
        {
            _sysSet = new SysSettingService();
        }
        public bool TransApprArea()
        {
            var item = QueryByVarId("trans_appr_area");
            // The comparison is exact and case-sensitive, so values such as " 1", "01" or "true"
            // all read as false; the other boolean accessors of this shape follow the same rule.
            return item != null && item.sys_var_value == "1";
        }
        public bool AutoRemoveStockOut()
        {
            var item = QueryByVarId("do_remove_stockout");
            return item != null && item.sys_var_value == "1";
        }
        public bool AutoRemoveStockOutZero()
        {
            var item = QueryByVarId("do_remove_stockout_zero");
            return item != null && item.sys_var_value == "1";
        }
        public bool TransApprHQ()
        {
            var item = QueryByVarId("trans_appr_hq");
            return item != null && item.sys_var_value == "1";
        }

        public bool CurStockDisplay()
        {
            var item = QueryByVarId("my_stock_display");
            return item != null && item.sys_var_value == "1";
        }
        public bool TargetStockDisplay()
        {
            var item = QueryByVarId("other_stock_display");
            return item != null && item.sys_var_value == "1";
        }
        public bool InOnlyOne()
        {
            var item = QueryByVarId("trans_sheet_app");
            return item != null && item.sys_var_value == "1";
        }
        public bool TransOutBySend()
        {
            var item = QueryByVarId("trans_out_by_send");
            return item != null && item.sys_var_value == "1";
        }
        public bool TransOutBySheet()
        {
            var item = QueryByVarId("trans_out_by_sheet");
            return item != null && item.sys_var_value == "1";
        }
        public bool DcmInOut()
        {
            var item = QueryByVarId("dcm_in_out");
            return item != null && item.sys_var_value == "1";
        }
        public string DcmFastIn()
        {
            // Returns the raw setting text; "0" is used only when no row exists, and a stored
            // value is passed through unchanged.
            return QueryValByVarId("dcm_fast_in", "0");
        }
        public int StockageBoundOut()
        {
            // The text is parsed as an integer, and a failed parse leaves val at 0. For example,
            // "12" gives 12 while "abc" gives 0, the same as a missing row.
            var value = QueryValByVarId("stockage_bound_out", "0");
            var val = 0;
            int.TryParse(value, out val);
            return val;
        }
        public bool DOSheetISList()
        {
            var item = QueryByVarId("DO_sheet_ISList");
            return item != null && item.sys_var_value == "1";
        }
        public bool DoSheetVipprice()
        {
            var item = QueryByVarId("do_sheet_vipprice");
            return item != null && item.sys_var_value == "1";
        }
        public string PromptZero()
        {
            var item = QueryByVarId("prompt_zero");
            // Unlike the boolean accessors, this returns the stored text as is, so callers may see
            // values other than "0" or "1".
            return item != null ? item.sys_var_value : "0";
        }
        public string PromptZeroOnlyHQ()
        {
            var item = QueryByVarId("prompt_zero_OnlyHQ");
            return item != null ? item.sys_var_value : "0";
        }
        public bool DySheetOne()
        {
            var item = QueryByVarId("dy_sheet_one");
            return item != null && item.sys_var_value == "1";
        }
        public bool PISheetOne()
        {
            var item = QueryByVarId("do_use_pi_onlyone");
            return item != null && item.sys_var_value == "1";
        }
        public bool DOUseDI()
        {
            var item = QueryByVarId("do_use_di");
            return item != null && item.sys_var_value == "1";
        }
        public bool SecondAllocate()
        {
            var item = QueryByVarId("second_allocate");
            return item != null && item.sys_var_value == "1";
        }
        public bool ItemBatch()
        {
            var item = QueryByVarId("item_batch");
            return item != null && item.sys_var_value == "1";
        }
        public bool NoPriceWarning()
        {
            // The default here is "1", so a missing row turns this warning on, the reverse of most
            // flags in this class.
            return QueryValByVarId("no_price_warming", "1") == "1";
        }
        #region 通用
        private t_sys_system QueryByVarId(string varId)
        {
            return _sysSet.GetSysteItemByVarId(varId, true);
        }
        /// <summary>
        /// The default applies only when the row is missing; if a row exists, its sys_var_value is
        /// returned even when it is empty or null.
        /// </summary>
        private string QueryValByVarId(string varId, string defVal=null)
        {
            var item = QueryByVarId(varId);
            // A null or empty default becomes string.Empty, so a missing row never produces null
            // from this method.
            if (string.IsNullOrEmpty(defVal))
                defVal = string.Empty;
            return item != null ? item.sys_var_value : defVal;
        }
        #endregion

        //出库操作
        public bool DoCheck()
        {
            // Going through QueryValByVarId with default "0" gives the same result as the
            // null-check pattern: no row means false.
            return QueryValByVarId("do_check", "0") == "1";
        }

        public bool DoCheckOnly()
        {
            return QueryValByVarId("do_check_only", "0") == "1";
        }

        public bool AutoCalcPrice()
        {
            var item = QueryByVarId("do_auto_calc_price");
            return item != null && item.sys_var_value == "1";
        }
        public bool DoAlertDy()
        {
            var item = QueryByVarId("do_alert_dy");
            return item != null && item.sys_var_value == "1";
        }

        public bool TransferInChainStores()
        {
            var item = QueryByVarId("trans_in_chainstores");
            return item != null && item.sys_var_value == "1";
        }

        public bool AreaDcmInOut()
        {
            var item = QueryByVarId("area_dcm_inout");
            return item != null && item.sys_var_value == "1";
        }

        public bool NeedGoodOpenBranch()
        {
            var item = QueryByVarId("send_open_branch");
            return item != null && item.sys_var_value == "1";
        }

        /// <summary>
        /// 一个出货单只能添加一个采购单
        /// </summary>
        public bool ApSheetOnce()
        {
            var item = QueryByVarId("ap_sheet_once");
            return item != null && item.sys_var_value == "1";
        }

        /// <summary>
        /// 预计库存提示
        /// </summary>
        public string PromptPreStockZero()
        {
            return QueryValByVarId("Pre_Stock_Zero", "0");
        }

        #region 出货
        /// <summary>
        /// 仅录入表头
        /// </summary>
        public bool DOOnlyHead()
        {
            var item = QueryByVarId("do_only_head");
            return item != null && item.sys_var_value == "1";
        }
        /// <summary>
        /// A missing row gives mode 0; otherwise the stored text is converted by
        /// SIConverter.TryInt.
        /// </summary>
        public int DcmBranchModel()
        {
            var item = QueryByVarId("dcm_branch_mode");
            if (item != null)
            {
                return SIConverter.TryInt(item.sys_var_value);
            }
            return 0;
        }
        #endregion

        public bool PriceOutCostPriceWarn()
        {
            return QueryValByVarId("do_out_costprice", "0") == "1";
        }

        public decimal PriceOutCostPriceCount()
        {
            // A missing row supplies the text "1", and 1 is also passed to SIConverter.TryDec.
            return SIConverter.TryDec(QueryValByVarId("do_price_out_count", "1"), 1);
        }

        public bool OnlyShowAreaBranch()
        {
            var item = QueryByVarId("only_show_areabranch");
            // The whole setting is off unless its text starts with "1"; only then are the later
            // positions examined.
            if (item == null || string.IsNullOrWhiteSpace(item.sys_var_value) || !item.sys_var_value.StartsWith("1"))
                return false;
            // Empty entries are dropped, so positions shift when slashes are doubled. For example,
            // "1/0/1/0/1/1" splits into six parts and index 2 is "1", giving true. By contrast,
            // "1//1" splits into only two parts and gives false.
            string[] ary = item.sys_var_value.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            // Position 2 (the third part) controls this flag, so at least three parts are needed.
            if (ary.Length >= 3 && ary[2].Equals("1"))
                return true;
            return false;
        }

        public bool OnlyShowAreaBranchException()
        {
            var item = QueryByVarId("only_show_areabranch");
            if (item == null || string.IsNullOrWhiteSpace(item.sys_var_value) || !item.sys_var_value.StartsWith("1"))
                return false;
            string[] ary = item.sys_var_value.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            // Same parsing as OnlyShowAreaBranch, but it reads position 4, so at least five parts
            // must survive the split.
            if (ary.Length >= 5 && ary[4].Equals("1"))
                return true;
            return false;
        }

        public bool OnlyShowAreaBranchExceptionZB()
        {
            var item = QueryByVarId("only_show_areabranch");
            if (item == null || string.IsNullOrWhiteSpace(item.sys_var_value) || !item.sys_var_value.StartsWith("1"))
                return false;
            string[] ary = item.sys_var_value.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            // Reads position 5, so it needs at least six parts. For example, "1/0/0/0/0/1" gives
            // true here but false for the two accessors above.
            if (ary.Length >= 6 && ary[5].Equals("1"))
                return true;
            return false;
        }

        public bool IsWarnDOPriceOnVourcher()
        {
            // A missing row yields "0" and therefore false.
            return QueryValByVarId("warn_price_do_v", "0").Equals("1");
        }

        /// <summary>
        /// 是否加盟调拨配送单流程
        /// </summary>
        public bool JoinHeadAllocation()
        {
            var item = QueryByVarId("join_head_alloc");
            return item != null && item.sys_var_value == "1";
        }

        /// <summary>
        /// 允许分公司向总部进行采购
        /// </summary>
        public bool BranchToZB()
        {
            // Unlike the other accessors, this reads the value directly through
            // GetSystemValByVarId with a shared key constant. Calling Equals on the literal "1"
            // means a null result gives false instead of throwing.
            return "1".Equals(_sysSet.GetSystemValByVarId(SystemKeyConstants.BranchToZB, null, true));
        }
    }
}
