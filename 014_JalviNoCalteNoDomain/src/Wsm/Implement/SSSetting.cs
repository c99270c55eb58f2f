/*
 * Reads wholesale sale switches from the system settings through one private helper that forwards
 * to the system setting service with a caller-supplied default. Most members compare the stored
 * text with "1" and return a flag; two return the raw text, and SSValidDay turns the text into a
 * day count. The three below-cost members parse one shared slash-separated setting, and each reads
 * a different position of it.
 */
using System;
using System.Linq;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Wsm.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.Domain.Wsm.Implement
{
    /// <summary>
    /// 零售设置接口实现
    /// </summary>
    public class SSSetting : ISSSetting
    {
        EvmetorRepository _rep = new EvmetorRepository();

        /// <summary>
        /// 系统设置服务接口
        /// </summary>
        JalviNo.CalteNo.Domain.Admin.Contract.ISysSettingService _sysSet = new JalviNo.CalteNo.Domain.Admin.Implement.SysSettingService();

        /// <summary>
        /// 获取系统设置
        /// </summary>
        /// <param name="varId">系统参数变量</param>
        /// <param name="defaultVal">默认值</param>
        /// <returns></returns>
        private string GetSystemValByVarId(string varId, string defaultVal = null)
        {
            // Every setting read in this class goes through here, passing true as the third
            // argument together with the caller's default.
            return _sysSet.GetSystemValByVarId(varId, defaultVal, true);
        }


        /// <summary>
        /// 销售单的有效天数
        /// </summary>
        /// <returns>有效天数，如果<0则表示不限制天数</returns>
        public int SSValidDay()
        {
            string item = GetSystemValByVarId(SystemKeyConstants.ws_order_validity);

            // The stored text is converted to an int, with 30 supplied as the fallback value.
            return SIConverter.TryInt(item, 30);
        }

        /// <summary>
        /// 低于成本价是否提示:0：不提示，1：允许保存销售下单，2：禁止保存销售下单，3：禁止审核销售单
        /// </summary>
        /// <returns></returns>
        public bool PromptPriceBelowCost()
        {
            string item = GetSystemValByVarId(SystemKeyConstants.wm_lowsale_tip, "0");//新增的低于成本价限制
            bool toReturn = false;
            // "0", which is also the default when the setting is unset, turns this off. Any other
            // value must split on '/' into exactly four non-empty parts with the first part "1".
            // This method then reads part 1, the Ban variant reads part 2 and the BanApprove
            // variant reads part 3. For "1/0/1/0", only PromptPriceBelowCostBan returns true.
            if (item == "0")
            {
                toReturn = false;
            }
            else
            {
                // Empty parts are dropped, so "1//1/0" yields three parts and every below-cost
                // flag reads false.
                string[] arrReturn = item.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                if (arrReturn != null && arrReturn.Count() == 4 && arrReturn[0] == "1" && arrReturn[1] == "1")
                {
                    toReturn = true;
                }
            }

            return toReturn;
        }

        /// <summary>
        /// 低于成本价是否提示:0：不提示，1：允许保存销售下单，2：禁止保存销售下单，3：禁止审核销售单
        /// </summary>
        /// <returns></returns>
        public bool PromptPriceBelowCostBan()
        {
            string item = GetSystemValByVarId(SystemKeyConstants.wm_lowsale_tip, "0");//新增的低于成本价限制
            bool toReturn = false;
            if (item == "0")
            {
                toReturn = false;
            }
            else
            {
                string[] arrReturn = item.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                // Same four-part parsing as PromptPriceBelowCost; here the third part must be "1".
                if (arrReturn != null && arrReturn.Count() == 4 && arrReturn[0] == "1" && arrReturn[2] == "1")
                {
                    toReturn = true;
                }
            }

            return toReturn;
        }

        /// <summary>
        /// 低于成本价是否提示:0：不提示，1：允许保存销售下单，2：禁止保存销售下单，3：禁止审核销售单
        /// </summary>
        /// <returns></returns>
        public bool PromptPriceBelowCostBanApprove()
        {
            string item = GetSystemValByVarId(SystemKeyConstants.wm_lowsale_tip, "0");//新增的低于成本价限制
            bool toReturn = false;
            if (item == "0")
            {
                toReturn = false;
            }
            else
            {
                string[] arrReturn = item.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                // Same parsing again; here the fourth part must be "1".
                if (arrReturn != null && arrReturn.Count() == 4 && arrReturn[0] == "1" && arrReturn[3] == "1")
                {
                    toReturn = true;
                }
            }

            return toReturn;
        }

        /// <summary>
        /// 是否需要选择现场批发单
        /// </summary>
        /// <returns></returns>
        public bool SOBySS()
        {
            // "0" is the default here, so only a stored "1" turns the flag on.
            return "1".Equals(GetSystemValByVarId(SystemKeyConstants.ws_by_order, "0"));
        }

        public bool SORateMore()
        {
            return "1".Equals(GetSystemValByVarId(SystemKeyConstants.so_rate_more, "0"));
        }
        public bool RIBySO()
        {
            return "1".Equals(GetSystemValByVarId(SystemKeyConstants.ws_back_by_order, "0"));
        }

        /// <summary>
        /// 是否显示预占数量
        /// </summary>
        /// <returns></returns>
        public bool SODisplayPresale()
        {
            return GetSystemValByVarId(SystemKeyConstants.col_presell_qty, "0") == "1";
        }
        /// <summary>
        /// 批发付款后审核
        /// </summary>
        /// <returns></returns>
        public bool PayAfterApprove()
        {
            return GetSystemValByVarId(SystemKeyConstants.pay_atonce, "0") == "1";
        }

        public  bool AutoCalcPrice()
        {
            return GetSystemValByVarId(SystemKeyConstants.WholeSaleAutoCalcPrice, "0") == "1";
        }

        public bool Iswmusevip()
        {
            // With a null default, a missing setting compares unequal to "1" and reads as false.
            return GetSystemValByVarId("wmusevip", null) == "1";
        }

        public bool SOImportWXForVip()
        {
            return GetSystemValByVarId("SOImportWXForVip", null) == "1";
        }

        public bool SOImportWXForCus()
        {
            return GetSystemValByVarId("SOImportWXForCus", null) == "1";
        }
        #region 导购与信用设置
        /// <summary>
        /// 是否默认导购员
        /// </summary>
        /// <returns></returns>
        public bool Buyerdefault()
        {
            return GetSystemValByVarId("ws_buyer_default", "0") == "1";
        }

        public bool SupcustAsyncVip()
        {
            return GetSystemValByVarId("supcust_async_vip", "0") == "1";
        }

        public bool PromitLessCredit()
        {
            return GetSystemValByVarId(SystemKeyConstants.ws_promit_lesscredit, "0") == "1";
        }
        #endregion

        public string ChangeWeiXinSheet()
        {
            // Returns the raw setting text rather than a flag, or "0" when unset, and leaves its
            // meaning to the caller.
            return GetSystemValByVarId("changeWeiXinSheet", "0");
        }

        public string PromptPreStockZero()
        {
            return GetSystemValByVarId("Pre_Stock_Zero", "0");
        }
    }
}
