/*
 * Validates a sheet master and its detail lines before a new save, an update save or an approval,
 * reporting the first problem found through the ref error string. Each entry point first runs
 * ValidateMaster, which uses the document settings to pick one of three checks on the
 * shipping/applying pair (warehouse mode, the multi-level branch check, or plain store mode) and
 * then checks the applicant. Detail items flagged as combine_sta "1" or "P" then have their
 * component rows checked. On both save paths, the item numbers are also checked against both
 * branches. All service objects are instance fields created with the validator, and the base class
 * validation runs last, only after every check here passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Domain.DCM.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Domain.Core;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Admin.Contract;

namespace JalviNo.CalteNo.Domain.DCM.Implement
{
    /// <summary>
    /// 【DCM模块】配货单校验器
    /// </summary>
    public class APValidator : BaseBusinessValidator<t_im_sheet_master, t_im_sheet_detail>, IAPValidator
    {
        #region 所需服务类
        /// <summary>
        /// 供应商的服务类
        /// </summary>
        ISupplyService _supSrv = new Domain.Pur.Implement.SupplyService();
        /// <summary>
        /// 单据设置服务类
        /// </summary>
        IDYSetting _dySetSrv = new DYSetting();
        /// <summary>
        /// 操作员服务类
        /// </summary>
        IOperService _operSrv = new Domain.Admin.Implement.OperService();
        /// <summary>
        /// 分店服务类
        /// </summary>
        IBranchService _branchSrv = new Domain.Bas.Implement.BranchService();
        /// <summary>
        /// 采购设置服务类
        /// </summary>
        IPOSetting _poSetSrv = new Domain.Pur.Implement.POSetting();
        /// <summary>
        /// 数据仓储对象
        /// </summary>
        EvmetorRepository _rep = new EvmetorRepository();
        /// <summary>
        /// 调拨设置服务接口
        /// </summary>
        IAPSetting _apSetSrv = new APSetting();
        /// <summary>
        /// 系统设置服务类 用于分店库存管理选项
        /// </summary>
        ISysSettingService _sysSetSrv = new Domain.Admin.Implement.SysSettingService();
        #endregion

        #region 重写方法
        /// <summary>
        /// 前置校验【新增校验】
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <param name="focus"></param>
        /// <returns></returns>
        public override bool ValidateBeforeNewSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            // ValidateMaster runs first on every path, so a bad branch pair or applicant stops the
            // call before any item query reaches the repository.
            if (!this.ValidateMaster(master, ref err)) return false;
            // The component check for combine_sta "1" items runs only on a new save, and only when
            // ShowNonInventoryItem returns false. The update and approve paths never run it.
            if (!_sysSetSrv.ShowNonInventoryItem())
            {
                if (!this.ValidateForCombineSta(master, details, ref err)) return false;
            }
            if (!this.ValidateForAutoProcess(master, details, ref err)) return false;
            // The sense is inverted here: IsHaveInvalidItemNo returns true when a detail item
            // fails for either branch, so true means the save must stop.
            if (this.IsHaveInvalidItemNo(master, details, ref err)) return false;
            // The base validation is reached only after every local check has passed, so its own
            // rules never see a sheet these checks rejected.
            return base.ValidateBeforeNewSave(master, details, ref err, focus);
        }
        /// <summary>
        /// 前置校验【编辑校验】
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="addedDetails"></param>
        /// <param name="updatedDetails"></param>
        /// <param name="deletedDetails"></param>
        /// <param name="err"></param>
        /// <param name="focus"></param>
        /// <returns></returns>
        public override bool ValidateBeforeUpdateSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, IList<t_im_sheet_detail> addedDetails, IList<t_im_sheet_detail> updatedDetails, IList<t_im_sheet_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            // The update path uses the full details list for its own checks. The added, updated
            // and deleted lists are only passed on to the base class.
            if (!this.ValidateMaster(master, ref err)) return false;
            if (!this.ValidateForAutoProcess(master, details, ref err)) return false;
            if (this.IsHaveInvalidItemNo(master, details, ref err)) return false;
            return base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
        }
        /// <summary>
        /// 前置校验【审核校验】
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <param name="focus"></param>
        /// <returns></returns>
        public override bool ValidateBeforeApprove(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            // Approval repeats the master and auto-process checks but skips the invalid item
            // number check that both save paths run.
            if (!this.ValidateMaster(master, ref err)) return false;
            if (!this.ValidateForAutoProcess(master, details, ref err)) return false;
            return base.ValidateBeforeApprove(master, details, ref err, focus);
        }
        /// <summary>
        /// 验证单据-重写基类
        /// </summary>
        /// <param name="model"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool ValidateMaster(t_im_sheet_master model, ref string msg)
        {
            // Messages are collected rather than returned at once, so a branch error and an
            // applicant error can be reported together as two lines. mergeMsg is reused for both
            // checks.
            StringBuilder sb = new StringBuilder();
            string mergeMsg = "";
            // Mode precedence: NeedGoodOpenBranch wins, then any nonzero DcmBranchModel, then
            // CheckStock. For example, NeedGoodOpenBranch false with DcmBranchModel 2 routes to
            // CheckBranchMulModel, and NeedGoodOpenBranch false with DcmBranchModel 0 routes to
            // CheckStock.
            bool needGoodOpenBranch = _dySetSrv.NeedGoodOpenBranch();
            int dcmBranchModel = _dySetSrv.DcmBranchModel();
            if (needGoodOpenBranch)
            {
                if (!CheckWareHouse(model, ref mergeMsg)) sb.AppendLine(mergeMsg);
            }
            else if (dcmBranchModel != 0)
            {
                if (!CheckBranchMulModel(model, dcmBranchModel, ref mergeMsg)) sb.AppendLine(mergeMsg);
            }
            else if (!CheckStock(model, ref mergeMsg)) sb.AppendLine(mergeMsg);
            // The applicant check runs whatever the branch check returned.
            if (!CheckOrderMan(model.order_man, ref mergeMsg)) sb.AppendLine(mergeMsg);
            // msg is written only on failure. On success the caller's string is left as it was.
            if (sb.Length > 0)
            {
                msg = sb.ToString();
                return false;
            }
            return true;
        }
        /// <summary>
        /// 检测分店多级模版--调拨的数据校验
        /// </summary>
        /// <param name="master"></param>
        /// <param name="model"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckBranchMulModel(t_im_sheet_master master, int model, ref string msg)
        {
            // In this mode the shipping code is looked up as a 加盟基础仓 record. Its first four
            // characters are looked up as the owning 分店, and the applying code is looked up as a
            // 分店.
            string fBranchNo = master.branch_no;//发货分店
            string tBranchNo = master.d_branch_no;//接收分店
            if (string.IsNullOrWhiteSpace(fBranchNo)) { msg = "发货分店编号为空!"; return false; }
            // Only codes longer than six trimmed characters are rejected. A four-character code
            // such as "0101" passes this test.
            if (fBranchNo.Trim().Length > 6) { msg = "发货分店不对!"; return false; }
            if (string.IsNullOrWhiteSpace(tBranchNo)) { msg = "申请分店编号为空!"; return false; }
            if (tBranchNo.Trim() == fBranchNo.Trim()) { msg = "申请分店和发货分店不能相同!"; return false; }
            //也判断发货分店是否存在以及是否关闭
            t_bd_branch_info fbranchInfo = _branchSrv.GetOnlyBranch(fBranchNo.Trim(), (int)BranchType.加盟基础仓);
            if (fbranchInfo == null) { msg = string.Format("分店【{0}】不存在!", fBranchNo.Trim()); return false; };
            // The owning branch is taken from the first four characters of the untrimmed code, so
            // the code needs at least four characters or Substring throws.
            t_bd_branch_info upfbranchinfo = _branchSrv.GetOnlyBranch(fBranchNo.Substring(0, 4), (int)BranchType.分店);
            if (upfbranchinfo == null) { msg = string.Format("分店【{0}】不存在!", fBranchNo.Substring(0, 4)); return false; };

            //判断发货分店是否已经关闭
            if (_branchSrv.CheckIsClose(fbranchInfo)) { msg = string.Format("分店【{0}】已关闭，禁止发生业务!", fbranchInfo.branch_no); return false; }
            //【试用品分店不能参与配货调拨】
            if (this._branchSrv.CheckIsSampleBranch(fbranchInfo))
            {
                msg = string.Format("分店【{0}】是试用品分店，禁止发生业务!", fbranchInfo.branch_no); return false;
            }
            // Trade types are stored as strings and compared with the enum's integer value as
            // text. This mode accepts three trade types for the shipping side, while the other
            // modes accept two.
            if (fbranchInfo.trade_type != ((int)TradeType.自营).ToString() && fbranchInfo.trade_type != ((int)TradeType.加盟).ToString() && fbranchInfo.trade_type != ((int)TradeType.代理).ToString())
            { msg = "发货分店必须是自营店(仓库)和加盟店(仓库)!"; return false; }
            //也判断接收分店是否存在以及是否关闭
            t_bd_branch_info tbranchInfo = _branchSrv.GetOnlyBranch(tBranchNo.Trim(), (int)BranchType.分店);
            if (tbranchInfo == null) { msg = string.Format("分店【{0}】不存在!", tBranchNo.Trim()); return false; };
            // This setting decides whether two branches of the 加盟 trade type may transfer between
            // each other directly.
            bool transfer_in_chain_stores = _apSetSrv.TransferInChainStores();//店间直调参数
            // The rejection needs all three conditions: the applying branch's trade_type equals
            // the shipping record's, the owning branch is 加盟, and the setting is off. The owning
            // branch's type is used only for the 加盟 test.
            if (tbranchInfo.trade_type == fbranchInfo.trade_type && upfbranchinfo.trade_type == ((int)TradeType.加盟).ToString() && transfer_in_chain_stores == false)//当是加盟店分店时候
            {
                msg = "加盟店之间不能进行店间直调!"; return false;
            }

            // The applying branch must be 自营 or 加盟. The one exception is when apply_by_head reads
            // "1" and the raw, untrimmed applying code is exactly "0000"; for example, "0000 "
            // with the setting on is still rejected.
            if (tbranchInfo.trade_type != ((int)TradeType.自营).ToString() && tbranchInfo.trade_type != ((int)TradeType.加盟).ToString())
            {
                // A fresh SysSettingService is built here instead of using _sysSetSrv. The value
                // is read with "0" as its default, so a missing setting counts as off.
                var v = new Domain.Admin.Implement.SysSettingService();
                bool apply_by_head = v.GetSystemValByVarId("apply_by_head", "0", true) == "1";//配货单申请时申请店可以是总部
                if (!apply_by_head || !(tBranchNo == "0000"))
                { msg = "申请分店必须是自营店和加盟店!"; return false; }
            }
            // The closed and sample-branch checks on the applying side run only after its
            // existence and trade type rules have passed.
            if (_branchSrv.CheckIsClose(tbranchInfo)) { msg = string.Format("分店【{0}】已关闭，禁止发生业务!", fbranchInfo.branch_no); return false; }
            //【试用品分店不能参与配货调拨】
            if (this._branchSrv.CheckIsSampleBranch(tbranchInfo))
            {
                msg = string.Format("分店【{0}】是试用品分店，禁止发生业务!", fbranchInfo.branch_no); return false;
            }
            return true;
        }
        /// <summary>
        /// 批量录入明细校验前置
        /// </summary>
        /// <param name="param"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public override bool ValidateBeforeBatchInputDetails(Dictionary<string, object> param, ref string err)
        {
            // Adds no rule of its own: the result is exactly the base class's answer for batch
            // detail input.
            if (!base.ValidateBeforeBatchInputDetails(param, ref err)) return false;
            return true;
        }
        #endregion

        #region 私有方法
        #region CheckWareHouse 发货仓库
        /// <summary>
        /// 仓库模式判断发货仓库--调拨的数据校验
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckWareHouse(t_im_sheet_master master, ref string msg)
        {
            // In warehouse mode both ends are warehouses. Each is looked up as 加盟基础仓, and each has
            // its owning 分店 resolved for the trade type rules.
            string fBranchNo = master.branch_no;//发货仓库
            string tBranchNo = master.d_branch_no;//申请仓库
            if (string.IsNullOrWhiteSpace(fBranchNo)) { msg = "发货仓库编号为空!"; return false; }
            // The shipping warehouse code must be exactly six characters after trimming, unlike
            // the upper limit used in the other two modes.
            if (fBranchNo.Trim().Length != 6) { msg = "发货仓库不对!"; return false; }
            if (string.IsNullOrWhiteSpace(tBranchNo)) { msg = "申请仓库编号为空!"; return false; }
            if (tBranchNo.Trim() == fBranchNo.Trim()) { msg = "申请仓库和发货仓库不能相同!"; return false; }

            //也判断发货分店是否存在以及是否关闭
            t_bd_branch_info fbranchInfo = _branchSrv.GetOnlyBranch(fBranchNo.Trim(), (int)BranchType.加盟基础仓);
            if (fbranchInfo == null) { msg = string.Format("仓库【{0}】不存在!", fBranchNo.Trim()); return false; };
            // The owning branch comes from branch_up when it is set, otherwise from the first four
            // characters of branch_no. For example, branch_no "010203" with an empty branch_up
            // looks up "0102" as a 分店.
            t_bd_branch_info upfbranchinfo = _branchSrv.GetOnlyBranch(string.IsNullOrWhiteSpace(fbranchInfo.branch_up) ? fbranchInfo.branch_no.Substring(0, 4) : fbranchInfo.branch_up, (int)BranchType.分店);
            if (upfbranchinfo == null) { msg = string.Format("仓库【{0}】所属分店不存在!", fBranchNo.Trim()); return false; };

            //判断发货分店是否已经关闭
            if (_branchSrv.CheckIsClose(fbranchInfo)) { msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", fbranchInfo.branch_no); return false; }
            //【试用品分店不能参与配货调拨】
            if (this._branchSrv.CheckIsSampleBranch(fbranchInfo))
            {
                msg = string.Format("仓库【{0}】是试用品分店仓库，禁止发生业务!", fbranchInfo.branch_no); return false;
            }

            // The trade type rule is applied to the owning branch, not to the warehouse record
            // itself.
            if (upfbranchinfo.trade_type != ((int)TradeType.自营).ToString() && upfbranchinfo.trade_type != ((int)TradeType.加盟).ToString())
            { msg = "发货仓库必须是自营店或者加盟店的仓库!"; return false; }
            //也判断接收分店是否存在以及是否关闭
            t_bd_branch_info tbranchInfo = _branchSrv.GetOnlyBranch(tBranchNo.Trim(), (int)BranchType.加盟基础仓); ;
            if (tbranchInfo == null) { msg = string.Format("仓库【{0}】不存在!", tBranchNo.Trim()); return false; };
            // The applying warehouse's owner is resolved the same way, from branch_up or else the
            // first four characters of its branch_no.
            t_bd_branch_info upbranchinfo = _branchSrv.GetOnlyBranch(string.IsNullOrWhiteSpace(tbranchInfo.branch_up) ? tbranchInfo.branch_no.Substring(0, 4) : tbranchInfo.branch_up, (int)BranchType.分店);
            if (upbranchinfo == null) { msg = string.Format("仓库【{0}】所属分店不存在!", tBranchNo.Trim()); return false; };

            bool transfer_in_chain_stores = _apSetSrv.TransferInChainStores();//店间直调参数
            // Here the direct-transfer rule compares the two owning branches. It rejects when both
            // are 加盟 and the setting is off.
            if (upbranchinfo.trade_type == upfbranchinfo.trade_type && upfbranchinfo.trade_type == ((int)TradeType.加盟).ToString() && transfer_in_chain_stores == false)//当是加盟店分店时候
            {
                msg = "加盟店之间不能进行店间直调!"; return false;
            }

            // The head-office exception works as in the other modes: it needs apply_by_head equal
            // to "1" and the raw applying code to be exactly "0000".
            if (upbranchinfo.trade_type != ((int)TradeType.自营).ToString() && upbranchinfo.trade_type != ((int)TradeType.加盟).ToString())
            {
                var v = new Domain.Admin.Implement.SysSettingService();
                bool apply_by_head = v.GetSystemValByVarId("apply_by_head", "0", true) == "1";//配货单申请时申请店可以是总部
                if (!apply_by_head || !(tBranchNo == "0000"))
                { msg = "申请仓库必须是自营店和加盟店的仓库!"; return false; }
            }

            // The closed and sample checks use the applying warehouse record, not its owning
            // branch.
            if (_branchSrv.CheckIsClose(tbranchInfo)) { msg = string.Format("分店【{0}】已关闭，禁止发生业务!", fbranchInfo.branch_no); return false; }
            //【试用品分店不能参与配货调拨】
            if (this._branchSrv.CheckIsSampleBranch(tbranchInfo))
            {
                msg = string.Format("分店【{0}】是试用品分店，禁止发生业务!", fbranchInfo.branch_no); return false;
            }
            return true;
        }
        #endregion
        #region CheckStock 发货门店
        /// <summary>
        /// 门店模式调拨的数据校验
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckStock(t_im_sheet_master master, ref string msg)
        {
            // In store mode both codes are looked up directly as 分店 records, with no owning-branch
            // step.
            string fBranchNo = master.branch_no;//发货分店
            string tBranchNo = master.d_branch_no;//接收分店
            if (string.IsNullOrWhiteSpace(fBranchNo)) { msg = "发货分店编号为空!"; return false; }
            // Shipping codes longer than four trimmed characters are rejected here.
            if (fBranchNo.Trim().Length > 4) { msg = "发货分店不对!"; return false; }
            if (string.IsNullOrWhiteSpace(tBranchNo)) { msg = "申请分店编号为空!"; return false; }
            if (tBranchNo.Trim() == fBranchNo.Trim()) { msg = "申请分店和发货分店不能相同!"; return false; }
            t_bd_branch_info fbranchInfo = _branchSrv.GetOnlyBranch(fBranchNo.Trim(), (int)BranchType.分店);//发放分店
            if (fbranchInfo == null) { msg = string.Format("分店【{0}】不存在!", fBranchNo.Trim()); return false; }
            //判断发货分店是否已经关闭
            if (_branchSrv.CheckIsClose(fbranchInfo)) { msg = string.Format("分店【{0}】已关闭，禁止发生业务!", fbranchInfo.branch_no); return false; }
            //【试用品分店不能参与配货调拨】
            if (this._branchSrv.CheckIsSampleBranch(fbranchInfo))
            {
                msg = string.Format("分店【{0}】是试用品分店，禁止发生业务!", fbranchInfo.branch_no); return false;
            }

            // The shipping branch must be 自营 or 加盟, checked before the applying branch is even
            // looked up.
            if (fbranchInfo.trade_type != ((int)TradeType.自营).ToString() && fbranchInfo.trade_type != ((int)TradeType.加盟).ToString())
            { msg = "发货分店必须是自营店和加盟店!"; return false; }

            t_bd_branch_info tbranchInfo = _branchSrv.GetOnlyBranch(tBranchNo.Trim(), (int)BranchType.分店);//申请分店
            if (tbranchInfo == null) { msg = string.Format("分店【{0}】不存在!", tBranchNo.Trim()); return false; }

            // The direct-transfer setting is read only once both branches are known to exist.
            bool transfer_in_chain_stores = _apSetSrv.TransferInChainStores();//店间是否能相互直调参数
            // The rejection applies only when both branches share the 加盟 trade type and the
            // setting is false. Two 自营 branches always pass this rule.
            if (tbranchInfo.trade_type == fbranchInfo.trade_type && fbranchInfo.trade_type == ((int)TradeType.加盟).ToString() && transfer_in_chain_stores == false)//当是加盟店分店时候
            {
                msg = "加盟店之间不能进行店间直调!"; return false;
            }

            // A non-自营/加盟 applying branch passes only through the head-office exception:
            // apply_by_head "1" together with the untrimmed code "0000".
            if (tbranchInfo.trade_type != ((int)TradeType.自营).ToString() && tbranchInfo.trade_type != ((int)TradeType.加盟).ToString())
            {
                var v = new Domain.Admin.Implement.SysSettingService();
                bool apply_by_head = v.GetSystemValByVarId("apply_by_head", "0", true) == "1";//配货单申请时申请店可以是总部
                if (!apply_by_head || !(tBranchNo == "0000"))
                { msg = "申请分店必须是自营店和加盟店!"; return false; }
            }

            // The closed and sample rules for the applying branch are checked last in this method.
            if (_branchSrv.CheckIsClose(tbranchInfo)) { msg = string.Format("分店【{0}】已关闭，禁止发生业务!", fbranchInfo.branch_no); return false; }
            //【试用品分店不能参与配货调拨】
            if (this._branchSrv.CheckIsSampleBranch(tbranchInfo))
            {
                msg = string.Format("分店【{0}】是试用品分店，禁止发生业务!", fbranchInfo.branch_no); return false;
            }
            return true;
        }
        #endregion
        #region CheckOrderMan 申请人
        /// <summary>
        /// 对订货单的订货员进行校验 可以不存在 但是如果差值了 不能是停用
        /// </summary>
        /// <param name="manNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckOrderMan(string manNo, ref string msg)
        {
            // A null or empty applicant is allowed.
            if (string.IsNullOrWhiteSpace(manNo)) return true;
            // The trimmed number is used for the lookup, and a missing operator fails the check.
            t_sys_operator oper = _operSrv.GetOperator(manNo.Trim());
            if (oper == null) { msg = string.Format("申请人【{0}】不存在!", manNo.Trim()); return false; }
            // An applicant who exists but is blocked up fails with its own message, separate from
            // the not-found case.
            if (_operSrv.CheckIsBlockUp(oper)) { msg = string.Format("申请人【{0}】已停用！", manNo.Trim()); return false; }
            return true;
        }
        #endregion
        /// <summary>
        /// 捆绑商品（combine_sta=1）,需要检验是否维护成分商品，并且成分商品需要正常可交易、管理库存
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        private bool ValidateForCombineSta(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err)
        {
            // Only detail items whose item record has combine_sta "1" are checked. If none of the
            // details qualify, the method returns true without reading any settings.
            var itemNos = details.Select(c => c.item_no).ToList();
            var q = from i in _rep.t_bd_item_info
                    where itemNos.Contains(i.item_no) && i.combine_sta == "1"
                    select new { i.item_no };
            var lst = q.ToList();
            if (lst != null && lst.Count() > 0)
            {
                // The main-supplier setting is read once, before the loop, and applies to every
                // component checked below.
                bool IsMainSupplyRefresh = _poSetSrv.UseMainSupply();

                //需要检验每个绑定商品是否维护成分商品，并且成分商品需要正常可交易、管理库存
                foreach (var item in lst)
                {
                    // Component rows are found by matching comb_item_no to the bundle and joined
                    // to each component's item record. The sale flag subquery reads the branch
                    // price at d_branch_no's first four characters when branch_no starts with
                    // "0000", otherwise at branch_no itself. For example, branch_no "0000" with
                    // d_branch_no "010203" reads prices at "0102".
                    var query = from c in _rep.t_bd_item_combsplit
                                join i in _rep.t_bd_item_info on c.item_no equals i.item_no
                                where c.comb_item_no == item.item_no
                                select new PODetailInfo
                                {
                                    combsplit = i,
                                    item_qty = c.item_qty == null ? 0 : (decimal)c.item_qty,
                                    sale_flag =
                                     _rep.t_pc_branch_price.Where(b => b.item_no == i.item_no && b.branch_no == (master.branch_no.Substring(0, 4) == "0000" ? master.d_branch_no.Substring(0, 4) : master.branch_no)).Select(b => b.sale_flag).FirstOrDefault()
                                };
                    // One component query is executed for each flagged item, so the database is
                    // queried once per bundle.
                    var dlist = query.ToList();
                    if (dlist != null && dlist.Count > 0)
                    {
                        for (int j = 0; j < dlist.Count; j++)
                        {
                            // The projection turns a null quantity into 0, so a missing quantity
                            // fails here just as an explicit zero would.
                            if (dlist[j].item_qty == 0)
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]数量不能为0!", item.item_no, dlist[j].combsplit.item_no);
                                return false;
                            }
                            // Component rows must have status "1", item_stock "1" and, when
                            // main-supplier sync is on and a supplier is set, a main_supcust equal
                            // to the trimmed supcust_no; the first failure ends the check.
                            if (!dlist[j].combsplit.status.Equals("1"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不允许采购!", item.item_no, dlist[j].combsplit.item_no);
                                return false;
                            }
                            if (!dlist[j].combsplit.item_stock.Equals("1"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不管理库存!", item.item_no, dlist[j].combsplit.item_no);
                                return false;
                            }
                            //开启采购单供应商同步 成分商品的主供应商  和  选中的主供应商 不一致不能保存！
                            if (IsMainSupplyRefresh && !string.IsNullOrWhiteSpace(master.supcust_no))
                            {
                                if (!dlist[j].combsplit.main_supcust.Equals(master.supcust_no.Trim()))
                                {
                                    err = string.Format("捆绑商品[{0}]的成分商品[{1}]的主供应商与选择的供应商不一致!", item.item_no, dlist[j].combsplit.item_no);
                                    return false;
                                }
                            }
                            // When the shipping code starts with "0000", the component's own item
                            // sale_flag is used. Otherwise the branch price flag is used, and a
                            // component with no branch price row counts as "0".
                            var sale_flag = "0";
                            if (master.branch_no.Substring(0, 4) == "0000")
                            {
                                sale_flag = dlist[j].combsplit.sale_flag;
                            }
                            else
                            {
                                sale_flag = dlist[j].sale_flag == null ? "0" : dlist[j].sale_flag;
                            }
                            //如果成分商品在渠道商品里不存在就是有效的 在店铺里就用常规库存成分商品的状态
                            //商品状态:0有效 1暂停 2淘汰 3停购  
                            if (sale_flag.Equals("3"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]是停购商品!", item.item_no, dlist[j].combsplit.item_no);
                                return false;
                            }
                            // Only flags "3" and "2" are rejected. Any other value, including "0"
                            // and "1", lets the component pass.
                            if (sale_flag.Equals("2"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]是淘汰商品!", item.item_no, dlist[j].combsplit.item_no);
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // A flagged item with no component rows fails, so every such item must
                        // have at least one component defined.
                        err = string.Format("商品[{0}]是捆绑商品,需要定义成分商品!", item.item_no);
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// 商品类别为企业内加工的商品，需要检验是否维护成分商品，并且成分商品需要正常可交易、管理库存
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        private bool ValidateForAutoProcess(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err)
        {
            // The same rules are applied to detail items with combine_sta "P". Unlike the bundle
            // check, this one runs on new save, update and approve alike, and full item rows are
            // loaded although only item_no is read from them.
            var itemNos = details.Select(c => c.item_no).ToList();
            IQueryable<t_bd_item_info> q = from i in _rep.t_bd_item_info
                                           where itemNos.Contains(i.item_no) && i.combine_sta == "P"
                                           select i;
            var lst = q.ToList();
            if (lst != null && lst.Count() > 0)
            {
                // Read once per call, this setting controls the supplier comparison for every
                // component of every flagged item.
                bool IsMainSupplyRefresh = _poSetSrv.UseMainSupply();
                //需要检验每个绑定商品是否维护成分商品，并且成分商品需要正常可交易、管理库存
                foreach (var item in lst)
                {
                    // The branch used for the sale flag follows the same rule as the bundle check:
                    // d_branch_no's first four characters when branch_no starts with "0000",
                    // otherwise branch_no.
                    var query = from c in _rep.t_bd_item_combsplit
                                join i in _rep.t_bd_item_info on c.item_no equals i.item_no
                                where c.comb_item_no == item.item_no
                                select new PODetailInfo
                                {
                                    combsplit = i,
                                    item_qty = c.item_qty == null ? 0 : (decimal)c.item_qty,
                                    sale_flag =
                                    _rep.t_pc_branch_price.Where(b => b.item_no == i.item_no && b.branch_no == (master.branch_no.Substring(0, 4) == "0000" ? master.d_branch_no.Substring(0, 4) : master.branch_no)).Select(b => b.sale_flag).FirstOrDefault()
                                };
                    var dlist = query.ToList();
                    if (dlist != null && dlist.Count > 0)
                    {
                        for (int j = 0; j < dlist.Count; j++)
                        {
                            // The order of the tests fixes which message the user sees: quantity,
                            // then status, then stock management, then supplier, then sale flag.
                            if (dlist[j].item_qty == 0)
                            {
                                err = string.Format("自动加工商品[{0}]的成分商品[{1}]数量不能为0!", item.item_no, dlist[j].combsplit.item_no);
                                return false;
                            }
                            if (!dlist[j].combsplit.status.Equals("1"))
                            {
                                err = string.Format("自动加工商品[{0}]的成分商品[{1}]不允许采购!", item.item_no, dlist[j].combsplit.item_no);
                                return false;
                            }
                            if (!dlist[j].combsplit.item_stock.Equals("1"))
                            {
                                err = string.Format("自动加工商品[{0}]的成分商品[{1}]不管理库存!", item.item_no, dlist[j].combsplit.item_no);
                                return false;
                            }
                            //开启采购单供应商同步 成分商品的主供应商  和  选中的主供应商 不一致不能保存！
                            if (IsMainSupplyRefresh && !string.IsNullOrWhiteSpace(master.supcust_no))
                            {
                                // The supplier comparison runs only when the setting is on and the
                                // sheet has a non-blank supcust_no. The component's main_supcust
                                // must then equal the trimmed supplier exactly.
                                if (!dlist[j].combsplit.main_supcust.Equals(master.supcust_no.Trim()))
                                {
                                    err = string.Format("自动加工商品[{0}]的成分商品[{1}]的主供应商与选择的供应商不一致!", item.item_no, dlist[j].combsplit.item_no);
                                    return false;
                                }
                            }
                            // When no branch price row exists outside the "0000" case, the flag
                            // defaults to "0" and the component is treated as valid.
                            var sale_flag = "0";
                            if (master.branch_no.Substring(0, 4) == "0000")//当默认门店是 0000时候
                            {
                                sale_flag = dlist[j].combsplit.sale_flag;
                            }
                            else
                            {
                                sale_flag = dlist[j].sale_flag == null ? "0" : dlist[j].sale_flag;
                            }//商品状态:0有效 1暂停 2淘汰 3停购  
                            // Only flags "3" and "2" block the sheet. Any other flag lets the
                            // component pass.
                            if (sale_flag.Equals("3"))
                            {
                                err = string.Format("自动加工商品[{0}]的成分商品[{1}]是停购商品!", item.item_no, dlist[j].combsplit.item_no);
                                return false;
                            }
                            if (sale_flag.Equals("2"))
                            {
                                err = string.Format("自动加工商品[{0}]的成分商品[{1}]是淘汰商品!", item.item_no, dlist[j].combsplit.item_no);
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // An auto-process item without any component rows is rejected.
                        err = string.Format("商品[{0}]是自动加工商品,需要定义成分商品!", item.item_no);
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// 判断是否有非法商品
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <param name="focus"></param>
        /// <returns></returns>
        private bool IsHaveInvalidItemNo(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus = null)
        {
            //校验发货门店（发货仓库）
            if (base.CheckValidateItemNo(master.branch_no, details, ref err, focus)) return true;
            //校验申请门店（申请仓库）
            if (base.CheckValidateItemNo(master.d_branch_no, details, ref err, focus)) return true;
            // Reached only when both branches accepted every detail item. The shipping branch is
            // checked first, so the applying branch is checked only if the shipping branch passed.
            return false;
        }
        #endregion

        #region 内部类
        /// <summary>
        /// 成分商品明细信息
        /// </summary>
        private class PODetailInfo
        {
            /// <summary>
            /// combsplit holds the component's item record from the join. sale_flag comes from the
            /// branch price subquery and is null when there is no row. item_qty is the component
            /// quantity, with null mapped to 0.
            /// </summary>
            public t_bd_item_info combsplit;
            public string sale_flag;
            public decimal item_qty;
        }
        #endregion
    }
}
