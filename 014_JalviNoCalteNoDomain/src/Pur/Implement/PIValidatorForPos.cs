/*
 * Checks purchase receipt sheets, a master row plus detail rows, before a new save, an update
 * save, approval, and batch detail entry. Each entry point runs a fixed chain of checks and stops
 * at the first failure, which leaves its message in err. The base validator is called only after
 * every local check passes. Settings read from _poSetSrv switch some checks on: main supplier
 * matching, zero-price rejection and price ceilings. Data is looked up through the service fields
 * and through _rep queries on sheet, item and project tables.
 */
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Domain.Common.Contract;
using JalviNo.CalteNo.Domain.Common.Implement;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;

namespace JalviNo.CalteNo.Domain.Pur.Implement
{
    /// <summary>
    /// 采购收货验证类
    /// </summary>
    public partial class PIValidatorForPos : BaseBusinessValidator<t_pm_sheet_master, t_pm_sheet_detail>,
        IPIValidator
    {
        /// <summary>
        /// Each validator instance creates its own service objects, and every check below reads
        /// through these fields.
        /// </summary>
        private ISupplyService _supSrv = new SupplyService();
        private IOperService _operSrv = new JalviNo.CalteNo.Domain.Admin.Implement.OperService();
        private IBranchService _branchSrv = new BranchService();
        private IPOSetting _poSetSrv = new POSetting();
        private IPriceService _priceSrv = new PriceService();

        /// <summary>
        /// 保存前业务验证
        /// </summary>
        /// <param name="master">主表实体</param>
        /// <param name="details">明细表实体</param>
        /// <param name="err">错误描述</param>
        /// <returns>是否成功</returns>
        public override bool ValidateBeforeNewSave(t_pm_sheet_master master, IList<t_pm_sheet_detail> details,
            ref string err, FocusHelper focus)
        {
            // The order of the chain decides which error the caller sees, since only the first
            // failing check writes err. Voucher reuse is checked before anything else.
            if (!ValidateVoucherNo(master, ref err))  // 单据是否可用
            {
                return false;
            }
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            // The && short-circuits, so when the main-supplier setting is off, ValidateMainSupply
            // and its item query never run.
            if (_poSetSrv.UseMainSupply()
                && !ValidateMainSupply(master, details, ref err))
            {
                return false;
            }
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }
            if (!CheckPackageRatio(details, ref err))
            {
                return false;
            }
            if (!CheckPri(master, details, ref err))
            {
                return false;
            }
            // The base validation is reached only when every check above has passed.
            return base.ValidateBeforeNewSave(master, details, ref err, focus);
        }

