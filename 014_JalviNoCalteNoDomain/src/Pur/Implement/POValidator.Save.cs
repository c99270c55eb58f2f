/*
 * Validates purchase order sheets before a new save, an update save and an approval, and checks
 * the supplier and branch given for batch detail entry. Each entry point runs a fixed chain of
 * checks. Every check writes its message into the ref error string and returns false, and the
 * chain stops at the first failure, so the base validator is reached only when all checks pass.
 * The header check instead gathers every failing field into one multi-line message. Some checks
 * run only when the purchase settings read from _poSetSrv switch them on; others read item, branch
 * and audit rows through _rep.
 */
namespace JalviNo.CalteNo.Domain.Pur.Implement
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using JalviNo.CalteNo.Domain.Admin.Contract;
    using JalviNo.CalteNo.Domain.Admin.Implement;
    using JalviNo.CalteNo.Domain.Bas.Contract;
    using JalviNo.CalteNo.Domain.Bas.Implement;
    using JalviNo.CalteNo.Domain.Common.Contract;
    using JalviNo.CalteNo.Domain.Common.Implement;
    using JalviNo.CalteNo.Domain.Core;
    using JalviNo.CalteNo.Domain.Pur.Contract;
    using JalviNo.CalteNo.Entity;

    /// <summary>
    /// 采购订单验证器：创建、修改、审核的验证
    /// </summary>
    public partial class POValidator : BaseBusinessValidator<t_pm_sheet_master, t_pm_sheet_detail>, IPOValidator
    {
        /// <summary>
        /// 供应接口
        /// </summary>
        private ISupplyService _supSrv = new SupplyService();
        /// <summary>
        /// 操作员服务接口
        /// </summary>
        private IOperService _operSrv = new OperService();
        /// <summary>
        /// 机构服务
        /// </summary>
        private IBranchService _branchSrv = new BranchService();

        /// <summary>
        /// 采购设置服务
        /// </summary>
        private IPOSetting _poSetSrv = new POSetting();

        /// <summary>
        /// 价格服务
        /// </summary>
        private IPriceService _priceSrv = new PriceService();

        /// <summary>
        /// 采购订单详单信息
        /// </summary>
        private class PODetailInfo
        {
            /// <summary>
            /// 商品编号
            /// </summary>
            public string itemNo { get; set; }
            /// <summary>
            /// 平衡商品编号
            /// </summary>
            public string csItemNo { get; set; }

            /// <summary>
            /// 平衡数量
            /// </summary>
            public decimal? csQty { get; set; }

            /// <summary>
            /// 平衡商品销售标记
            /// </summary>
            public string csSaleFlag { get; set; }

            /// <summary>
            /// 库存管理标记
            /// </summary>
            public string csStock { get; set; }

            /// <summary>
            /// 平衡商品状态
            /// </summary>
            public string csStatus { get; set; }

            /// <summary>
            /// 平衡商品主供应商
            /// </summary>
            public string csMainSupply { get; set; }
        }

        #region 基本检查

        /// <summary>
        /// 保存前的验证<br></br>
        /// 1.基本的验证<br></br>
        /// 2.只有提交时才进行的验证
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <param name="focus"></param>
        /// <returns></returns>
        public override bool ValidateBeforeNewSave(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err, FocusHelper focus)
        {
            // The header is checked first, so a bad header returns before any detail row is
            // examined and err holds only header messages.
            if (!this.ValidateMaster(master, ref err))
            {
                return false;
            }

            // Item suppliers are matched against the order's supplier only when the purchase
            // setting asks for main-supplier checking.
            if (this._poSetSrv.UseMainSupply())
            {
                if (!this.ValidateMainSupply(master, details, ref err))
                {
                    return false;
                }
            }

            if (!this.ValidateItemStock(details, ref err))
            {
                return false;
            }

            // 加盟平台类机构制单验证
            if (!this.ValidJiaMengBranch(master, ref err))
            {
                return false;
            }

            if (!this.ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }

            // The auto-process combine check runs only on a new save; the update and approval
            // chains do not call it.
            if (this._poSetSrv.IsOpenAutoProcess())
            {
                if (!this.ValidateForAutoCombineSta(master, details, ref err))
                {
                    return false;
                }
            }

            // Package and price checks come last, after the cheaper header and item-flag checks
            // have passed.
            if (!this.CheckPackageRatio(details, ref err))
            {
                return false;
            }

            if (!this.CheckPri(master, details, ref err))
            {
                return false;
            }

            // The base validation runs only when every check in this chain has passed.
            return base.ValidateBeforeNewSave(master, details, ref err, focus);
        }

        private bool CheckPackageRatio(IList<t_pm_sheet_detail> details, ref string err)
        {
            // Finds the first detail whose quantity is not a whole multiple of its package ratio;
            // a ratio of 1 always passes. Example: real_qty 25 with package_ratio 12 leaves 1 and
            // fails, while 24 leaves 0 and passes.
            var p = details.FirstOrDefault(m => (m.real_qty % m.package_ratio) != 0 && m.package_ratio != 1);
            if (p != null)
            {
                // Only the first offending item is reported, even if several rows break the rule.
                err = "保存失败，商品" + p.item_no + "的数量【" + p.real_qty + "】不是其包装率【" + p.package_ratio + "】的倍数！";
                return false;
            }
            return true;
        }
        private bool CheckPri(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err)
        {
            // Both flags are read on every call; when neither is set, no price or cost query is
            // made and the check passes.
            var noallowInp = this._poSetSrv.NoallowInp();
            var noallowCost = this._poSetSrv.NoallowCost();
            if (noallowInp || noallowCost)
            {
                var itemNos = details.Select(p => p.item_no).ToList();
                // Valid purchase prices depend on item, supplier and branch, while average cost
                // depends only on item and branch.
                var prices = this._priceSrv.GetValidPriceList(itemNos, master.supcust_no,master.branch_no);
                var costs = this._priceSrv.GetAvgCost(itemNos, master.branch_no);
                // The price join is an inner join: an item with no valid purchase price drops out
                // of both price checks; an item with no average cost for this branch drops out of
                // the cost check only.
                var ps = details.Join(prices, p => p.item_no, i => i.item_no, (p, i) => new {p, i })
                    .GroupJoin(costs,a=>a.p.item_no,s=>s.item_no,(a,ss)=>new { a, ss })
                    .SelectMany(x=>x.ss.DefaultIfEmpty(),(x,s)=>new { x.a.p.item_no,item_price=x.a.i.price,cost_price=s == null ? (decimal?)null : s.price,price = x.a.p.valid_price});
                // item_price is the purchase price on file and price is the order row's
                // valid_price. Example: file price 10 and order price 11 gives 10 < 11, so the
                // sheet is rejected.
                if (noallowInp)
                {
                    var p = ps.FirstOrDefault(m=>m.item_price < m.price);
                    if (p != null)
                    {
                        err = "提交失败，商品"+p.item_no+"的单价高于档案进价时不允许做单！";
                        return false;
                    }
                }
                if (noallowCost)
                {
                    // When an item has no cost, cost_price is null, the lifted comparison yields
                    // false, and the item passes. Example: cost 8 and order price 9 is rejected.
                    var p = ps.FirstOrDefault(m => m.cost_price < m.price);
                    if (p != null)
                    {
                        err = "提交失败，商品" + p.item_no + "的单价高于成本价时不允许做单！";
                        return false;
                    }
                }
                
            }
            // Also reached when neither setting is on.
            return true;
        }

        /// <summary>
        /// 修改前的验证<br></br>
        /// 1.基本的验证<br></br>
        /// 2.提交时才检验的内容
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="addedDetails"></param>
        /// <param name="updatedDetails"></param>
        /// <param name="deletedDetails"></param>
        /// <param name="err"></param>
        /// <param name="focus"></param>
        /// <returns></returns>
        public override bool ValidateBeforeUpdateSave(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, IList<t_pm_sheet_detail> addedDetails, IList<t_pm_sheet_detail> updatedDetails, IList<t_pm_sheet_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            // Same chain as a new save, but without the auto-process combine check.
            if (!this.ValidateMaster(master, ref err))
            {
                return false;
            }

            if (this._poSetSrv.UseMainSupply())
            {
                if (!this.ValidateMainSupply(master, details, ref err))
                {
                    return false;
                }
            }

            if (!this.ValidateItemStock(details, ref err))
            {
                return false;
            }

            // 加盟平台类机构制单验证
            if (!this.ValidJiaMengBranch(master, ref err))
            {
                return false;
            }

            if (!this.ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }

            if (!this.CheckPackageRatio(details, ref err))
            {
                return false;
            }

            if (!this.CheckPri(master, details, ref err))
            {
                return false;
            }

            // Added, updated and deleted rows are passed only to the base validation; the checks
            // above look at the full detail list.
            return base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
        }

        /// <summary>
        /// 审核前的验证
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <param name="focus"></param>
        /// <returns></returns>
        public override bool ValidateBeforeApprove(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err, FocusHelper focus)
        {
            // Approval repeats the header, supplier, stock, combine and price checks, but skips
            // the franchise-branch and package-ratio checks.
            if (!this.ValidateMaster(master, ref err))
            {
                return false;
            }

            if (this._poSetSrv.UseMainSupply())
            {
                if (!this.ValidateMainSupply(master, details, ref err))
                {
                    return false;
                }
            }

            if (!this.ValidateItemStock(details, ref err))
            {
                return false;
            }

            if (!this.ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }

            if (!this.CheckPri(master, details, ref err))
            {
                return false;
            }
            // Reached only when all approval checks pass.
            return base.ValidateBeforeApprove(master, details, ref err, focus);
        }

        /// <summary>
        /// 验证采购单抬头
        /// </summary>
        /// <param name="model"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool ValidateMaster(t_pm_sheet_master model, ref string msg)
        {
            // curMsg is shared by the checks below; each failing check overwrites it before it is
            // appended, and a passing check leaves it untouched.
            var sb = new System.Text.StringBuilder();
            var curMsg = "";
            if (!this.CheckSupply(model.supcust_no, ref curMsg))
            {
                sb.AppendLine(curMsg);
            }
            if (!this.CheckStock(model.branch_no, ref curMsg))
            {
                sb.AppendLine(curMsg);
            }
            if (!this.CheckOrderMan(model.order_man, ref curMsg))
            {
                sb.AppendLine(curMsg);
            }
            // valid_date must have a value, because .Value on a null throws. Approved sheets use
            // the audit-aware date rule; all other sheets use the plain rule.
            if (model.approve_flag == ApproveFlag.Approved)
            {
                if (!this.CheckValidDateByApprove(model.valid_date.Value, ref curMsg))
                {
                    sb.AppendLine(curMsg);
                }
            }
            else
            {
                if (!this.CheckValidDate(model.valid_date.Value, ref curMsg))
                {
                    sb.AppendLine(curMsg);
                }
            }
            // AppendLine adds a line break after each message, so the returned text ends with a
            // newline.
            if (sb.Length > 0)
            {
                msg = sb.ToString();
                return false;
            }
            return true;
        }
        /// <summary>
        /// 检查非库存商品
        /// </summary>
        /// <param name="details"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ValidateItemStock(IList<t_pm_sheet_detail> details, ref string msg)
        {
            var itemno = details.Select(c => c.item_no);
            var msg1 = "";
            // Selects items that are not stock-managed (item_stock "0") and are not combined items
            // (combine_sta "1"). Each item row appears once, however many detail rows name it.
            var items = _rep.t_bd_item_info
                .Where(i => i.item_stock == "0" && i.combine_sta != "1" && itemno.Contains(i.item_no))
                .Select(i => new { itemNo = i.item_no })
                .ToList();
            if (items != null && items.Count > 0)
            {
                // Builds a list of item numbers. Example: items A and B give "商品【A】、【B】为非库存管理商品!".
                foreach (var item in items)
                {
                    if (msg1 == "")
                    {
                        msg1 = "商品【" + item.itemNo + "】";
                    }
                    else
                    {
                        msg1 += "、【" + item.itemNo + "】";
                    }
                }
                if (msg1!="")
                {
                    msg1 += "为非库存管理商品!";
                }
            }
            if (msg1.Length > 0)
            {
                msg = msg1;
                return false;
            }
            return true;
        }
        /// <summary>
        /// 按条件批量录入的商品之前的验证
        /// </summary>
        /// <param name="param"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public override bool ValidateBeforeBatchInputDetails(Dictionary<string, object> param, ref string err)
        {
            // A missing key becomes an empty string, and CheckSupply or CheckStock then rejects it
            // as an empty number.
            string supplyNo = param.ContainsKey("supplyNo") ? (dynamic)param["supplyNo"] : "";
            string branchNo = param.ContainsKey("branchNo") ? (dynamic)param["branchNo"] : "";
            // The base checks run before the supplier and branch checks, so their message takes
            // precedence.
            if (!base.ValidateBeforeBatchInputDetails(param, ref err))
            {
                return false;
            }
            if (!this.CheckSupply(supplyNo, ref err))
            {
                return false;
            }
            if (!this.CheckStock(branchNo, ref err))
            {
                return false;
            }

            return true;
        }

        #endregion 基本检查

        /// <summary>
        /// 检查供应商
        /// </summary>
        /// <param name="supplyNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckSupply(string supplyNo, ref string msg)
        {
            // A null number fails with the message, as an empty one does.
            if (string.IsNullOrEmpty(supplyNo?.Trim()))
            {
                msg = "供应商编号为空!";
                return false;
            }
            // The trimmed number is used both for the lookup and in every message below.
            var supply = this._supSrv.GetSupply(supplyNo.Trim());
            if (supply == null)
            {
                msg = string.Format("供应商[{0}]不存在!", supplyNo.Trim());
                return false;
            }

            // The joint-venture test comes before the frozen test, so a supplier that is both gets
            // the joint-venture message.
            if (this._supSrv.CheckIsJointVenture(supply))
            {
                msg = string.Format("供应商[{0}]属于联营类型，禁止发生采购业务！", supplyNo.Trim());
                return false;
            }

            if (this._supSrv.CheckIsFrozenBussiness(supply))
            {
                msg = string.Format("供应商[{0}]已被冻结业务，禁止发生任何业务！", supplyNo.Trim());
                return false;
            }
            return true;
        }
        /// <summary>
        /// 检查机构
        /// </summary>
        /// <param name="stockNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckStock(string stockNo, ref string msg)
        {
            // A null, empty or all-space warehouse number is rejected before any lookup.
            if (string.IsNullOrEmpty(stockNo?.Trim()))
            {
                msg = "仓库编号为空!";
                return false;
            }
            var stock = this._branchSrv.GetBranch(stockNo.Trim());

            if (stock == null)
            {
                msg = string.Format("仓库【{0}】不存在!", stockNo.Trim());
                return false;
            }

            if (this._branchSrv.CheckIsClose(stock))
            {
                // The close and trial-product messages show branch_no from the found record, not
                // the raw input.
                msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", stock.branch_no);
                return false;
            }

            if (this._branchSrv.CheckIsSampleBranch(stock))
            {
                msg = string.Format("仓库【{0}】是试用品仓库，禁止发生业务!", stock.branch_no);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查采购员
        /// </summary>
        /// <param name="manNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckOrderMan(string manNo, ref string msg)
        {
            // The buyer is optional: a blank number passes and leaves msg unchanged.
            if (string.IsNullOrEmpty(manNo?.Trim()))
            {
                return true;
            }

            // A named buyer must exist and must not be blocked.
            var oper = this._operSrv.GetOperator(manNo.Trim());
            if (oper == null)
            {
                msg = string.Format("采购员【{0}】不存在!", manNo.Trim());
                return false;
            }

            if (this._operSrv.CheckIsBlockUp(oper))
            {
                msg = string.Format("采购员【{0}】已停用！", manNo.Trim());
                return false;
            }
            return true;
        }
        /// <summary>
        /// 检查采购订单的有效期
        /// </summary>
        /// <param name="date"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckValidDate(DateTime date, ref string msg)
        {
            // Only calendar dates are compared, so a validity date of today passes and yesterday
            // fails, whatever the time of day.
            var curDate = date.Date;
            if (curDate.CompareTo(DateTime.Now.Date) < 0)
            {
                msg = "采购订单有效期不能早于当前日期！";
                return false;
            }
            return true;
        }

        /// <summary>
        /// 审核验证有效期
        /// </summary>
        /// <param name="date"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckValidDateByApprove(DateTime date, ref string msg)
        {
            bool isAudited = false;
            // Reads the audit-project row for sheet id "PO". When is_audited is "1", the date rule
            // is skipped on approval; when there is no row, the rule applies.
            var param = _rep.t_au_project_master.Where(c => c.sheet_id == "PO").Select(c => new { is_audited = c.is_audited }).FirstOrDefault();
            if (param != null)
            {
                isAudited = param.is_audited == "1";
            }

            if (!isAudited)
            {
                var curDate = date.Date;
                if (curDate.CompareTo(DateTime.Now.Date) < 0)
                {
                    msg = "采购订单有效期不能早于当前日期！";
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 验证主供应商
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        private bool ValidateMainSupply(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err)
        {
            var itemNos = details.Select(e => e.item_no).ToList();
            // The first four characters of branch_no select the branch record, so branch_no must
            // be at least four characters long.
            var branchInfo = this._branchSrv.GetBranchInfo(master.branch_no.Substring(0, 4));
            // 总部制单和自己机构为分店时，采购订单的供应商必须是商品的自采供应商
            if (branchInfo.trade_type == "1" || branchInfo.branch_header != "0000")
            {
                // Takes items that have an active self-purchase record (status "1") for the
                // four-character branch, joins them to their branch price rows on branch and item,
                // and reads the supplier from the price row. Items without such rows are not
                // checked.
                var branchPrices = _rep.t_bd_item_self
                        .Join(_rep.t_pc_branch_price, its => new { its.branch_no, its.item_no }, ibs => new { ibs.branch_no, ibs.item_no },
                            (its, ibs) => new { its, ibs })
                        .Where(t => t.its.status == "1" && t.its.branch_no == master.branch_no.Substring(0, 4))
                        .Select(t => t.ibs)
                        .Where(e => itemNos.Contains(e.item_no))
                        .Select(i => new { itemNo = i.item_no, supply = i.supcust_no })
                        .ToList();
                // A null supplier counts as empty, so it differs from any chosen supplier.
                var errList = branchPrices.Where(e => (e.supply ?? "").Trim() != master.supcust_no.Trim()).ToList();
                if (errList != null && errList.Count > 0)
                {
                    // Reports the first mismatching item and the total count, for example
                    // "【A……】等3个商品…".
                    err = string.Format("【{0}……】等{1}个商品的自采供应商与选择的供应商不一致!", errList.First().itemNo, errList.Count);
                    return false;
                }
            }
            else
            {
                // Otherwise each item's main supplier on the item record must equal the trimmed
                // order supplier.
                var items = _rep.t_bd_item_info
                  .Where(i => itemNos.Contains(i.item_no) && i.main_supcust != master.supcust_no.Trim())
                  .Select(i => new { itemNo = i.item_no })
                  .ToList();
                if (items != null && items.Count > 0)
                {
                    var msg = "";
                    foreach (var item in items)
                    {
                        msg += item.itemNo + ",";
                    }
                    // Item numbers are joined with commas, and Trim(',') removes the trailing
                    // comma.
                    err = string.Format("商品[{0}]的主供应商与选择的供应商不一致!", msg.Trim(','));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 加盟平台机构订货时，只有总部人员有权限下订单。其余人员不允许下订单；
        /// </summary>
        /// <param name="_master"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool ValidJiaMengBranch(t_pm_sheet_master _master, ref string err)
        {
            // Reads the stored copy of the sheet by sheet_no, so a sheet with no stored row passes
            // this check.
            var dyinfo = _rep.t_pm_sheet_master.Where(t => t.sheet_no == _master.sheet_no)
              .Select(_info => new { _info.oper_id, _info.branch_flag, _info.branch_no }).FirstOrDefault();
            // Operator "1001" is exempt from the branch-header comparison.
            if (dyinfo!=null&&dyinfo.oper_id != "1001")
            {
                // branch_flag names the branch that made the sheet; a missing record is rejected
                // as an invalid making branch.
                var branchInfo = _rep.t_bd_branch_info.Where(t => t.branch_no == dyinfo.branch_flag).FirstOrDefault();
                var branch_no = dyinfo.branch_no.Substring(0, 4);
                // The sheet branch's first four characters give the branch whose header is
                // compared with the making branch's header.
                var tradeTypeInfo = _rep.t_bd_branch_info.Where(t => t.branch_no == branch_no).FirstOrDefault();
                if (branchInfo == null)
                {
                    err = "无效的制单机构！";
                    return false;
                }
                // A branch with trade_type "1" acts as its own header; other branches use
                // branch_header. Example: making branch 0101 with header 0100, and sheet branch
                // 0100 with trade_type "1", both resolve to 0100 and pass.
                var branchHeader1 = branchInfo.branch_header;
                if (branchInfo.trade_type == "1")
                {
                    branchHeader1 = branchInfo.branch_no;
                }
                var branchHeader2 = tradeTypeInfo.branch_header;
                if (tradeTypeInfo.trade_type == "1")
                {
                    branchHeader2 = tradeTypeInfo.branch_no;
                }
                // Differing headers reject the sheet, and the message names the sheet's full
                // branch number.
                if (branchHeader1 != branchHeader2)
                {
                    err = $"机构【{dyinfo.branch_no}】不存在或无效！";
                    return false;
                }
            }
            return true;
        }
    }
}
