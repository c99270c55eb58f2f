/*
 * Validates requisition sheets (a master row plus detail lines) before a new save, an update save,
 * approval and batch detail input, and returns false with the reason in err when a rule fails.
 * Both save paths run the master checks, then the item checks, then the base validator, then the
 * package-ratio check. The item checks run a single SQL lookup of item and branch-price rows.
 * Approval runs the master checks and the stock-ceiling check instead of the item checks. The
 * master checks pick one of three branch-pair validators from the send_open_branch system value
 * and the DcmBranchModel setting, and queries go through _rep from the base class.
 */
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Domain.DCM.Contract;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement; 
namespace JalviNo.CalteNo.Domain.DCM.Implement
{
    /// <summary>
    /// 要货单验证器
    /// </summary>
    public class DYValidator : BaseBusinessValidator<t_pm_sheet_master, t_pm_sheet_detail>, IPIValidator
    {
        /// <summary>
        /// 供应商服务
        /// </summary>
        private ISupplyService _supSrv = new SupplyService();
        /// <summary>
        /// 要货设置服务
        /// </summary>
        private IDYSetting _dySetSrv = new DYSetting();
        /// <summary>
        /// 操作员服务
        /// </summary>
        IOperService _operSrv = new OperService();
        /// <summary>
        /// 机构服务
        /// </summary>
        IBranchService _branchSrv = new BranchService();
        /// <summary>
        /// 采购设置服务
        /// </summary>
        IPOSetting _poSetSrv = new POSetting();
        /// <summary>
        /// 分发设置服务
        /// </summary>
        IDISetting _diSetSrv = new DISetting();
        /// <summary>
        /// 系统设置服务
        /// </summary>
        ISysSettingService _sysSetSer = new SysSettingService();
        /// <summary>
        /// 保存要货单前的验证
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <returns></returns>
        public override bool ValidateBeforeNewSave(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err, FocusHelper focus)
        {
            // Master errors stop the save before any item query runs; in that case err holds every
            // master message found, one per line, not just the first.
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            // This runs only after the master passed, so branch_no and d_branch_no are non-blank
            // when the item checks put them into the SQL parameters and call Substring on them.
            if (!ValidateForItems(master, details, ref err))
            {
                return false;
            }
            // The base validator runs after the sheet-specific checks. Its result is kept so that
            // the package-ratio check is skipped when it fails.
            var result = base.ValidateBeforeNewSave(master, details, ref err, focus);

            // The package-ratio check runs only after the base validation succeeds, because the
            // && short-circuits. Updates run it the same way.
            result = result && CheckPackageRatio(details, ref err);

            return result;
        }

        /// <summary>
        /// 检查分店保存明细前的条件
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public override bool ValidateBeforeUpdateSave(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, IList<t_pm_sheet_detail> addedDetails, IList<t_pm_sheet_detail> updatedDetails, IList<t_pm_sheet_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            // The order is the same as for a new save. The added, updated and deleted lists go
            // only to the base validator, while the item checks and the package-ratio check look
            // at the full details list.
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            if (!ValidateForItems(master, details, ref err))
            {
                return false;
            }
            var result = base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
            result = result && CheckPackageRatio(details, ref err);

            return result;
        }

        /// <summary>
        /// 审核前的验证
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public override bool ValidateBeforeApprove(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err, FocusHelper focus)
        {
            // Approval re-runs the master checks but not the item or package-ratio checks. It adds
            // the stock-ceiling check, which is keyed on the requesting branch number.
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            // ValidateStockTarget can return true and still set err when the bound-in setting only
            // warns, so err may already hold that text when the base approval check runs.
            if (!ValidateStockTarget(details, master.branch_no, ref err))
            {
                return false;
            }
            var result = base.ValidateBeforeApprove(master, details, ref err, focus);

            return result;
        }