        private bool CheckPackageRatio(IList<t_pm_sheet_detail> details, ref string err)
        {
            // Finds the first detail whose real quantity is not a whole multiple of its package
            // ratio, skipping rows with a ratio of 1. For example, a quantity of 10 with a ratio
            // of 4 leaves 10 % 4 = 2 and fails, while 12 passes.
            var detail = details.FirstOrDefault(p => p.real_qty % p.package_ratio != 0 && p.package_ratio != 1);
            if (detail != null)
            {
                // The message names the item, its quantity and its ratio so the user can correct
                // that row.
                err = "保存失败，商品" + detail.item_no + "的数量【" + detail.real_qty + "】不是其包装率【" + detail.package_ratio + "】的倍数！";
                return false;
            }

            return true;
        }
        /// <summary>
        /// 检查单价
        /// </summary>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        private bool CheckPri(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err)
        {
            // Two settings are read here, and prices are fetched only when at least one of them is
            // on.
            var inp = _poSetSrv.NoallowInp();
            var cost = _poSetSrv.NoallowCost();
            if (inp || cost)
            {
                List<string> itemNos = details.Select(p => p.item_no).ToList();
                List<PriceDTO> infoList = _priceSrv.GetValidPriceList(itemNos, master.supcust_no, master.branch_no);
                // Average costs are looked up per branch only, while valid prices also depend on
                // the supplier.
                List<PriceDTO> costList = _priceSrv.GetAvgCost(itemNos, master.branch_no);
                // The price join is an inner join, so an item lacking a valid supplier price drops
                // out of both price checks; an item lacking an average cost drops out of the cost
                // check only.
                var joinList = details.Join(infoList, p => p.item_no, i => i.item_no, (p, i) => new { p = p, i = i })
                                      .GroupJoin(costList, a => a.p.item_no, s => s.item_no, (a, ss) => new { a, ss })
                                      .SelectMany(x => x.ss.DefaultIfEmpty(), (x, s) => new
                                      {
                                          item_no = x.a.p.item_no,
                                          infoPri = x.a.i.price,
                                          costPri = s == null ? (decimal?)null : s.price,
                                          valid_price = x.a.p.valid_price,
                                      });
                // joinList is a deferred LINQ query over in-memory lists, so each FirstOrDefault
                // below enumerates it again from the start.
                if (inp)
                {
                    // Fails when the sheet's price is above the valid price on file. For example,
                    // a price of 5.00 on file with 5.20 entered gives 5.00 < 5.20, so the check
                    // fails.
                    var detailInp = joinList.FirstOrDefault(p => p.infoPri < p.valid_price);
                    if (detailInp != null)
                    {
                        err = "提交失败，商品" + detailInp.item_no + "的单价高于档案进价时不允许做单！";
                        return false;
                    }
                }
                if (cost)
                {
                    // costPri is a nullable decimal, and comparing null with < yields false, so an
                    // item with no average cost never fails this check.
                    var detailCost = joinList.FirstOrDefault(p => p.costPri < p.valid_price);
                    if (detailCost != null)
                    {
                        err = "提交失败，商品" + detailCost.item_no + "的单价高于成本价时不允许做单！";
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 修改保存前业务验证
        /// </summary>
        /// <param name="master">主表实体</param>
        /// <param name="details">明细表实体</param>
        /// <param name="addedDetails">新增的明细</param>
        /// <param name="updatedDetails">修改的明细</param>
        /// <param name="deletedDetails">删除的明细</param>
        /// <param name="err">错误描述</param>
        /// <param name="focus">焦点辅助</param>
        /// <returns>是否成功</returns>
        public override bool ValidateBeforeUpdateSave(t_pm_sheet_master master, IList<t_pm_sheet_detail> details,
            IList<t_pm_sheet_detail> addedDetails, IList<t_pm_sheet_detail> updatedDetails,
            IList<t_pm_sheet_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            // Update saves run the same chain as new saves. The added, updated and deleted lists
            // are passed only to the base validator.
            if (!ValidateVoucherNo(master, ref err))
            {
                return false;
            }
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            if (_poSetSrv.UseMainSupply()
                && !ValidateMainSupply(master, details, ref err))
            {
                return false;
            }
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }
            if (!CheckPackageRatio(details, ref err))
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
        /// 审核验证
        /// </summary>
        /// <param name="master">主表实体</param>
        /// <param name="details">明细表实体</param>
        /// <param name="err">错误</param>
        /// <param name="focus">焦点辅助</param>
        /// <returns>是否成功</returns>
        public override bool ValidateBeforeApprove(t_pm_sheet_master master,
            IList<t_pm_sheet_detail> details, ref string err, FocusHelper focus)
        {
            // Approval first checks the state of the referenced source sheet instead of voucher
            // reuse. It adds the zero-price and licence checks and does not repeat the
            // package-ratio check.
            if (!ValidateVoucherSheetState(master, ref err))
            {
                return false;
            }
            if (!ValidatePiZero(details, ref err))
            {
                return false;
            }
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            if (_poSetSrv.UseMainSupply()
                && !ValidateMainSupply(master, details, ref err))
            {
                return false;
            }
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }
            if (!ValidateForLicence(master, details, ref err))
            {
                return false;
            }
            if (!CheckPri(master, details, ref err))
            {
                return false;
            }
            return base.ValidateBeforeApprove(master, details, ref err, focus);
        }

        /// <summary>
        /// 新增和修改均有的验证
        /// </summary>
        /// <param name="model">主表实体</param>
        /// <param name="Msg">错误描述</param>
        /// <returns>是否成功</returns>
        public override bool ValidateMaster(t_pm_sheet_master model, ref string msg)
        {
            // Unlike the other chains, this method gathers every failing check into one message,
            // one line each. The shared err variable is appended only right after a check that
            // returned false, and every false path sets it first.
            StringBuilder sbMsg = new StringBuilder();
            string err = "";
            //供应商
            if (!CheckSupply(model.supcust_no, ref err))
            {
                sbMsg.AppendLine(err);
            }
            //仓库
            if (!CheckStock(model.branch_no, ref err))
            {
                sbMsg.AppendLine(err);
            }
            //采购员
            if (!CheckOrderMan(model.order_man, ref err))
            {
                sbMsg.AppendLine(err);
            }

            //付款日期：如果单据状态为“已审核”时，单据付款日期可以早于系统当前日期或者等于当前日期；
            //        单据状态为其他时，单据付款日期不能早于系统当前日期。
            if (model.approve_flag == ApproveFlag.Approved)
            {
                // pay_date must have a value here, since .Value on an empty nullable throws.
                // Already-approved sheets use the project-aware date rule.
                if (!this.CheckPayDateByApprove(model.pay_date.Value, ref err))
                {
                    sbMsg.AppendLine(err);
                }
            }
            else
            {
                if (!this.CheckPayDate(model.pay_date.Value, ref err))
                {
                    sbMsg.AppendLine(err);
                }
            }

            if (model != null && !string.IsNullOrEmpty(model.memo))
            {
                // Length is measured in bytes of Encoding.Default, not in characters. A character
                // that encodes to two bytes counts twice, so 51 such characters give 102 bytes and
                // fail.
                if (Encoding.Default.GetBytes(model.memo).Length > 100)
                {
                    sbMsg.AppendLine("备注长度不能大于100");
                }
            }

            // Any collected message fails the whole check, and the caller gets all lines together.
            if (sbMsg.Length > 0)
            {
                msg = sbMsg.ToString();
                return false;
            }

            return true;
        }

        /// <summary>
        /// 业务明细添加前验证
        /// supplyNo = 供应商编号
        /// branchNo = 仓库编号
        /// </summary>
        /// <param name="param">参数</param>
        /// <param name="err">错误描述</param>
        /// <returns>是否验证通过</returns>
        public override bool ValidateBeforeBatchInputDetails(Dictionary<string, object> param, ref string err)
        {
            // A missing key yields an empty string, which CheckSupply or CheckStock below then
            // reports as an empty number.
            string supplyNo = (dynamic)(param.ContainsKey("supplyNo") ? param["supplyNo"] : "");
            string branchNo = (dynamic)(param.ContainsKey("branchNo") ? param["branchNo"] : "");

            // The base checks run before the supplier and stock checks, so their error takes
            // precedence.
            if (!base.ValidateBeforeBatchInputDetails(param, ref err))
            {
                return false;
            }
            if (!CheckSupply(supplyNo, ref err))//判断供应商是否属于联营类型
            {
                return false;
            }

            if (!CheckStock(branchNo, ref err))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 检验供应商（采购收货单录入）
        /// </summary>
        /// <param name="supplyNo">供应商编号</param>
        /// <param name="msg">错误信息</param>
        /// <returns>是否</returns>
        private bool CheckSupply(string supplyNo, ref string msg)
        {
            // Null or whitespace-only numbers count as empty. The number is trimmed both for the
            // lookup and in every message.
            if (string.IsNullOrEmpty(supplyNo?.Trim()))
            {
                msg = "供应商编号为空!";
                return false;
            }
            t_bd_supcust_info Supply = _supSrv.GetSupply(supplyNo.Trim());
            if (Supply == null)
            {
                msg = string.Format("供应商[{0}]不存在!", supplyNo.Trim());
                return false;
            }
            // Existence is checked first, then joint-venture type, then frozen business. Only the
            // first matching condition's message is returned.
            if (_supSrv.CheckIsJointVenture(Supply))
            {
                msg = string.Format("供应商[{0}]属于联营类型，禁止发生采购业务！", supplyNo.Trim());
                return false;
            }
            if (_supSrv.CheckIsFrozenBussiness(Supply))
            {
                msg = string.Format("供应商[{0}]已被冻结业务，禁止发生任何业务！", supplyNo.Trim());
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查仓库（采购收货单录入）
        /// </summary>
        /// <param name="stockNo">仓库编号</param>
        /// <param name="msg">错误信息</param>
        /// <returns>是否</returns>
        private bool CheckStock(string stockNo, ref string msg)
        {
            if (string.IsNullOrEmpty(stockNo?.Trim()))
            {
                msg = "仓库编号为空!";
                return false;
            }
            t_bd_branch_info stock = _branchSrv.GetBranch(stockNo.Trim());
            if (stock == null)
            {
                msg = string.Format("仓库【{0}】不存在!", stockNo.Trim());
                return false;
            }
            if (_branchSrv.CheckIsClose(stock))
            {
                // This message uses branch_no from the fetched record rather than the trimmed
                // input.
                msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", stock.branch_no);
                return false;
            }
            if (_branchSrv.CheckIsSampleBranch(stock))
            {
                msg = string.Format("仓库【{0}】是试用品仓库，禁止发生业务!", stock.branch_no);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查订货员（采购收货单录入）
        /// </summary>
        /// <param name="manNo">订货员编号</param>
        /// <param name="msg">错误信息</param>
        /// <returns>是否</returns>
        private bool CheckOrderMan(string manNo, ref string msg)
        {
            // The buyer is optional, so an empty number passes without a lookup.
            if (manNo == null || string.IsNullOrEmpty(manNo.Trim()))
            {
                return true;
            }
            t_sys_operator Man = _operSrv.GetOperator(manNo.Trim());
            if (Man == null)
            {
                msg = string.Format("采购员【{0}】不存在!", manNo.Trim());
                return false;
            }
            if (_operSrv.CheckIsBlockUp(Man))
            {
                msg = string.Format("采购员【{0}】已停用！", manNo.Trim());
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查付款日期是否可用
        /// </summary>
        /// <param name="date">付款日期</param>
        /// <param name="msg">错误描述</param>
        /// <returns>是否可用</returns>
        private bool CheckPayDate(DateTime date, ref string msg)
        {
            // Only the date part is compared, so any time today passes and any time yesterday
            // fails.
            DateTime dt = date.Date;
            if (dt.CompareTo(DateTime.Now.Date) < 0)
            {
                msg = "付款日期不能早于当前日期！";
                return false;
            }
            return true;
        }

        /// <summary>
        /// 判断未审批的项目不能审核采购单
        /// 检查付款日期是否可用
        /// </summary>
        /// <param name="date">付款日期</param>
        /// <param name="msg">错误描述</param>
        /// <returns>是否可用</returns>
        private bool CheckPayDateByApprove(DateTime date, ref string msg)
        {
            bool isApproved = false;

            // Reads project rows whose sheet_id is "PI". If the first one has is_audited "1", the
            // pay-date rule below is skipped entirely.
            var query = _rep.t_au_project_master.Where(c => c.sheet_id == "PI");
            // Count() and FirstOrDefault() each run the query against _rep separately.
            if (query != null && query.Count() > 0)
            {
                isApproved = query.FirstOrDefault().is_audited == "1";
            }

            // 如果未审批通过，则判断付款日期和当前日期的关系
            if (!isApproved)
            {
                DateTime dt = date.Date;
                if (dt.CompareTo(DateTime.Now.Date) < 0)
                {
                    msg = "付款日期不能早于当前日期！";
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 验证该该单据对应商品的主供应商是否与采购收货单或直调入库单上的供应商一致
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool ValidateMainSupply(t_pm_sheet_master master, IList<t_pm_sheet_detail> details, ref string err)
        {
            // Fetches the main supplier of each item on the sheet. Items missing from the item
            // table are absent from the result and so are never flagged.
            List<string> itemNos = details.Select(e => e.item_no).ToList();
            var delete = from item in _rep.t_bd_item_info
                         where itemNos.Contains(item.item_no)
                         select new
                         {
                             itemNo = item.item_no,
                             supply = item.main_supcust,
                         };
            var deleteList = delete.ToList();
            // A null main supplier is treated as empty and never matches. master.supcust_no is
            // non-empty here because every caller runs ValidateMaster first, and that fails on an
            // empty supplier.
            var errList = deleteList.Where(e => (e.supply ?? "").Trim() != master.supcust_no.Trim()).ToList();
            if (errList != null && errList.Count > 0)
            {
                // Reports only the first mismatching item by number, plus the total count of
                // mismatches.
                err = string.Format("【{0}……】等{1}个商品的主供应商与选择的供应商不一致!", errList.First().itemNo, errList.Count);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 采购设置是否允许0进价商品入库（收货单）
        /// </summary>
        /// <param name="details"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool ValidatePiZero(IList<t_pm_sheet_detail> details, ref string err)
        {
            bool result = true;
            // This runs only when the setting forbids zero-price receipts. It lists every detail
            // with a valid_price of 0, adding the batch barcode when present.
            if (!_poSetSrv.PiZero())
            {
                string temp = "商品";
                foreach (t_pm_sheet_detail e in details)
                {
                    if (e.valid_price == 0)
                    {
                        result = false;
                        temp += string.Format("[{0}]", e.item_no);

                        //作用是记录多个批次下的进价为0的商品信息
                        if (!string.IsNullOrEmpty(e.item_barcode))
                        {
                            temp += "批次" + e.item_barcode;
                        }
                        temp += ",";
                    }
                }
                //去掉最后一个逗号
                temp = temp.Substring(0, temp.Length - 1);
                // The trailing comma has already been removed. For zero-price items A and B the
                // text reads "商品[A],[B]" followed by this hint. err is assigned only if some row
                // had a zero price.
                temp += "进价为0，不允许审核。可在【采购管理】-【采购设置】中设置【采购收货允许0进价商品入库】。";

                if (!result)
                {
                    err = temp;
                }
            }

            return result;
        }

        /// <summary>
        /// 检验采购单单号
        /// </summary>
        /// <param name="master">采购单主表实体</param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool ValidateVoucherNo(t_pm_sheet_master master, ref string err)
        {
            // A sheet that references no voucher has nothing to collide with.
            if (string.IsNullOrEmpty(master.voucher_no))
            {
                return true;
            }
            // Looks for a different sheet citing the same voucher number whose approve_flag is not
            // "1". Another such sheet citing the voucher blocks this save until it is approved.
            var result1 = from i in _rep.t_pm_sheet_master
                          where i.sheet_no != master.sheet_no && i.voucher_no.Trim() == master.voucher_no.Trim() && i.approve_flag != "1"
                          select new { sheet_no = i.sheet_no };
            var result = result1.FirstOrDefault();
            if (result != null)
            {
                string msg1 = "";
                string msg2 = "";
                // The sheet names in the message depend on trans_no. Other trans_no values leave
                // both names empty.
                switch (master.trans_no)
                {
                    case "PI":
                        msg1 = "采购收货单";
                        msg2 = "采购订单";
                        break;
                    case "RO":
                        msg1 = "采购退货单";
                        // For returns, a voucher number starting with "DI" names the source as a
                        // direct transfer-in sheet, and any other prefix names a purchase receipt.
                        // Substring(0, 2) needs the voucher number to be at least two characters
                        // long.
                        string voucher = master.voucher_no.Substring(0, 2);
                        switch (voucher)
                        {
                            case "DI":
                                msg2 = "直调入库单";
                                break;
                            default:
                                msg2 = "采购收货单";
                                break;
                        }
                        break;
                }
                // The format arguments are reordered, so the source type and voucher number come
                // first, then this sheet type and the blocking sheet number.
                err = string.Format("{0}[{2}]已被其他{1}[{3}]引入，请先审核该单据！", msg2, msg1, master.voucher_no, result.sheet_no);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 当原始单据为【已完成】,【已终止】时，采购收货不能被引用！
        /// </summary>
        /// <param name="master"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool ValidateVoucherSheetState(t_pm_sheet_master master, ref string err)
        {
            if (string.IsNullOrEmpty(master.voucher_no))
            {
                return true;
            }
            // Looks up the source sheet whose sheet_no equals this sheet's trimmed voucher number.
            var needList = from i in _rep.t_pm_sheet_master
                           where i.sheet_no == master.voucher_no.Trim()
                           select new { sheet_no = i.sheet_no, order_status = i.order_status };
            var checkModel = needList.FirstOrDefault();
            // A voucher that matches no sheet passes. Only order_status "2" and "3" block
            // approval, with the completed and terminated messages respectively.
            if (checkModel != null)
            {
                if (checkModel.order_status == "2")
                {
                    err = "您所引用的单据" + checkModel.sheet_no + "已经完成！";
                    return false;
                }
                else if (checkModel.order_status == "3")
                {
                    err = "您所引用的单据" + checkModel.sheet_no + "已经终止！";
                    return false;
                }
            }
            return true;
        }
    }
}
