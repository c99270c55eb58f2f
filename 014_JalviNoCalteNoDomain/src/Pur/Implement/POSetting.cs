/*
 * Reads purchasing-module options from system variables through a settings service, one variable
 * per public method. Each call fetches its value afresh, so nothing is cached here. Boolean
 * options are true only when the stored text is exactly "1", and most pass "0" as the fallback.
 * The two day counts go through SIConverter.TryInt with 30 as the fallback. The string options
 * hand back the raw stored value for the caller to interpret.
 */
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.Domain.Pur.Implement
{
    public class POSetting : IPOSetting
    {
        private EvmetorRepository _rep;
        /// <summary>
        /// Every accessor reads through this service by way of GetSystemValByVarId at the bottom of
        /// the class.
        /// </summary>
        private ISysSettingService _sysSet;

        public POSetting()
        {
            _rep = new EvmetorRepository();
            this._sysSet = new SysSettingService();
        }

        public int POValidDay()
        {
            // No default is passed here, so a missing variable reaches TryInt as null, and 30 is
            // the fallback handed to it.
            var val = GetSystemValByVarId("Order_Valid_Day");
            return SIConverter.TryInt(val, 30);
        }

        public bool UseMainSupply()
        {
            // Calling Equals on the literal keeps a null setting from throwing and yields false.
            // The comparison is exact, so "true" or " 1" also count as off.
            return "1".Equals(GetSystemValByVarId("supitem_ctrl","0"));
        }

        public bool PromptInPriceLargerCost()
        {
            return "1".Equals(GetSystemValByVarId("Prompt_in_avg", "0"));
        }

        /// <inheritdoc />
        public bool PromptReturnPriceLowerCost()
        {
            return "1".Equals(GetSystemValByVarId("Prompt_out_avg", "0"));
        }

        public bool PromptInPriceLargerInfoIn()
        {
            return "1".Equals(GetSystemValByVarId("Prompt_ar_inprc", "0"));
        }

        public int PayValidDay()
        {
            // The day count comes from the "external_acc" variable, with the same fallback of 30
            // as POValidDay.
            var val = GetSystemValByVarId("external_acc");
            return SIConverter.TryInt(val, 30);
        }

        public bool MustOrder()
        {
            return "1".Equals(GetSystemValByVarId("must_order", "0"));
        }

        public bool PIByPOQty()
        {
            return "1".Equals(GetSystemValByVarId("pi_by_po_qty", "0"));
        }

        public bool ReturnBySheet()
        {
            return "1".Equals(GetSystemValByVarId("rtn_by_sheet","0"));
        }

        public bool PromptPayAfterApprove()
        {
            return "1".Equals(GetSystemValByVarId("Purchase_atuo_pay", "0"));
        }

        /// <inheritdoc />
        public bool AutoCalcPrice()
        {
            return "1".Equals(GetSystemValByVarId("ro_auto_calc_price", "0"));
        }

        public bool PiZero()
        {
            return "1".Equals(GetSystemValByVarId("pi_zero", "0"));
        }

        public bool PiUpdateInPrice()
        {
            return "1".Equals(GetSystemValByVarId("pi_change_inprice", "0"));
        }

        public bool PiUpdateSupply()
        {
            return "1".Equals(GetSystemValByVarId("auto_update_supp", "0"));
        }

        public bool InOnlyOne()
        {
            return "1".Equals(GetSystemValByVarId("PO_stock_one-off", "0"));
        }

        public bool PiQtyLimitByOrder()
        {
            return "1".Equals(GetSystemValByVarId("PI_QtyLimit_ByOrder", "0"));
        }

        public bool ReturnBySheetOnlyOne()
        {
            return "1".Equals(GetSystemValByVarId("get_sheet", "0"));
        }

        /// <inheritdoc />
        public bool BranchInOutByCenter()
        {
            return "1".Equals(GetSystemValByVarId("pur_in_out", "0"));
        }

        public string PosPrintLeftPad()
        {
            // Returned as text with "-7" as the fallback, so any numeric parsing is left to the
            // caller.
            return GetSystemValByVarId("pos_printleftpad","-7");
        }

        public string PromptZero()
        {
            // Unlike the flag methods, this returns the stored string itself, so callers may see
            // values other than "0" or "1".
            return GetSystemValByVarId("prompt_zero","0");
        }

        public string PromptZeroOnlyHQ()
        {
            return GetSystemValByVarId("prompt_zero_OnlyHQ", "0");
        }

        //是否启用批次
        public bool ItemBatch()
        {
            return "1".Equals(GetSystemValByVarId("item_batch", "0"));
        }

        public bool OverNotIn()
        {
            return "1".Equals(GetSystemValByVarId("over_not_In", "0"));
        }


        public bool PurTaxInput()
        {
            return "1".Equals(GetSystemValByVarId("pur_tax_input", "0"));
        }

        public bool NoallowInp()
        {
            return "1".Equals(GetSystemValByVarId("Noallow_ar_inprc", "0"));
        }

        public bool NoallowCost()
        {
            return "1".Equals(GetSystemValByVarId("Noallow_in_avg", "0"));
        }

        public bool IsOpenAutoProcess()
        {
            return "1".Equals(GetSystemValByVarId("Open_Auto_Process","0"));
        }

        public bool IsItemExactMatch()
        {
            return "1".Equals(GetSystemValByVarId("isItemExactMatch","0"));
        }

        /// <inheritdoc />
        public string PosPluFreshNo()
        {
            // The fallback here is "22" rather than "0".
            return GetSystemValByVarId("pos_plu_freshno","22");
        }

        public string u8() { 
            // Returned as a raw string with fallback "0", not reduced to a bool like the flag
            // methods above.
            return GetSystemValByVarId("pur_u8_open", "0");
        }

        //连续采购单确认提示
        public string PromptPODuplicate()
        {
            // Also a raw string, so the caller decides how the stored value is read.
            return GetSystemValByVarId("Prompt_po_duplicate", "0");
        }	

        //采购单货品销售数量按门店累计
        public bool PurchaseSalesCountByBranch()
        {
            return "1".Equals(GetSystemValByVarId("po_sale_qty_branch", "0"));
        }

        //采购进口价
        public bool PurchaseImportPrice()
        {
            return "1".Equals(GetSystemValByVarId("puchase_import_price", "0"));
        }

        private string GetSystemValByVarId(string varId, string defaultVal = null)
        {
            // A null defaultVal is passed on unchanged. Every read sends true as the third
            // argument.
            return _sysSet.GetSystemValByVarId(varId, defaultVal, true);
        }
    }
}