        /// <summary>
        /// 检查主表
        /// </summary>
        /// <param name="model"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool ValidateMaster(t_pm_sheet_master model, ref string msg)
        {
            // Messages are collected rather than returned at the first failure, so one call
            // reports branch, applicant and valid-date problems together.
            StringBuilder sb = new StringBuilder();
            // tmp is shared by the checks below. Each check writes it only when it fails, and it
            // is appended only after a failure, so a passing check never appends an earlier
            // message.
            string tmp = "";
            // The value is read with default "0", and only the exact string "1" selects the
            // warehouse check.
            bool isOpenWareHouse = _sysSetSer.GetSystemValByVarId("send_open_branch", "0", true) == "1";//开启仓存发货
            // A non-zero model selects CheckBranchMulModel, which applies number-length rules for
            // models 1 and 2. Zero falls back to CheckBranch.
            int branchModel = _dySetSrv.DcmBranchModel();
            //检查分店或仓库
            if (isOpenWareHouse)
            {
                if (!CheckWareHouse(model, ref tmp))
                {
                    sb.AppendLine(tmp);
                }
            }
            else
            {
                // This branch is reached only when warehouse mode is off, so CheckBranch is always
                // given false here and its warehouse wording and level-6 lookups do not apply from
                // this call.
                if (branchModel != 0)
                {
                    if (!CheckBranchMulModel(model, branchModel, ref tmp))
                    {
                        sb.AppendLine(tmp);
                    }
                }
                else if (!CheckBranch(model, isOpenWareHouse, ref tmp))
                {
                    sb.AppendLine(tmp);
                }

            }

            //检查经办人
            if (!CheckOrderMan(model.order_man, ref tmp))
            {
                sb.AppendLine(tmp);
            }
            //检查有效期限
            if (!model.valid_date.HasValue)
            {
                // A missing valid date is reported directly. CheckPayDate runs only when a value
                // is present.
                sb.AppendLine("有效期限不能为空！");
            }
            else if (!CheckPayDate(model.valid_date.Value, ref tmp))
            {
                sb.AppendLine(tmp);
            }

            // On success msg is left exactly as the caller passed it.
            if (sb.Length > 0)
            {
                msg = sb.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查批量录入明细前的验证
        /// </summary>
        /// <param name="param"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public override bool ValidateBeforeBatchInputDetails(Dictionary<string, object> param, ref string err)
        {
            // This adds no rules of its own, so the result is always the base validator's result.
            if (!base.ValidateBeforeBatchInputDetails(param, ref err))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查门店信息
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckBranch(t_pm_sheet_master master, bool isOpenWareHouse, ref string msg)
        {
            // The checks run in a fixed order and return at the first failure: blank numbers,
            // delivery-number length, identical numbers, then the requesting branch's existence,
            // closed state and sample state. After that come the delivery branch's existence, the
            // trade-type pairing rules, and last the delivery branch's closed and sample state.
            string branchNo = master.branch_no;
            string dBranchNo = master.d_branch_no;
            if (string.IsNullOrWhiteSpace(branchNo))
            {
                msg = string.Format("要货{0}编号为空!", isOpenWareHouse ? "仓库" : "分店");
                return false;
            }
            if (string.IsNullOrWhiteSpace(dBranchNo))
            {
                msg = string.Format("到货{0}编号为空!", isOpenWareHouse ? "仓库" : "分店");
                return false;
            }
            // With warehouse mode off, a trimmed delivery number longer than four characters is
            // refused; for example "000101" fails and "0001" passes. Shorter numbers pass this
            // test and are left to the lookup.
            if (dBranchNo.Trim().Length > 4 && !isOpenWareHouse)
            {
                msg = "发货分店不对!";
                return false;
            }
            // The comparison uses trimmed values, so "0001 " and "0001" count as the same branch.
            if (dBranchNo.Trim() == branchNo.Trim())
            {
                msg = string.Format("要货{0}和到货{0}不能相同!", isOpenWareHouse ? "仓库" : "分店");
                return false;
            }
            // The lookup level is 6 in warehouse mode and 4 otherwise, which matches the number
            // lengths this class accepts for warehouses and stores.
            t_bd_branch_info branchMaster = _branchSrv.GetOnlyBranch(branchNo.Trim(), isOpenWareHouse ? 6 : 4);
            if (branchMaster == null)
            {
                msg = string.Format("{0}【{1}】不存在!", isOpenWareHouse ? "仓库" : "分店", branchNo.Trim());
                return false;
            }
            // The closed and sample messages show branch_no from the returned record, not the text
            // that was entered.
            if (_branchSrv.CheckIsClose(branchMaster))
            {
                msg = string.Format("{0}【{1}】已关闭，禁止发生业务!", isOpenWareHouse ? "仓库" : "分店", branchMaster.branch_no);
                return false;
            }
            if (_branchSrv.CheckIsSampleBranch(branchMaster))
            {
                msg = string.Format("{0}【{1}】是试用品分店，禁止发生业务!", isOpenWareHouse ? "仓库" : "分店", branchMaster.branch_no);
                return false;
            }
            // The delivery branch's closed and sample checks are held back until after the
            // trade-type rules, so a bad pairing is reported before either state.
            t_bd_branch_info DBranchMaster = _branchSrv.GetOnlyBranch(dBranchNo.Trim(), isOpenWareHouse ? 6 : 4);
            if (DBranchMaster == null)
            {
                msg = string.Format("{0}【{1}】不存在!", isOpenWareHouse ? "仓库" : "分店", dBranchNo.Trim());
                return false;
            }

            //加盟店之间不能互相要货
            if (branchMaster.trade_type == DBranchMaster.trade_type && branchMaster.trade_type == "8")
            {
                msg = "加盟店之间不能进行店间要货!";
                return false;
            }

            // Trade types are compared as exact strings. A requester of type "0" must pair with
            // delivery type "2", whatever its other fields hold.
            if (branchMaster.trade_type == "0" && DBranchMaster.trade_type != "2")
            {
                msg = "总部只能向配送中心要货!";
                return false;
            }
            // For a type "1" requester whose supplier is neither "0" nor "2", the
            // JoinHeadAllocation setting decides. When it is on, a type "1" supplier is also
            // accepted. When it is off, the request is refused.
            if (branchMaster.trade_type == "1" && DBranchMaster.trade_type != "0" && DBranchMaster.trade_type != "2")
            {
                if (_dySetSrv.JoinHeadAllocation())
                {
                    if (DBranchMaster.trade_type != "1")
                    {
                        msg = "加盟总部/加盟商只能向总部或配送中心或加盟总部/加盟商要货!";
                        return false;
                    }
                }
                else
                {
                    msg = "加盟总部/加盟商只能向总部或配送中心要货!";
                    return false;
                }
            }
            //总店直营店能向总店、配送中心要货。加盟的分店不能向总店要货
            if (branchMaster.branch_header == "0000")
            {
                // Under header "0000", a type "3" or "8" branch may still request from a supplier
                // of another type if either class number is empty, or if the requester's trimmed
                // class number starts with the supplier's. For example, "0102" against "01" passes
                // and "0201" against "01" fails.
                if ((branchMaster.trade_type == "3" || branchMaster.trade_type == "8") && (DBranchMaster.trade_type != "0" && DBranchMaster.trade_type != "2")
                    && !string.IsNullOrEmpty(branchMaster.branch_clsno) && !string.IsNullOrEmpty(DBranchMaster.branch_clsno) &&
                    !branchMaster.branch_clsno.Trim().StartsWith(DBranchMaster.branch_clsno.Trim()))//加盟
                {
                    msg = "分店只能向总部或配送中心要货!";
                    return false;
                }
            }
            else if (branchMaster.trade_type == "3" || branchMaster.trade_type == "8")
            {
                // Outside header "0000", type "3" and "8" branches may request only from a type
                // "1" supplier.
                if (DBranchMaster.trade_type != "1")
                {
                    msg = "分店只能向加盟总部/加盟商要货!";
                    return false;
                }
            }

            //配送中心只能向总部或者配送中心要货
            if (branchMaster.trade_type == "2" && DBranchMaster.trade_type != "2" && DBranchMaster.trade_type != "0")
            {
                msg = "配送中心只能向总部或配送中心要货!";
                return false;
            }
            if (_branchSrv.CheckIsClose(DBranchMaster))
            {
                msg = string.Format("分店【{0}】已关闭，禁止发生业务!", DBranchMaster.branch_no);
                return false;
            }
            if (_branchSrv.CheckIsSampleBranch(DBranchMaster))
            {
                msg = string.Format("分店【{0}】是试用品分店，禁止发生业务!", DBranchMaster.branch_no);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查门店信息
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckWareHouse(t_pm_sheet_master master, ref string msg)
        {
            // The pairing rules are the same as in CheckBranch, but they are applied to the store
            // that owns each warehouse rather than to the warehouses themselves. Warehouses are
            // looked up at level 6 and owning stores at level 4.
            string branchNo = master.branch_no;
            string dBranchNo = master.d_branch_no;
            if (string.IsNullOrWhiteSpace(branchNo))
            {
                msg = "要货仓库编号为空!";
                return false;
            }
            if (string.IsNullOrWhiteSpace(dBranchNo))
            {
                msg = "到货仓库编号为空!";
                return false;
            }
            // A trimmed delivery number shorter than six characters is refused, and longer ones
            // pass this test. The requesting number gets no length check here.
            if (dBranchNo.Trim().Length < 6)
            {
                msg = "发货仓库不对!";
                return false;
            }
            if (dBranchNo.Trim() == branchNo.Trim())
            {
                msg = string.Format("要货仓库和到货仓库不能相同!");
                return false;
            }

            #region 要货

            //要货部分
            t_bd_branch_info branchMaster = _branchSrv.GetOnlyBranch(branchNo.Trim(), 6);
            if (branchMaster == null)
            {
                msg = string.Format("仓库【{0}】不存在!", branchNo.Trim());
                return false;
            }
            if (_branchSrv.CheckIsClose(branchMaster))
            {
                msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", branchMaster.branch_no);
                return false;
            }
            // The owning store is branch_up when that field is set, otherwise the first four
            // characters of the warehouse number. For example, warehouse "000102" with an empty
            // branch_up maps to store "0001".
            t_bd_branch_info trBranch = _branchSrv.GetOnlyBranch(string.IsNullOrWhiteSpace(branchMaster.branch_up) ? branchMaster.branch_no.Substring(0, 4) : branchMaster.branch_up, 4);
            if (trBranch == null)
            {
                msg = string.Format("仓库【{0}】所属分店不存在!", branchNo.Trim());
                return false;
            }
            // On the requesting side only the owning store's sample state is checked. The
            // warehouse record itself is checked only for being closed.
            if (_branchSrv.CheckIsSampleBranch(trBranch))
            {
                msg = string.Format("仓库所属分店【{0}】是试用品分店，禁止发生业务!", branchMaster.branch_no);
                return false;
            }

            #endregion

            // The delivery warehouse goes through the same lookup, closed check and owner
            // resolution as the requesting one.
            t_bd_branch_info DBranchMaster = _branchSrv.GetOnlyBranch(dBranchNo.Trim(), 6);
            if (DBranchMaster == null)
            {
                msg = string.Format("仓库【{0}】不存在!", dBranchNo.Trim());
                return false;
            }
            if (_branchSrv.CheckIsClose(DBranchMaster))
            {
                msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", DBranchMaster.branch_no);
                return false;
            }

            t_bd_branch_info DTrBranch = _branchSrv.GetOnlyBranch(string.IsNullOrWhiteSpace(DBranchMaster.branch_up) ? DBranchMaster.branch_no.Substring(0, 4) : DBranchMaster.branch_up, 4);
            if (DTrBranch == null)
            {
                msg = string.Format("仓库【{0}】所属分店不存在!", dBranchNo.Trim());
                return false;
            }

            //加盟店之间不能互相要货
            if (trBranch.trade_type == DTrBranch.trade_type && trBranch.trade_type == "8")
            {
                msg = "加盟店之间不能进行店间要货!";
                return false;
            }

            if (trBranch.trade_type == "0" && DTrBranch.trade_type != "2")
            {
                msg = "总部只能向配送中心要货!";
                return false;
            }
            if (trBranch.trade_type == "1" && DTrBranch.trade_type != "0" && DTrBranch.trade_type != "2")
            {
                if (_dySetSrv.JoinHeadAllocation())
                {
                    if (DTrBranch.trade_type != "1")
                    {
                        msg = "加盟总部/加盟商只能向总部或配送中心或加盟总部/加盟商要货!";
                        return false;
                    }
                }
                else
                {
                    msg = "加盟总部/加盟商只能向总部或配送中心要货!";
                    return false;
                }
            }
            //总店直营店能向总店、配送中心、要货。加盟的分店不能向总店要货
            if (trBranch.branch_header == "0000")
            {
                // The class-prefix test uses the requesting warehouse's own class number against
                // the delivery owner's class number, while the trade types and header come from
                // the owning stores.
                if ((trBranch.trade_type == "3" || trBranch.trade_type == "8") && (DTrBranch.trade_type != "0" && DTrBranch.trade_type != "2")
                    && !string.IsNullOrEmpty(branchMaster.branch_clsno) && !string.IsNullOrEmpty(DTrBranch.branch_clsno) &&
                    !branchMaster.branch_clsno.Trim().StartsWith(DTrBranch.branch_clsno.Trim()))//加盟
                {
                    msg = "分店只能向总部或配送中心要货!";
                    return false;
                }
            }
            else if (trBranch.trade_type == "3" || trBranch.trade_type == "8")
            {
                if (DTrBranch.trade_type != "1")
                {
                    msg = "分店只能向加盟总部/加盟商要货!";
                    return false;
                }
            }

            //配送中心只能向总部或者配送中心要货
            if (trBranch.trade_type == "2" && DTrBranch.trade_type != "2" && DTrBranch.trade_type != "0")
            {
                msg = "配送中心只能向总部或配送中心要货!";
                return false;
            }

            // The delivery owner's sample check runs last, after all pairing rules have passed.
            if (_branchSrv.CheckIsSampleBranch(DTrBranch))
            {
                msg = string.Format("仓库所属分店【{0}】是试用品分店，禁止发生业务!", DBranchMaster.branch_no);
                return false;
            }
            return true;
        }


        /// <summary>
        /// 检查门店信息,适用于多机构要货模式
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckBranchMulModel(t_pm_sheet_master master, int model, ref string msg)
        {
            // A requesting store (looked up at level 4) is checked against a delivery organisation
            // whose allowed number length depends on model: 0 needs 4 characters, 1 accepts 4 or
            // 6, and 2 needs 6. Any other model value skips the length checks.
            string branchNo = master.branch_no;
            string dBranchNo = master.d_branch_no;
            if (string.IsNullOrWhiteSpace(branchNo))
            {
                msg = "要货分店编号为空!";
                return false;
            }
            if (string.IsNullOrWhiteSpace(dBranchNo))
            {
                msg = string.Format("发货{0}编号为空!", model == 0 ? "分店" : "机构");
                return false;
            }
            if (model == 0 && dBranchNo.Trim().Length != 4)
            {
                msg = "发货分店不对!";
                return false;
            }
            if (model == 1 && (dBranchNo.Trim().Length != 4 && dBranchNo.Trim().Length != 6))
            {
                msg = "发货机构不对!";
                return false;
            }
            if (model == 2 && dBranchNo.Trim().Length != 6)
            {
                msg = "发货机构不对!";
                return false;
            }
            // The identical-number test follows the length tests, so a same-number request with a
            // bad length reports the length first.
            if (dBranchNo.Trim() == branchNo.Trim())
            {
                msg = string.Format("要货分店和到发货{0}不能相同!", model == 0 ? "分店" : "机构");
                return false;
            }
            t_bd_branch_info branchMaster = _branchSrv.GetOnlyBranch(branchNo.Trim(), 4);
            if (branchMaster == null)
            {
                msg = string.Format("分店【{0}】不存在!", branchNo.Trim());
                return false;
            }
            if (_branchSrv.CheckIsClose(branchMaster))
            {
                msg = string.Format("分店【{0}】已关闭，禁止发生业务!", branchMaster.branch_no);
                return false;
            }
            if (_branchSrv.CheckIsSampleBranch(branchMaster))
            {
                msg = string.Format("分店【{0}】是试用品分店，禁止发生业务!", branchMaster.branch_no);
                return false;
            }
            // The lookup level is the trimmed length of dBranchNo, as in the length checks above.
            t_bd_branch_info DBranchMaster = _branchSrv.GetOnlyBranch(dBranchNo.Trim(), dBranchNo.Trim().Length);
            if (DBranchMaster == null)
            {
                msg = string.Format("{0}【{1}】不存在!", model == 0 ? "分店" : "机构", dBranchNo.Trim());
                return false;
            }
            if (_branchSrv.CheckIsClose(DBranchMaster))
            {
                msg = string.Format("{0}【{1}】已关闭，禁止发生业务!", model == 0 ? "分店" : "机构", DBranchMaster.branch_no);
                return false;
            }
            // A four-character delivery record is its own store. A longer one resolves to
            // branch_up or, when that is blank, to its first four characters; for example "000203"
            // becomes "0002". The trade-type rules below use this resolved store.
            t_bd_branch_info DTrBranch = DBranchMaster.branch_no.Length == 4 ? DBranchMaster : _branchSrv.GetOnlyBranch(string.IsNullOrWhiteSpace(DBranchMaster.branch_up) ? DBranchMaster.branch_no.Substring(0, 4) : DBranchMaster.branch_up, 4);
            if (DTrBranch == null)
            {
                msg = string.Format("机构【{0}】所属分店不存在!", dBranchNo.Trim());
                return false;
            }

            // Unlike CheckBranch, the type "8" refusal applies only when the delivery organisation
            // is the requester itself or sits directly under it, with branch_up equal to the
            // requester's number. The delivery side's type is not compared.
            if (DBranchMaster.branch_up == branchMaster.branch_no || DBranchMaster.branch_no == branchMaster.branch_no)
            {
                //加盟店之间不能互相要货
                if (branchMaster.trade_type == "8")
                {
                    msg = "加盟店之间不能进行店间要货!";
                    return false;
                }
            }

            // From here on, the requester's own type is paired with the resolved delivery store's
            // type, using the same rules as CheckBranch.
            if (branchMaster.trade_type == "0" && DTrBranch.trade_type != "2")
            {
                msg = "总部只能向配送中心要货!";
                return false;
            }
            if (branchMaster.trade_type == "1" && DTrBranch.trade_type != "0" && DTrBranch.trade_type != "2")
            {
                if (_dySetSrv.JoinHeadAllocation())
                {
                    if (DTrBranch.trade_type != "1")
                    {
                        msg = "加盟总部/加盟商只能向总部或配送中心或加盟总部/加盟商要货!";
                        return false;
                    }
                }
                else
                {
                    msg = "加盟总部/加盟商只能向总部或配送中心要货!";
                    return false;
                }
            }
            //总店直营店能向总店、配送中心要货。加盟的分店不能向总店要货
            if (branchMaster.branch_header == "0000")
            {
                if ((branchMaster.trade_type == "3" || branchMaster.trade_type == "8") && (DTrBranch.trade_type != "0" && DTrBranch.trade_type != "2")
                    && !string.IsNullOrEmpty(branchMaster.branch_clsno) && !string.IsNullOrEmpty(DTrBranch.branch_clsno) &&
                    !branchMaster.branch_clsno.Trim().StartsWith(DTrBranch.branch_clsno.Trim()))//加盟
                {
                    msg = "分店只能向总部或配送中心要货!";
                    return false;
                }
            }
            else if (branchMaster.trade_type == "3" || branchMaster.trade_type == "8")
            {
                if (DTrBranch.trade_type != "1")
                {
                    msg = "分店只能向加盟总部/加盟商要货!";
                    return false;
                }
            }


            //配送中心只能向总部或者配送中心要货
            if (branchMaster.trade_type == "2" && DTrBranch.trade_type != "2" && DTrBranch.trade_type != "0")
            {
                msg = "配送中心只能向总部或配送中心要货!";
                return false;
            }
            // Only the resolved store's sample state is checked, but the message names the
            // organisation number that was entered.
            if (_branchSrv.CheckIsSampleBranch(DTrBranch))
            {
                msg = string.Format("机构【{0}】是试用品机构，禁止发生业务!", DBranchMaster.branch_no);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查经办人
        /// </summary>
        /// <param name="manNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        bool CheckOrderMan(string manNo, ref string msg)
        {
            // A null or blank applicant is allowed; only a non-blank number must exist and be active.
            if (string.IsNullOrWhiteSpace(manNo)) return true;
            // The trimmed number is used both for the lookup and in the messages. A missing
            // operator and a stopped operator produce separate messages.
            var man = _operSrv.GetOperator(manNo.Trim());
            if (man == null)
            {
                msg = string.Format("申请人【{0}】不存在!", manNo.Trim());
                return false;
            }
            if (_operSrv.CheckIsBlockUp(man))
            {
                msg = string.Format("申请人【{0}】已停用！", manNo.Trim());
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查有效期限
        /// </summary>
        /// <param name="date"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckPayDate(DateTime date, ref string msg)
        {
            // Only the date parts are compared with the local current date, so a valid date of
            // today passes at any hour and yesterday fails.
            var d = date.Date;
            if (d.CompareTo(DateTime.Now.Date) < 0)
            {
                msg = "有效期限不能早于当前日期！";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Row shape for the query in ValidateForItems. The property names match the selected
        /// column names.
        /// </summary>
        public class ValidateItem
        {
            public string item_no { get; set; }
            public string sale_flag { get; set; }
            public string branch_no { get; set; }

            /// <summary>
            /// 捆绑商品“1”,自动加工商品“P”,正常商品空
            /// </summary>
            public string combine_sta { get; set; }
        }
        /// <summary>
        /// One query fetches item rows joined to price rows of both sheet branches. The sheet is
        /// refused if any item has sale_flag "2" at the delivery branch, then at the requesting
        /// branch, and then the components of bundle ("1") and auto-processed ("P") items are
        /// checked.
        /// </summary>
        private bool ValidateForItems(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err)
        {
            // Duplicate item numbers each get their own parameter, and an IN list with repeats
            // still returns each matching row once.
            var itemList = details.Select(c => c.item_no).ToList();
            string sql = @"select i.item_no,info.sale_flag,info.branch_no,i.combine_sta
from t_bd_item_info i
inner join t_pc_branch_price info on info.item_no=i.item_no
where info.branch_no in (@d_branch_no,@branch_no) and i.item_no in ({0})
            ";
            List<System.Data.SqlClient.SqlParameter> paramList = new List<System.Data.SqlClient.SqlParameter>();
            List<string> itemParams = new List<string>();
            // Each item becomes a named parameter, @item_no0, @item_no1 and so on. Only those
            // names are formatted into the SQL text. A null item number is sent as an empty
            // string.
            for (int idx = 0; idx < itemList.Count; idx++)
            {
                itemParams.Add("@item_no" + idx);
                paramList.Add(new System.Data.SqlClient.SqlParameter("@item_no" + idx, itemList[idx] ?? ""));
            }
            // With no details the IN list becomes '', so the statement always has a non-empty
            // list.
            sql = string.Format(sql, itemParams.Count > 0 ? string.Join(",", itemParams) : "''");
            paramList.Add(new System.Data.SqlClient.SqlParameter("@branch_no", master.branch_no));
            paramList.Add(new System.Data.SqlClient.SqlParameter("@d_branch_no", master.d_branch_no));
            // Rows come from both branches, so an item can appear twice, once per branch, and
            // branch_no tells them apart. An item with no price row at either branch returns
            // nothing and skips every check below.
            var validateItems = _rep.QueryReadUncommitted<ValidateItem>(sql, paramList.ToArray());
            // A null result lets the sheet pass with no item checks.
            if (validateItems == null) { return true; }
            #region 判断淘汰商品
            // The delivery branch is checked first, so when items are retired at both branches
            // only the delivery branch's items are reported. Branch numbers are compared untrimmed
            // with the master values.
            if (validateItems.Any(i => i.sale_flag == "2" && i.branch_no == master.d_branch_no))
            {
                // Every retired item at that branch is listed, joined by commas; for example,
                // items A and B give "A,B".
                var items = validateItems.Where(i => i.sale_flag == "2" && i.branch_no == master.d_branch_no).Select(e => e.item_no);
                var itemNos = string.Join(",", items.ToArray());
                err = string.Format("商品【{0}】在门店【{1}】已淘汰,禁止发生业务！", itemNos, master.d_branch_no);
                return false;
            }
            if (validateItems.Any(i => i.sale_flag == "2" && i.branch_no == master.branch_no))
            {
                var items = validateItems.Where(i => i.sale_flag == "2" && i.branch_no == master.branch_no).Select(e => e.item_no);
                var itemNos = string.Join(",", items.ToArray());
                err = string.Format("商品【{0}】在门店【{1}】已淘汰,禁止发生业务！", itemNos, master.branch_no);
                return false;
            }
            #endregion
            #region 判断捆绑商品
            // The component checks receive the row list, so an item priced at both branches is
            // checked once per row.
            if (!ValidateForCombineSta(master, details, ref err, validateItems))
            {
                return false;
            }
            if (!ValidateForAutoProcess(master, details, ref err, validateItems))
            {
                return false;
            }
            #endregion
            return true;
        }

        /// <summary>
        /// Holds one component row: the component's item record, its quantity in the parent (null
        /// read as 0), and the sale flag from the matched branch price row.
        /// </summary>
        class PODetailInfo
        {
            public t_bd_item_info combsplit { get; set; }
            public string sale_flag { get; set; }
            public decimal item_qty { get; set; }
        }
        /// <summary>
        /// 捆绑商品
        /// </summary>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        private bool ValidateForCombineSta(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err, IEnumerable<ValidateItem> validateItems)
        {
            // Only rows with combine_sta "1" are checked. For each one, the components are joined
            // to item info and branch prices, and the first failing rule ends the whole check.
            var queryItems = validateItems.Where(i => i.combine_sta == "1");
            if (queryItems != null && queryItems.Count() > 0)
            {
                foreach (ValidateItem item in queryItems)
                {
                    // When the requesting number starts with "0000", the price filter compares the
                    // column with itself, so price rows of every branch match and a component can
                    // appear once per priced branch. Otherwise only price rows for the first four
                    // characters of the requesting number match.
                    var combsplitList =
                       (from c in _rep.t_bd_item_combsplit
                        join i in _rep.t_bd_item_info on c.item_no equals i.item_no
                        where c.comb_item_no == item.item_no
                        join price in _rep.t_pc_branch_price on c.item_no equals price.item_no
                        where price.branch_no == (master.branch_no.Substring(0,4)=="0000" ? price.branch_no:master.branch_no.Substring(0, 4))
                        select new PODetailInfo
                        {
                            combsplit = i,
                            item_qty = (decimal)(c.item_qty == null ? 0 : c.item_qty),
                            sale_flag = price.sale_flag
                        }).ToList();
                    if (combsplitList != null && combsplitList.Count() > 0)
                    {
                        for (int i = 0; i < combsplitList.Count(); i++)
                        {
                            // A zero quantity is refused first. The wording switches to "no
                            // component defined" when the component's item number is empty.
                            if (combsplitList[i].item_qty == 0)
                            {
                                err = string.IsNullOrEmpty(combsplitList[i].combsplit.item_no) ? string.Format("存在捆绑商品【{0}】未定义成分商品！", item.item_no) : string.Format("捆绑商品【{0}】的成分商品【{1}】数量不能为0！", item.item_no, combsplitList[i].combsplit.item_no);
                                return false;
                            }
                            // status and item_stock must each equal "1". Any other value fails
                            // with its own message.
                            if (!combsplitList[i].combsplit.status.Equals("1"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不允许采购!", item.item_no, combsplitList[i].combsplit.item_no);
                                return false;
                            }
                            if (!combsplitList[i].combsplit.item_stock.Equals("1"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不管理库存!", item.item_no, combsplitList[i].combsplit.item_no);
                                return false;
                            }
                            // For a "0000" requester the sale flag comes from the item record.
                            // Otherwise it comes from the branch price row, with null read as "0".
                            // Flags "3" and "2" then fail with separate messages.
                            string classSaleFlag = "0";
                            if (master.branch_no.Substring(0, 4) == "0000")
                            {
                                classSaleFlag = combsplitList[i].combsplit.sale_flag;
                            }
                            else
                            {
                                classSaleFlag = combsplitList[i].sale_flag == null ? "0" : combsplitList[i].sale_flag;
                            }
                            if (classSaleFlag.Equals("3"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]是停购商品!", item.item_no, combsplitList[i].combsplit.item_no);
                                return false;
                            }
                            if (classSaleFlag.Equals("2"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]是淘汰商品!", item.item_no, combsplitList[i].combsplit.item_no);
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // An item marked as a bundle is refused when the joins return no component
                        // rows. That includes components that have no price row for the filtered
                        // branch.
                        err = string.Format("商品[{0}]是捆绑商品,需要定义成分商品!", item.item_no);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 自动加工商品
        /// </summary>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        private bool ValidateForAutoProcess(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err, IEnumerable<ValidateItem> validateItems)
        {
            // This applies the same checks as ValidateForCombineSta to rows with combine_sta "P",
            // with its own wording in every message.
            var queryItems = validateItems.Where(i => i.combine_sta == "P");
            if (queryItems != null && queryItems.Count() > 0)
            {
                _poSetSrv.UseMainSupply();
                foreach (var item in queryItems)
                {
                    var combsplitList =
                       (from c in _rep.t_bd_item_combsplit
                        join i in _rep.t_bd_item_info on c.item_no equals i.item_no
                        where c.comb_item_no == item.item_no
                        join price in _rep.t_pc_branch_price on c.item_no equals price.item_no
                        where price.branch_no == (master.branch_no.Substring(0, 4) == "0000" ? price.branch_no : master.branch_no.Substring(0, 4))
                        select new PODetailInfo
                        {
                            combsplit = i,
                            item_qty = (decimal)(c.item_qty == null ? 0 : c.item_qty),
                            sale_flag = price.sale_flag
                        }).ToList();
                    if (combsplitList != null && combsplitList.Count() > 0)
                    {
                        for (int i = 0; i < combsplitList.Count(); i++)
                        {
                            if (combsplitList[i].item_qty == 0)
                            {
                                err = string.IsNullOrEmpty(combsplitList[i].combsplit.item_no) ? string.Format("存在自动加工商品【{0}】未定义成分商品！", item.item_no) : string.Format("自动加工商品【{0}】的成分商品【{1}】数量不能为0！", item.item_no, combsplitList[i].combsplit.item_no);
                                return false;
                            }
                            if (!combsplitList[i].combsplit.status.Equals("1"))
                            {
                                err = string.Format("自动加工商品[{0}]的成分商品[{1}]不允许采购!", item.item_no, combsplitList[i].combsplit.item_no);
                                return false;
                            }
                            if (!combsplitList[i].combsplit.item_stock.Equals("1"))
                            {
                                err = string.Format("自动加工商品[{0}]的成分商品[{1}]不管理库存!", item.item_no, combsplitList[i].combsplit.item_no);
                                return false;
                            }
                            string classSaleFlag = "0";
                            if (master.branch_no.Substring(0, 4) == "0000")
                            {
                                classSaleFlag = combsplitList[i].combsplit.sale_flag;
                            }
                            else
                            {
                                classSaleFlag = combsplitList[i].sale_flag == null ? "0" : combsplitList[i].sale_flag;
                            }
                            if (classSaleFlag.Equals("3"))
                            {
                                err = string.Format("自动加工商品[{0}]的成分商品[{1}]是停购商品!", item.item_no, combsplitList[i].combsplit.item_no);
                                return false;
                            }
                            if (classSaleFlag.Equals("2"))
                            {
                                err = string.Format("自动加工商品[{0}]的成分商品[{1}]是淘汰商品!", item.item_no, combsplitList[i].combsplit.item_no);
                                return false;
                            }
                        }
                    }
                    else
                    {
                        err = string.Format("商品[{0}]是自动加工商品,需要定义成分商品!", item.item_no);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Finds the first detail whose real quantity is not a whole multiple of its package ratio,
        /// skipping lines whose ratio is 1. For example, quantity 25 with ratio 12 leaves 1 and
        /// fails, while 24 passes. Only the first offending line is reported.
        /// </summary>
        private bool CheckPackageRatio(IList<t_pm_sheet_detail> details,ref string err) {

            var detail = details.FirstOrDefault(p => p.real_qty % p.package_ratio != 0 && p.package_ratio != 1);
            if (detail != null)
            {
                err = "保存失败，商品" + detail.item_no + "的数量【" + detail.real_qty + "】不是其包装率【" + detail.package_ratio + "】的倍数！";
                return false;
            }
            return true;
        }
        private bool IsHaveInvalidItemNo(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err, FocusHelper focus = null)
        {
            //先判断收货门店
            if (base.CheckValidateItemNo(master.d_branch_no, details, ref err, focus)) { return true; }
            //再判断要货门店
            if (base.CheckValidateItemNo(master.branch_no, details, ref err, focus)) { return true; }
            return false;
        }

        /// <summary>
        /// 要货单超出库存上限控制验证
        /// </summary>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool ValidateStockTarget(IList<t_pm_sheet_detail> details, string branchNo, ref string err)
        {
            // DySheetBoundIn controls the outcome. A value of 0 or less skips the check, 1 refuses
            // when any item is over its ceiling, and any other positive value writes the items to
            // err but still returns true.
            var boundIn = _dySetSrv.DySheetBoundIn();
            if (boundIn > 0)
            {
                // Details are grouped by item so that repeated lines add up. Each group is
                // left-joined to stock rows whose first four branch characters equal the trimmed
                // branch number, so a four-character store also counts stock held under longer
                // numbers that start with it.
                var detailGrps = from p in details
                                 group p by p.item_no into d

                                 join i in _rep.t_im_branch_stock.Where(m => m.branch_no.Substring(0, 4) == branchNo.Trim()) on d.Key equals i.item_no
                                     into left
                                 select new { d, left };

                // An item with no stock row in this branch keeps a null stock group and counts as
                // zero stock.
                var grps = from a in detailGrps
                           from l in a.left.GroupBy(p => new { p.item_no, branch_no = p.branch_no.Substring(0, 4) }).DefaultIfEmpty()
                           select new { a.d, l };


                // Ceiling rows use the same four-character prefix match, so max_qty from all
                // matching branches is summed together.
                var targets = from p in _rep.t_im_stock_target
                              where p.branch_no.Substring(0, 4) == branchNo.Trim()
                              select p;

                // Target rows are grouped by item and by four-character branch prefix, the same
                // keys as the stock groups. Because every row shares one prefix, each item yields
                // a single row.
                var leftItems = from a in grps
                                join t in targets on a.d.Key equals t.item_no into left1
                                from l1 in left1.GroupBy(p => new { p.item_no, branch_no = p.branch_no.Substring(0, 4) })
                                select new { a.d, a.l, l1 };


                // An item is flagged only when target rows exist for it. The test is current stock
                // plus the requested quantity against the summed max_qty.
                // Example: stock 40, requested 15, max 50 gives 55 > 50, so the item is flagged.
                // Items with no target row never appear here.
                var items = from a in leftItems
                            where a.l1 != null && (a.l == null ? 0 : a.l.Sum(p => p.stock_qty ?? 0)) + a.d.Sum(p => p.real_qty ?? 0) > a.l1.Sum(p => p.max_qty ?? 0)
                            select new { item_no = a.d.Key };

                // flag stays true until the first flagged item appears. Items are appended with a
                // trailing comma that is removed before the closing text; for example, A and B
                // build "A,B," and then "商品[A,B]…".
                StringBuilder sb = new StringBuilder();
                bool flag = true;
                foreach (var item in items)
                {
                    flag = false;
                    sb.Append(item.item_no + ",");
                }
                if (!flag)
                {
                    sb.Insert(0, "商品[");
                    sb.Remove(sb.Length - 1, 1);
                    sb.Append("]超出库存上限控制，请处理！");
                    err = sb.ToString();
                    // err is written only when at least one item is over its ceiling, whichever
                    // value decides the return.
                    return boundIn == 1 ? false : true;
                }
            }
            return true;
        }
    }
}
