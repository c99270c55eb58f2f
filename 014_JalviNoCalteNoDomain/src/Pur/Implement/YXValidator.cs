/*
 * Checks a sheet master and its detail lines before it is saved as new, saved as an update,
 * approved or filled by batch import, and reports the first failure through the ref error string.
 * Each entry point runs a fixed chain of checks and stops at the first one that fails, handing
 * over to the base validator only when all of them pass. Settings read from _poSetSrv decide at
 * call time whether the main-supplier check, the auto-process check and the two price caps run.
 * The helpers look up supplier, warehouse, operator and price data through the service fields and
 * the _rep repository, and each failure writes its own message.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Common.Contract;
using JalviNo.CalteNo.Domain.Common.Implement;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Pur.Contract;

#endregion

namespace JalviNo.CalteNo.Domain.Pur.Implement
{
    public partial class YXValidator : BaseBusinessValidator<t_pm_sheet_master, t_pm_sheet_detail>, IYXValidator
    {
        #region services

        /// <summary>
        /// Each validator instance builds its own service objects here; the checks below read their
        /// lookups and settings only through these fields.
        /// </summary>
        private ISupplyService _supSrv = new SupplyService();
        private IOperService _operSrv = new JalviNo.CalteNo.Domain.Admin.Implement.OperService();
        private IBranchService _branchSrv = new JalviNo.CalteNo.Domain.Bas.Implement.BranchService();

        /// <summary>
        /// Settings source whose switches (main supplier, auto process, the two price caps) are
        /// read again on every validation call, so a change applies to the next call.
        /// </summary>
        private IYXSetting _poSetSrv = new YXSetting();
        private IPriceService _priceSrv = new PriceService();

        #endregion

        #region Base_validator

        /// <summary>
        /// The order matters: master fields are checked first so the later supplier, branch and
        /// price lookups get a valid supplier and warehouse; the base check runs last, only after
        /// every local check passes.
        /// </summary>
        public override bool ValidateBeforeNewSave(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            // The main-supplier check runs only when the setting is on; otherwise detail lines may
            // carry items from any supplier.
            if (_poSetSrv.UseMainSupply())
            {
                if (!ValidateMainSupply(master, details, ref err))
                {
                    return false;
                }
            }

            if (!ValidJiaMengBranch(master, ref err))
            {
                return false;
            }
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }

            //是否开启自动处理
            if (_poSetSrv.IsOpenAutoProcess())
            {
                if (!ValidateForAutoCombineSta(master, details, ref err))
                {
                    return false;
                }
            }


            if (!CheckPri(master, details, ref err))
            {
                return false;
            }

            return base.ValidateBeforeNewSave(master, details, ref err, focus);
        }

        /// <summary>
        /// Finds the first line whose quantity is not a whole multiple of its package ratio, e.g.
        /// qty 10 with ratio 4 gives 10 % 4 = 2 and fails, while qty 12 passes; ratio 1 is exempt
        /// so a fractional qty such as 2.5 is not rejected by 2.5 % 1 = 0.5.
        /// </summary>
        private bool CheckPackageRatio(IList<t_pm_sheet_detail> details, ref string err)
        {
            var _detail = details.FirstOrDefault(p => p.real_qty % p.package_ratio != 0 && p.package_ratio != 1);
            if (_detail != null)
            {
                err = "保存失败，商品" + _detail.item_no + "的数量【" + _detail.real_qty + "】不是其包装率【" + _detail.package_ratio + "】的倍数！";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Enforces up to two price caps, each switched on by its own setting; when both are off no
        /// price data is fetched and the method returns true.
        /// </summary>
        private bool CheckPri(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err)
        {
            var isNoallowInp = _poSetSrv.NoallowInp();
            var isNoallowCost = _poSetSrv.NoallowCost();

            if (isNoallowInp || isNoallowCost)
            {
                var itemNos = details.Select(p => p.item_no).ToList();

                var validPriceList = _priceSrv.GetValidPriceList(itemNos, master.supcust_no, master.branch_no);
                var avgCostList = _priceSrv.GetAvgCost(itemNos, master.branch_no);

                // The price join is an inner join, so an item with no valid price is left out of
                // both checks; an item with no average cost row is left out of the cost check only.
                var result = from p in details
                             join i in validPriceList on p.item_no equals i.item_no
                             join s in avgCostList on p.item_no equals s.item_no into costs
                             from s in costs.DefaultIfEmpty()
                             select new
                                        {
                                            item_no = p.item_no,
                                            item_price = i.price,
                                            cost_price = s == null ? (decimal?)null : s.price,
                                            price = p.valid_price,
                                        };
                // A line fails when its valid_price exceeds the price from the valid price list,
                // e.g. list price 5.00 and line price 5.20 fails, while 5.00 passes.
                if (isNoallowInp)
                {
                    var item = result.FirstOrDefault(p => p.item_price < p.price);
                    if (item != null)
                    {
                        err = "提交失败，商品" + item.item_no + "的单价高于档案进价时不允许做单！";
                        return false;
                    }
                }
                // cost_price is null for items without an average cost row, and a lifted
                // comparison with null is false, so such items never fail this cap.
                if (isNoallowCost)
                {
                    var item = result.FirstOrDefault(p => p.cost_price < p.price);
                    if (item != null)
                    {
                        err = "提交失败，商品" + item.item_no + "的单价高于成本价时不允许做单！";
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// The update path runs the same checks as the new-save path except the auto-process check;
        /// the added, updated and deleted line lists are only passed on to the base check.
        /// </summary>
        public override bool ValidateBeforeUpdateSave(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, IList<t_pm_sheet_detail> addedDetails, IList<t_pm_sheet_detail> updatedDetails, IList<t_pm_sheet_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            if (_poSetSrv.UseMainSupply())
            {
                if (!ValidateMainSupply(master, details, ref err))
                {
                    return false;
                }
            }

            if (!ValidJiaMengBranch(master, ref err))
            {
                return false;
            }
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }


            if (!CheckPri(master, details, ref err))
            {
                return false;
            }
            return base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
        }

        /// <summary>
        /// Approval checks the master, the main supplier and the price caps as well, but runs
        /// neither the branch-ownership check nor the auto-process check.
        /// </summary>
        public override bool ValidateBeforeApprove(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            if (_poSetSrv.UseMainSupply())
            {
                if (!ValidateMainSupply(master, details, ref err))
                {
                    return false;
                }
            }

            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }

            if (!CheckPri(master, details, ref err))
            {
                return false;
            }
            return base.ValidateBeforeApprove(master, details, ref err, focus);
        }

        #endregion Base_validator

        #region sheet_validator

        /// <summary>
        /// Unlike the entry points, this collects every failing field into one message, one line
        /// each, instead of stopping at the first failure.
        /// </summary>
        public override bool ValidateMaster(t_pm_sheet_master model, ref string msg)
        {
            var sb = new StringBuilder();
            // Reused for each check; a check writes it only when it fails, so the text appended
            // after a failure always belongs to that check.
            var _sb1 = "";

            // 采购供应商
            if (!CheckSupply(model.supcust_no, ref _sb1))
            {
                sb.AppendLine(_sb1);
            }
            // 仓库
            if (!CheckStock(model.branch_no, ref _sb1))
            {
                sb.AppendLine(_sb1);
            }
            // 采购员
            if (!CheckOrderMan(model.order_man, ref _sb1))
            {
                sb.AppendLine(_sb1);
            }
            // Approved sheets use the date check that a repository flag can switch off; other
            // sheets always need a validity date of today or later. valid_date must have a value
            // here, because .Value is read directly.
            if (model.approve_flag == ApproveFlag.Approved)
            {
                // check_date>=today
                if (!CheckValidDateByApprove(model.valid_date.Value, ref _sb1))
                {
                    sb.AppendLine(_sb1);
                }
            }
            else
            {
                // check_date>=today
                if (!CheckValidDate(model.valid_date.Value, ref _sb1))
                {
                    sb.AppendLine(_sb1);
                }
            }

            if (sb.Length > 0)
            {
                msg = sb.ToString();
                return false;
            }
            return true;
        }


        #region 批量导入

        /// <summary>
        /// A missing "supplyNo" or "branchNo" key becomes an empty string, which then fails with
        /// the empty-number message; present values go through dynamic, so they must convert to
        /// string at run time.
        /// </summary>
        public override bool ValidateBeforeBatchInputDetails(Dictionary<string, object> param, ref string err)
        {
            string supplyNo = param.ContainsKey("supplyNo") ? (dynamic)param["supplyNo"] : "";
            string branchNo = param.ContainsKey("branchNo") ? (dynamic)param["branchNo"] : "";
            if (!base.ValidateBeforeBatchInputDetails(param, ref err))
            {
                return false;
            }
            if (!CheckSupply(supplyNo, ref err))
            {
                return false;
            }
            if (!CheckStock(branchNo, ref err))
            {
                return false;
            }
            return true;
        }

        #endregion 批量导入

        #endregion sheet_validator

        #region helper

        /// <summary>
        /// Checks run in a fixed order (empty, not found, joint-venture type, frozen business), and
        /// only the first failure's message is returned; lookups and messages use the trimmed
        /// number.
        /// </summary>
        private bool CheckSupply(string supplyNo, ref string msg)
        {
            // Null, empty or blank strings get the message.
            if (string.IsNullOrEmpty(supplyNo?.Trim()))
            {
                msg = "供应商编号为空!";
                return false;
            }
            var _supinfo = _supSrv.GetSupply(supplyNo.Trim());
            if (_supinfo == null)
            {
                msg = string.Format("供应商[{0}]不存在!", supplyNo.Trim());
                return false;
            }
            if (_supSrv.CheckIsJointVenture(_supinfo))
            {
                //联营供應商
                msg = string.Format("供应商[{0}]属于联营类型，禁止发生采购业务！", supplyNo.Trim());
                return false;
            }
            if (_supSrv.CheckIsFrozenBussiness(_supinfo))
            {
                msg = string.Format("供应商[{0}]已被冻结业务，禁止发生任何业务！", supplyNo.Trim());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rejects an empty number, an unknown warehouse, a closed one and a sample warehouse, in
        /// that order; the later messages show the stored branch_no rather than the typed text.
        /// </summary>
        private bool CheckStock(string stockNo, ref string msg)
        {
            if (string.IsNullOrEmpty(stockNo?.Trim()))
            {
                msg = "仓库编号为空!";
                return false;
            }
            var _branchInfo = _branchSrv.GetBranch(stockNo.Trim());
            if (_branchInfo == null)
            {
                msg = string.Format("仓库【{0}】不存在!", stockNo.Trim());
                return false;
            }
            if (_branchSrv.CheckIsClose(_branchInfo))
            {
                msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", _branchInfo.branch_no);
                return false;
            }
            if (_branchSrv.CheckIsSampleBranch(_branchInfo))
            {
                msg = string.Format("仓库【{0}】是试用品仓库，禁止发生业务!", _branchInfo.branch_no);
                return false;
            }

            return true;
        }

        /// <summary>
        /// A blank order man is allowed and passes; only a given number must exist and not be
        /// blocked.
        /// </summary>
        private bool CheckOrderMan(string manNo, ref string msg)
        {
            if (string.IsNullOrEmpty(manNo?.Trim()))
            {
                return true;
            }
            var _operInfo = _operSrv.GetOperator(manNo.Trim());
            if (_operInfo == null)
            {
                msg = string.Format("采购员【{0}】不存在!", manNo.Trim());
                return false;
            }
            if (_operSrv.CheckIsBlockUp(_operInfo))
            {
                msg = string.Format("采购员【{0}】已停用！", manNo.Trim());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Compares dates only, so any time today passes and any time yesterday fails.
        /// </summary>
        private bool CheckValidDate(DateTime date, ref string msg)
        {
            if (date.Date.CompareTo(DateTime.Now.Date) < 0)
            {
                msg = "采购订单有效期不能早于当前日期！";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the first project row with sheet_id "YX"; when its is_audited is "1" the date
        /// check is skipped entirely, and when no row exists the date is checked as in
        /// CheckValidDate.
        /// </summary>
        private bool CheckValidDateByApprove(DateTime date, ref string msg)
        {
            var flag = false;
            var later = _rep.t_au_project_master
                .Where(c => c.sheet_id == "YX")
                .Select(c => new
                             {
                                 is_audited = c.is_audited
                             })
                .FirstOrDefault();
            if (later != null)
            {
                flag = later.is_audited == "1";
            }
            if (!flag)
            {
                if (date.Date.CompareTo(DateTime.Now.Date) < 0)
                {
                    msg = "采购订单有效期不能早于当前日期！";
                    return false;
                }
            }
            return true;
        }

        //校验主供应商
        private bool ValidateMainSupply(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err)
        {
            // Two rules by branch type: branches with trade_type "1" or a header other than "0000"
            // check each item's per-branch supplier, and all other branches check the item's main
            // supplier.
            var itemNos = details.Select(e => e.item_no).ToList();

            var branch = _branchSrv.GetBranchInfo(master.branch_no);
            if (branch.trade_type == "1" || branch.branch_header != "0000")  //门店、加盟不知道，分开校验
            {
                // Only items with a status "1" self-purchase row for this branch and a matching
                // branch price row are checked; items without both rows pass.
                var received = from its in _rep.t_bd_item_self
                               join ibs in _rep.t_pc_branch_price on new { its.branch_no, its.item_no } equals new { ibs.branch_no, ibs.item_no }
                               where its.status == "1" && its.branch_no == master.branch_no
                               select new { its, ibs };

                var query = from i in received
                            where itemNos.Contains(i.ibs.item_no)
                            select new { itemNo = i.ibs.item_no, supply = i.ibs.supcust_no };

                var rst = query.ToList();
                // A null per-branch supplier counts as empty, and both sides are trimmed before
                // comparing, so "S01 " matches "S01".
                var errList = rst.Where(e => (e.supply ?? "").Trim() != master.supcust_no.Trim()).ToList();
                if (errList != null && errList.Count > 0)
                {
                    // Reports only the first mismatching item and the total count, e.g. three
                    // mismatches starting with A give A and 3.
                    err = string.Format("【{0}……】等{1}个商品的自采供应商与选择的供应商不一致!", errList.First().itemNo, errList.Count);
                    return false;
                }
            }
            else
            {

                // Items missing from t_bd_item_info are not returned and so pass; main_supcust is
                // compared untrimmed against the trimmed sheet supplier.
                var query =
                    from i in _rep.t_bd_item_info
                    where itemNos.Contains(i.item_no) && i.main_supcust != master.supcust_no.Trim()
                    select new { itemNo = i.item_no };

                var rst = query.ToList();
                if (rst != null && rst.Count > 0)
                {
                    var itemNo = "";
                    // Builds "A,B," and the Trim(',') below drops the trailing comma, so the
                    // message lists every mismatching item.
                    foreach (var r in rst)
                    {
                        itemNo += r.itemNo + ",";
                    }
                    err = string.Format("商品[{0}]的主供应商与选择的供应商不一致!", itemNo.Trim(','));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Uses the sheet as stored under this sheet_no, not the incoming master's fields; a sheet
        /// with no stored row, or stored with oper_id "1001", passes at once.
        /// </summary>
        public bool ValidJiaMengBranch(t_pm_sheet_master _master, ref string err)
        {
            var model = _rep.t_pm_sheet_master.Where(t => t.sheet_no == _master.sheet_no).Select(t => new { oper_id = t.oper_id, branch_flag = t.branch_flag, branch_no = t.branch_no }).FirstOrDefault();
            if (model == null || model.oper_id == "1001")
            {
                return true;
            }

            // The branch used here is the first four characters of the stored branch_no, checked
            // against the branch in branch_flag.
            var bno = model.branch_no.Substring(0, 4);
            var branch_of_header = _rep.t_bd_branch_info.FirstOrDefault(t => t.branch_no == model.branch_flag);
            var branch_of_header1 = _rep.t_bd_branch_info.FirstOrDefault(t => t.branch_no == bno);
            if (branch_of_header == null)
            {
                err = "无效的制单机构！";
                return false;
            }

            // Each side resolves to an owning branch: its branch_header, or its own branch_no when
            // trade_type is "1". For example, if branch_flag X has trade_type "1" and prefix
            // branch P has header X, then a = X and b = X and the check passes.
            string a = branch_of_header.branch_header, b = branch_of_header1.branch_header;
            if (branch_of_header.trade_type == "1")
            {
                a = branch_of_header.branch_no;
            }
            if (branch_of_header1.trade_type == "1")
            {
                b = branch_of_header1.branch_no;
            }

            // Different owning branches mean the stored branch does not belong to the flagged
            // branch, and the sheet is rejected.
            if (a != b)
            {
                err = string.Format("机构【{0}】不存在或无效！", model.branch_no);
                return false;
            }

            return true;
        }

        #endregion helper

        /// <summary>
        /// Holds an item record together with a sale flag and a quantity for one detail line.
        /// </summary>
        private class PODetailInfo
        {
            public t_bd_item_info combsplit;
            public string sale_flag;
            public decimal item_qty;
        }
    }
}
