/*
 * Reads order-distribution system settings by variable id through SysSettingService and turns each
 * into a bool or int. Each bool getter returns true only when the stored value is "1", and a
 * missing setting row gives false. StockageBoundIn and DIBranchSelJMD go through QueryValByVarId,
 * which falls back to a default string when the row is absent. Every getter queries on each call;
 * nothing is cached in this class.
 */
using System;
using JalviNo.CalteNo.Domain.DCM.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;

namespace JalviNo.CalteNo.Domain.DCM.Implement
{
    /// <summary>
    /// 调入参数设置
    /// </summary>
    public class DISetting : IDISetting
    {
        /// <summary>
        /// Created in the constructor, so each DISetting instance owns its own settings service.
        /// </summary>
        ISysSettingService _sysSet;

        public DISetting()
        {
            _sysSet = new SysSettingService();
        }

        #region 参数设置

        /// <summary>
        /// 开启则调入前先进行调出区域审核操作，否则调出区域进行自动审核
        /// </summary>
        /// <returns></returns>
        public bool TransApprArea()
        {
            var test = QueryByVarId("trans_appr_area");
            // Any value other than "1", including "0" or blank, is treated as off.
            return test == null ? false : test.sys_var_value == "1";
        }

        /// <summary>
        /// 开启则调入前先进行调出总部审核操作，否则调出总部进行自动审核。
        /// </summary>
        /// <returns></returns>
        public bool TransApprHQ()
        {
            var test = QueryByVarId("trans_appr_hq");
            return test == null ? false : test.sys_var_value == "1";
        }

        /// <summary>
        /// 开启则允许按调拨单调入否则按总部调入
        /// </summary>
        /// <returns></returns>
        public bool TransInBySheet()
        {
            var test = QueryByVarId("trans_in_by_sheet");
            return test == null ? false : test.sys_var_value == "1";
        }

        /// <summary>
        /// 获取调入参数中的入库仓位分配方式【0：直接入库，1，正向操作自动分配仓位，2，按区域绑定仓位操作，3只从负向仓位自动分配仓位 】
        /// </summary>
        /// <returns></returns>
        public int StockageBoundIn()
        {
            // "0" is both the fallback for a missing row and the result of a failed parse, e.g.
            // "2" gives 2 while "abc" or an empty value gives 0 (direct receipt).
            var val = QueryValByVarId("stockage_bound_in", "0");
            int value = 0;
            int.TryParse(val, out value);
            return value;
        }
        /// <summary>
        /// 开启则允许按配货参数中的调入参数
        /// </summary>
        /// <returns></returns>
        public bool TransInBySend()
        {
            var test = QueryByVarId("trans_in_by_send");
            return test == null ? false : test.sys_var_value == "1";
        }

        /// <summary>
        /// 获取调入按直调出库价格入库参数
        /// </summary>
        /// <returns></returns>
        public bool TransInBySendPrice()
        {
            var test = QueryByVarId("di_quote_do_price");
            return test == null ? false : test.sys_var_value.Equals("1");
        }

        /// <summary>
        /// 开启时调出快速发货按钮增加申请自动调入，即当区域总部发货数量不足时，自动发起区域申请总部单据；当店铺调入数量不足时，自动发起店铺申请区域调出入库 
        /// </summary>
        /// <returns></returns>
        public bool TransSheetApp()
        {
            var test = QueryByVarId("trans_sheet_app");
            return test == null ? false : test.sys_var_value == "1";
        }

        /// <summary>
        /// 开启则允许调出按里润方式生成差异调出单否则按盘点生成赠品差异调出单。
        /// </summary>
        /// <returns></returns>
        public bool TransInProduceDifference()
        {
            // Reads the same "di_difference" key as DiDifference, so the two methods always return
            // the same value.
            var test = QueryByVarId("di_difference");
            return test == null ? false : test.sys_var_value == "1";
        }
        /// <summary>
        /// 调入参数设置调入选择差异调出
        /// </summary>
        /// <returns></returns>
        public bool DiDifference()
        {
            var test = QueryByVarId("di_difference");
            return test == null ? false : test.sys_var_value == "1";
        }

        /// <summary>
        /// 判断参数配置“配货开单商品店铺可调数量统计”项是否为开启
        /// </summary>
        /// <returns></returns>
        public bool NeedGoodOpenBranch()
        {
            var test = QueryByVarId("send_open_branch");
            return test == null ? false : test.sys_var_value == "1";
        }
        public int DcmBranchModel()
        {
            var test = QueryByVarId("dcm_branch_mode");
            // A missing row gives mode 0; an existing value is converted with SIConverter.TryInt.
            return test == null ? 0 : SIConverter.TryInt(test.sys_var_value);
        }

        public bool JoinHeadAllocation()
        {
            var test = QueryByVarId("join_head_alloc");
            // The null check comes first, so a missing row returns false before the value is read.
            return test != null && test.sys_var_value == "1";
        }

        public bool DIBranchSelJMD()
        {
            // A missing row yields the default "0", so only a stored "1" enables this option.
            var val = QueryValByVarId("di_branch_sel_jmd", "0");
            return val == "1";
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 按ID查询sys_system值
        /// </summary>
        /// <param name="varId">系统变量ID</param>
        /// <returns></returns>
        t_sys_system QueryByVarId(string varId)
        {
            return _sysSet.GetSysteItemByVarId(varId, true);
        }

        /// <summary>
        /// 按变量名取变量值
        /// </summary>
        /// <param name="varId"></param>
        /// <param name="defVal">取默认值,默认空</param>
        /// <returns></returns>
        string QueryValByVarId(string varId, string defVal = null)
        {
            var test = QueryByVarId(varId);
            // A null or empty default becomes string.Empty, so a missing row never returns null;
            // an existing row returns its stored value unchanged.
            if (string.IsNullOrEmpty(defVal))
                defVal = string.Empty;
            return test == null ? defVal : test.sys_var_value;
        }
        #endregion
    }
}
