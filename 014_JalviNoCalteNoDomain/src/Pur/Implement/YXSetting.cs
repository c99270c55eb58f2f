/*
 * Exposes purchasing and POS-related system parameters, each looked up by a fixed key through the
 * settings service held in _sysSet. Every public method calls QueryByVarId with its key and turns
 * the stored sys_var_value into a result. Flags are true only when the value is exactly "1", day
 * counts go through TryInt with 30 as fallback, and string settings are returned as stored. When
 * no record exists for a key, each method returns its own hard-coded default. The class keeps no
 * cache, so every call does a fresh lookup and reflects whatever the service returns at that
 * moment.
 */
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Domain.Pur.Implement
{
    /// <summary>
    /// Each member is independent of the others; a new setting that callers reach through
    /// Contract.IYXSetting needs a method with its key and default here and a matching declaration
    /// in that contract.
    /// </summary>
    public class YXSetting : Contract.IYXSetting
    {
        /// <summary>
        /// The only state this class holds; it is assigned once in the constructor and reused for
        /// every lookup.
        /// </summary>
        private ISysSettingService _sysSet;

        /// <summary>
        /// Binds directly to SysSettingService, so each YXSetting instance builds its own service
        /// and no other ISysSettingService can be passed in.
        /// </summary>
        public YXSetting()
        {
            _sysSet = new SysSettingService();
        }

        public int POValidDay()
        {
            // A missing record gives 30; a present record passes 30 to TryInt as its fallback, so
            // a stored "45" yields 45.
            t_sys_system systemItem = QueryByVarId("Order_Valid_Day");
            if (systemItem != null)
            {
                return systemItem.sys_var_value.TryInt(30);
            }
            else
            {
                return 30;
            }
        }

        public bool UseMainSupply()
        {
            t_sys_system systemItem = QueryByVarId("supitem_ctrl");
            // The test is exact, case-sensitive string equality. "1" gives true, while "0",
            // "true", " 1" or a missing record all give false. Every bool method below follows the
            // same rule with its own key.
            return (systemItem != null && systemItem.sys_var_value == "1" ? true : false);
        }

        public bool PromptInPriceLargerCost()
        {
            t_sys_system systemItem = QueryByVarId("Prompt_in_avg");
            return (systemItem != null && systemItem.sys_var_value == "1" ? true : false);
        }

        public bool PromptReturnPriceLowerCost()
        {
            t_sys_system systemItem = QueryByVarId("Prompt_out_avg");
            return (systemItem != null && systemItem.sys_var_value == "1" ? true : false);
        }

        public bool PromptInPriceLargerInfoIn()
        {
            t_sys_system systemItem = QueryByVarId("Prompt_ar_inprc");
            return (systemItem != null && systemItem.sys_var_value == "1" ? true : false);
        }

        public int PayValidDay()
        {
            // Reads the "external_acc" key rather than a key named after pay days; the
            // missing-record and TryInt handling are the same as in POValidDay.
            t_sys_system systemItem = QueryByVarId("external_acc");
            if (systemItem != null)
            {
                return systemItem.sys_var_value.TryInt(30);
            }
            else
            {
                return 30;
            }
        }

        public bool MustOrder()
        {
            t_sys_system systemItem = QueryByVarId("must_order");
            return (systemItem != null && systemItem.sys_var_value == "1" ? true : false);
        }

        public bool ReturnBySheet()
        {
            t_sys_system systemItem = QueryByVarId("rtn_by_sheet");
            return (systemItem != null && systemItem.sys_var_value == "1" ? true : false);
        }

        public bool PromptPayAfterApprove()
        {
            t_sys_system systemItem = QueryByVarId("Purchase_atuo_pay");
            return (systemItem != null && systemItem.sys_var_value == "1" ? true : false);
        }

        public bool AutoCalcPrice()
        {
            t_sys_system systemItem = QueryByVarId("ro_auto_calc_price");
            return (systemItem != null && systemItem.sys_var_value == "1" ? true : false);
        }

        public bool PiZero()
        {
            t_sys_system systemItem = QueryByVarId("pi_zero");
            return (systemItem != null && systemItem.sys_var_value == "1" ? true : false);
        }

        public bool PiUpdateInPrice()
        {
            t_sys_system systemItem = QueryByVarId("pi_change_inprice");
            return (systemItem != null && systemItem.sys_var_value == "1" ? true : false);
        }

        public bool PiUpdateSupply()
        {
            t_sys_system systemItem = QueryByVarId("auto_update_supp");
            return (systemItem != null && systemItem.sys_var_value == "1" ? true : false);
        }

        public bool InOnlyOne()
        {
            // The key contains a hyphen and mixed case, and it must match the stored var id
            // exactly for the flag to be found.
            t_sys_system systemItem = QueryByVarId("PO_stock_one-off");
            return (systemItem != null && systemItem.sys_var_value == "1" ? true : false);
        }

        public bool PiQtyLimitByOrder()
        {
            t_sys_system systemItem = QueryByVarId("PI_QtyLimit_ByOrder");
            return (systemItem != null && systemItem.sys_var_value == "1" ? true : false);
        }

        public bool ReturnBySheetOnlyOne()
        {
            // Uses the "get_sheet" key, which is separate from the "rtn_by_sheet" key read by
            // ReturnBySheet, so the two flags are set independently.
            t_sys_system systemItem = QueryByVarId("get_sheet");
            return (systemItem != null && systemItem.sys_var_value == "1" ? true : false);
        }

        public bool BranchInOutByCenter()
        {
            t_sys_system systemItem = QueryByVarId("pur_in_out");
            return (systemItem != null && systemItem.sys_var_value == "1" ? true : false);
        }

        public string PosPrintLeftPad()
        {
            // Returned untrimmed and unparsed, so callers must convert it to a number themselves;
            // "-7" is used only when no record exists.
            t_sys_system systemItem = QueryByVarId("pos_printleftpad");
            if (systemItem != null)
            {
                return systemItem.sys_var_value;
            }
            else
            {
                return "-7";
            }
        }


        public string PromptZero()
        {
            // Unlike the flag methods, this returns the raw string and leaves the meaning of each
            // value to the caller; a missing record gives "0".
            t_sys_system systemItem = QueryByVarId("prompt_zero");
            if (systemItem != null)
            {
                return systemItem.sys_var_value;
            }
            else
            {
                return "0";
            }
        }

        public string PromptZeroOnlyHQ()
        {
            t_sys_system systemItem = QueryByVarId("prompt_zero_OnlyHQ");
            if (systemItem != null)
            {
                return systemItem.sys_var_value;
            }
            else
            {
                return "0";
            }
        }

        public bool ItemBatch()
        {
            t_sys_system systemItem = QueryByVarId("item_batch");
            return (systemItem != null && systemItem.sys_var_value == "1" ? true : false);
        }

        public bool OverNotIn()
        {
            t_sys_system systemItem = QueryByVarId("over_not_In");
            return (systemItem != null && systemItem.sys_var_value == "1" ? true : false);
        }

        public bool PurTaxInput()
        {
            t_sys_system systemItem = QueryByVarId("pur_tax_input");
            return (systemItem != null && systemItem.sys_var_value == "1" ? true : false);
        }

        public bool NoallowInp()
        {
            t_sys_system systemItem = QueryByVarId("Noallow_ar_inprc");
            return (systemItem != null && systemItem.sys_var_value == "1" ? true : false);
        }

        public bool NoallowCost()
        {
            t_sys_system systemItem = QueryByVarId("Noallow_in_avg");
            return (systemItem != null && systemItem.sys_var_value == "1" ? true : false);
        }

        public bool IsOpenAutoProcess()
        {
            t_sys_system systemItem = QueryByVarId("Open_Auto_Process");
            return (systemItem != null && systemItem.sys_var_value == "1" ? true : false);
        }

        public bool IsItemExactMatch()
        {
            t_sys_system systemItem = QueryByVarId("isItemExactMatch");
            return (systemItem != null && systemItem.sys_var_value == "1" ? true : false);
        }
        public string PosPluFreshNo()
        {
            // The stored text passes through unchanged; "22" is returned only when the key has no
            // record.
            t_sys_system systemItem = QueryByVarId("pos_plu_freshno");
            if (systemItem != null)
            {
                return systemItem.sys_var_value;
            }
            else
            {
                return "22";
            }
        }



            /// <summary>
            /// 根据系统参数ID查找系统参数实体对象
            /// </summary>
            /// <param name="varId">系统参数ID</param>
            /// <returns></returns>
            private t_sys_system QueryByVarId(string varId)
        {
            // All public methods go through this single call, and each one passes true as the
            // second argument.
            return _sysSet.GetSysteItemByVarId(varId, true);
        }
    }
}
