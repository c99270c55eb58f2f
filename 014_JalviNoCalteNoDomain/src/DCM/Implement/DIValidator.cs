/*
 * Checks a stock transfer-in sheet (a t_im_sheet_master with its t_im_sheet_detail rows) before it
 * is saved as new, saved as an update or approved. Each of those hooks runs the same sequence.
 * ValidateMaster checks the sending and receiving branch or warehouse, the receiver operator and
 * the state of the source sheet. ValidateVoucherNo checks that no other sheet holds the source
 * sheet and that quantities and prices match it. Batch, discontinued-item and stock-ceiling checks
 * are added depending on the hook and on settings. Results come back as a bool, with the message
 * in the ref string. Settings are read from the setting services on every call, and all queries go
 * through the one repository object each instance creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.DCM.Contract;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Infrastructure.Repositories;
using static JalviNo.CalteNo.PublicComponent.GlobalContext;
using System.Data.Entity;
using System.Data.SqlClient;

namespace JalviNo.CalteNo.Domain.DCM.Implement
{
    public class DIValidator : BaseBusinessValidator<t_im_sheet_master, t_im_sheet_detail>, IDIValidator
    {
        /// <summary>
        /// Every validator instance builds its own service and repository objects when it is
        /// constructed, and the methods below share them. No setting value is cached in a field, so
        /// a changed setting takes effect on the next call.
        /// </summary>
        ISupplyService _supSrv = new SupplyService();
        IOperService _operSrv = new OperService();
        IBranchService _branchSrv = new BranchService();
        IPOSetting _poSetSrv = new POSetting();
        IDISetting _diSetSrv = new DISetting();
        IDOSetting _doSetSrv = new DOSetting();
        /// <summary>
        /// Used both through LINQ entity sets (sheet masters, details, item info, stock targets,
        /// branch stock) and through the raw SQL query in IsHaveInvalidItemNo.
        /// </summary>
        EvmetorRepository _rep = new EvmetorRepository();

        /// <summary>
        /// 自定义项目
        /// </summary>
        public class ValidateItem
        {
            /// <summary>
            /// Row shape for the SQL in IsHaveInvalidItemNo. The four property names are the same
            /// as the four column names that query selects.
            /// </summary>
            public string item_no { get; set; }
            public string sale_flag { get; set; }
            public string branch_no { get; set; }
            public string combine_sta { get; set; }
        }

        /// <summary>
        /// The checks run in a fixed order, and the first failure returns false with err already
        /// set by that check. The base save validation runs only when every check here passes.
        /// </summary>
        public override bool ValidateBeforeNewSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            //验证Before
            if (!this.ValidateMaster(master, ref err))
            {
                return false;
            }
            // Returns true at once when the sheet has no voucher_no, so sheets entered without a
            // source pass this step.
            if (!ValidateVoucherNo(master, details, ref err))
            {
                return false;
            }
            // The batch check only runs when the TransInBySheet setting is on. Because
            // ValidateItemBarcode fails on an empty voucher_no, that setting also makes a source
            // sheet mandatory.
            if (_diSetSrv.TransInBySheet())
            {
                if (!ValidateItemBarcode(master, details, ref err))
                {
                    return false;
                }
            }
            // No negation here: IsHaveInvalidItemNo returns true when it found a problem. It also
            // returns false straight away for sheets that have a voucher_no.
            if (IsHaveInvalidItemNo(master, details, ref err))
            {
                return false;
            }
            return base.ValidateBeforeNewSave(master, details, ref err, focus);
        }
        /// <summary>
        /// Runs the same sequence as a new save, against the full details list. The added, updated
        /// and deleted lists are only passed on to the base validation.
        /// </summary>
        public override bool ValidateBeforeUpdateSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, IList<t_im_sheet_detail> addedDetails, IList<t_im_sheet_detail> updatedDetails, IList<t_im_sheet_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            //验证Before
            if (!this.ValidateMaster(master, ref err))
            {
                return false;
            }
            if (!ValidateVoucherNo(master, details, ref err))
            {
                return false;
            }
            if (_diSetSrv.TransInBySheet())
            {
                if (!ValidateItemBarcode(master, details, ref err))
                {
                    return false;
                }
            }
            if (IsHaveInvalidItemNo(master, details, ref err))
            {
                return false;
            }
            return base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
        }
        /// <summary>
        /// Approval adds the stock-ceiling check. It does not repeat the discontinued-item check
        /// that both save hooks run.
        /// </summary>
        public override bool ValidateBeforeApprove(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            //验证Before
            if (!this.ValidateMaster(master, ref err))
            {
                return false;
            }
            if (!ValidateVoucherNo(master, details, ref err))
            {
                return false;
            }
            //添加库存上限检查
            if (!ValidateStockTarget(details, master.d_branch_no, ref err))
            {
                return false;
            }
            if (_diSetSrv.TransInBySheet())
            {
                if (!ValidateItemBarcode(master, details, ref err))
                {
                    return false;
                }
            }
            return base.ValidateBeforeApprove(master, details, ref err, focus);
        }
        /// <summary>
        /// 验证直调明细中的批次是否与出库单一致
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        protected virtual bool ValidateItemBarcode(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err)
        {
            // A null voucher_no is treated as empty, so it reaches the "no source sheet" message.
            string voucherNo = (master.voucher_no ?? "").Trim();
            if (!string.IsNullOrEmpty(voucherNo))
            {
                // Pairs each detail row with the t_bd_item_info rows of the same item_no whose
                // stock_type is "P". A detail with no such row produces no pair, so only those
                // items take part in the batch comparison. The inner query is enumerated once per
                // detail row.
                var left = details.SelectMany(d => _rep.t_bd_item_info.Where(k => k.item_no == d.item_no && k.stock_type == "P"), (d, i) => new { d = d, i = i });
                // Nothing runs against the database yet. The rows of the source sheet are fetched
                // when AsEnumerable is enumerated inside the GroupJoin below.
                var sheetDetails = _rep.t_im_sheet_detail.Where(k => k.sheet_no == voucherNo);

                // A left anti-join: it keeps the detail rows whose trimmed item_no plus trimmed
                // batch has no row in the source sheet, with a null or empty batch counted as "".
                // For example, a detail 1001/B2 against a source holding only 1001/B1 is kept and
                // reported. A detail 1001 with no batch matches a source row 1001 with an empty
                // batch.
                var orgDetails = left
                    .GroupJoin(
                        sheetDetails.AsEnumerable(),
                        a => new { item_no = a.d.item_no.Trim(), item_barcode = string.IsNullOrEmpty(a.d.item_barcode) ? "" : a.d.item_barcode.Trim() },
                        t => new { item_no = t.item_no.Trim(), item_barcode = string.IsNullOrEmpty(t.item_barcode) ? "" : t.item_barcode.Trim() },
                        (a, left2) => new { a = a, left2 = left2 }
                        )
                    .SelectMany(a => a.left2.DefaultIfEmpty(), (a, k) => new { a = a, k = k })
                    .Where(a => a.k == null)
                    .Select(a => a.a.a.d)
                    ;
                // One line per mismatched detail, naming the item and, when it has one, its
                // trimmed batch.
                StringBuilder strErr = new StringBuilder();
                foreach (t_im_sheet_detail item in orgDetails)
                {
                    strErr.Append("商品[" + item.item_no + "]");
                    if (!string.IsNullOrEmpty(item.item_barcode))
                    {
                        strErr.Append("批次[" + item.item_barcode.Trim() + "]");
                    }
                    strErr.Append("\r\n");
                }
                if (strErr.Length > 0)
                {
                    // The settings prefix is inserted at position 0 after the loop, so it appears
                    // only when at least one mismatch was found.
                    strErr.Insert(0, "【配送设置】中启用直调收货必须按单收货，检测到");
                    strErr.Append("与出库单单[" + voucherNo.Trim() + "]的批次信息不一致，请处理！");
                    err = strErr.ToString();
                    return false;
                }
                return true;
            }
            else
            {
                // Reached when voucher_no is null, empty or whitespace only, because the value was
                // trimmed before the test.
                err = "无法获取原单号！";
                return false;
            }
        }

        /// <summary>
        /// 验证原单单号是否可用
        /// </summary>
        /// <param name="master"></param>
        /// <param name="err"></param>
        /// <param name="details"></param>
        /// <returns></returns>
        public bool ValidateVoucherNo(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err)
        {
            //是否允许直调出库数量大于订单数量,是:允许/否:不允许
            bool TransInProduceDifference = _diSetSrv.TransInProduceDifference();

            // Everything in this method depends on voucher_no. A sheet without one passes all
            // source-sheet checks and reaches the final return true.
            if (!string.IsNullOrEmpty(master.voucher_no))
            {
                //验证该原单是否被其他未审核的直调入库单占有
                var cond1 = _rep.t_im_sheet_master
                    .Where(i => i.voucher_no.Trim() == master.voucher_no.Trim() && i.sheet_no != master.sheet_no && i.approve_flag != "1")
                    .Select(i => new { sheet_no = i.sheet_no })
                    .FirstOrDefault();

                // Another sheet with the same trimmed voucher_no, a different sheet_no and an
                // approve_flag other than "1" still holds the source sheet. Excluding the sheet's
                // own sheet_no lets it be saved again without blocking itself.
                if (cond1 != null)
                {
                    //直调入库单号可重复保存导致同一张直调出库单被占用
                    //直调出库单  直调入库单
                    var sheetType = "直调入库单";
                    var sheetType1 = "直调出库单";
                    err = sheetType1 + "[" + master.voucher_no + "]已被其他" + sheetType + "[" + cond1.sheet_no + "]引入，请先审核该单据！";
                    return false;
                }
                else
                {
                    // This stricter rule only applies when TransSheetApp is on. Then any other
                    // sheet that references the same source is a conflict, approved or not, unless
                    // its trans_no is "CH".
                    bool transSheetApp = _diSetSrv.TransSheetApp();
                    if (transSheetApp)
                    {
                        //验证直调出库单是否被其他直调入库单引入
                        var cond2 = _rep.t_im_sheet_master
                            .Where(i => i.voucher_no.Trim() == master.voucher_no.Trim() && i.sheet_no != master.sheet_no && i.trans_no != "CH")
                            .Select(i => new { sheet_no = i.sheet_no })
                            .FirstOrDefault();

                        if (cond2 != null)
                        {
                            //直调入库单号可重复保存导致同一张直调出库单被占用
                            //直调出库单  直调入库单
                            var sheetType = "直调入库单";
                            var sheetType1 = "直调出库单";
                            err = sheetType1 + "[" + master.voucher_no + "]已被其他" + sheetType + "[" + cond2.sheet_no + "]引入，不能再保存或审核该单据，可以在配送设置更改是否允许直调出库单只允许引入一次";
                            return false;
                        }
                    }
                }
                // A voucher_no that starts with "MD" forces strict matching against the source
                // sheet, whatever the TransInProduceDifference setting says. Only the local copy
                // of the setting is changed.
                if (master.voucher_no.StartsWith("MD")) TransInProduceDifference = false;

                // The row-by-row comparison with the source sheet runs only when differences are
                // not allowed and TransInBySheet is on. Otherwise a referenced sheet only has to
                // pass the ownership checks above.
                if (!TransInProduceDifference && _diSetSrv.TransInBySheet())
                {
                    //是否启用批次,默认N
                    var _itemBatch = _doSetSrv.ItemBatch();
                    // Selects the source sheet's detail rows with send_qty defaulted to 0. The
                    // price and quantity columns feed the two checks below.
                    var cond3 = _rep.t_im_sheet_detail.Where(c => c.sheet_no == master.voucher_no).Select(c => new { item_no = c.item_no, item_barcode = c.item_barcode, real_qty = c.real_qty, send_qty = c.send_qty ?? 0, sub_amt = c.sub_amt, valid_price = c.valid_price });

                    // Materialised once, so the count, quantity and price checks all work on the
                    // same snapshot of the source rows.
                    var orgDetails = cond3.ToList();

                    //直调入库单明细个数 不等于原单明细个数
                    if (orgDetails.Count != details.Count)
                    {
                        // The count is compared row for row, not per item. A source with three
                        // rows against two detail rows fails here even if the same items and
                        // totals are entered.
                        err = string.Format("按单收货,实际入库明细数据应与原单保持一致，请确认！");
                        return false;
                    }

                    //直调收货按单收货 （数量校验）
                    if (_diSetSrv.TransInBySend())
                    {
                        // Both sides are summed per (item_no, item_barcode), so rows split
                        // differently still compare as totals. For example, two detail rows
                        // 1001/B1 with real_qty 3 and 2 total 5, which passes against a single
                        // source row with real_qty 5.
                        var addList = details.GroupBy(p => new { item_no = p.item_no, item_barcode = p.item_barcode }).Select(p => new { item_no = p.Key.item_no, item_barcode = p.Key.item_barcode, real_qty = p.Sum(c => c.real_qty), send_qty = p.Sum(c => c.send_qty ?? 0) }).ToList();
                        var orgList = orgDetails.GroupBy(p => new { item_no = p.item_no, item_barcode = p.item_barcode }).Select(p => new { item_no = p.Key.item_no, item_barcode = p.Key.item_barcode, real_qty = p.Sum(c => c.real_qty), send_qty = p.Sum(c => c.send_qty) }).ToList();

                        // A left join on item_no plus batch, with a null batch read as "" and the
                        // source item_no trimmed. It keeps groups the source lacks (isExist false,
                        // qtyErr false) and groups that exceed the source in either real_qty or
                        // send_qty. For example, detail real 6 against source real 5 gives qtyErr
                        // true.
                        var infoList = (from d in addList
                                        join o in orgList on new { item_no = d.item_no, item_barcode = d.item_barcode == null ? "" : d.item_barcode } equals new { item_no = o.item_no.Trim(), item_barcode = o.item_barcode == null ? "" : o.item_barcode } into left
                                        from o1 in left.DefaultIfEmpty()
                                        where o1 == null || d.real_qty > o1.real_qty || d.send_qty > o1.send_qty
                                        select new
                                        {
                                            item_no = d.item_no,
                                            item_barcode = d.item_barcode,
                                            isExist = o1 != null,
                                            qtyErr = o1 == null ? false : (d.real_qty > o1.real_qty || d.send_qty > o1.send_qty)
                                        }).ToList();

                        // errList holds the quantity overflows. Except removes them by value
                        // (anonymous types compare by their fields), which leaves the groups
                        // missing from the source.
                        var errList = infoList.Where(p => p.qtyErr).ToList();
                        var errinfoList = infoList.Except(errList).ToList();
                        //实际入库数量大于订单数量
                        if (errList.Any())
                        {
                            err = string.Format("按单收货,实际入库数量不能大于订单数量，商品[{0}]数量有误，请确认！", string.Join(",", errList.Select(p => p.item_no).ToList()));
                            return false;
                        }

                        //实际入库商品在订单中不存在
                        if (errinfoList.Any())
                        {
                            // Builds entries such as "货号:1001,批次:B1;货号:1002;". The trailing ';' is
                            // trimmed when the message is formatted.
                            var errStr = string.Empty;
                            foreach (var item in errinfoList)
                            {
                                errStr = errStr + "货号:" + item.item_no;
                                if (!string.IsNullOrEmpty(item.item_barcode))
                                {
                                    errStr = errStr + ",批次:" + item.item_barcode + ";";
                                }
                                else
                                {
                                    errStr = errStr + ";";
                                }
                            }

                            err = string.Format("按单收货,实际入库商品[{0}]不存在于订单[{1}]中，请确认！", errStr.TrimEnd(';'), master.voucher_no);
                            return false;
                        }
                    }
                    //直调收货必须按直调出库价格收货
                    if (_diSetSrv.TransInBySendPrice())
                    {
                        // Finds the (item_no, item_barcode) groups that appear more than once, on
                        // the sheet and in the source, so the price check does not have to pick
                        // between several rows.
                        var repeatDetails = details.GroupBy(p => new { item_no = p.item_no, item_barcode = p.item_barcode }).Select(p => new { item_no = p.Key.item_no, item_barcode = p.Key.item_barcode, count = p.Count() }).Where(p => p.count > 1).ToList();
                        var repeatVoucherItems = orgDetails.GroupBy(p => new { item_no = p.item_no, item_barcode = p.item_barcode }).Select(p => new { item_no = p.Key.item_no, item_barcode = p.Key.item_barcode, count = p.Count() }).Where(p => p.count > 1).ToList();

                        IList<t_im_sheet_detail> checkDetails = details;
                        var checkOrgDetails = orgDetails;
                        // Drops the detail rows whose item_no belongs to a repeated group, so a
                        // duplicated item is not price-checked on this side.
                        if (repeatDetails != null && repeatDetails.Count > 0)
                        {
                            checkDetails = checkDetails.Where(p => !repeatDetails.Select(c => c.item_no).Contains(p.item_no) && !repeatDetails.Select(c => c.item_barcode).Contains(p.item_no)).ToList();
                        }
                        // Does the same for the source rows, by item_no of the repeated source
                        // groups.
                        if (repeatVoucherItems != null && repeatVoucherItems.Count > 0)
                        {
                            checkOrgDetails = checkOrgDetails.Where(p => !repeatVoucherItems.Select(c => c.item_no).Contains(p.item_no) && !repeatVoucherItems.Select(c => c.item_barcode).Contains(p.item_no)).ToList();
                        }

                        // The price comparison runs only when at least one source row remains
                        // after the duplicates are removed.
                        if (checkDetails != null && checkDetails.Count >= 0 && checkOrgDetails != null && checkOrgDetails.Count > 0)
                        {
                            // Fails if any remaining detail has no matching source row or a
                            // valid_price different from it. For example, a detail at 9.50 against
                            // a source price of 9.00 fails, and so does an item the source does
                            // not contain. Any() stops at the first hit.
                            var priceErr = (from d in checkDetails
                                            join o in checkOrgDetails on new { item_no = d.item_no, item_barcode = d.item_barcode == null ? "" : d.item_barcode } equals new { item_no = o.item_no.Trim(), item_barcode = o.item_barcode == null ? "" : o.item_barcode } into left
                                            from o1 in left.DefaultIfEmpty()
                                            where o1 == null || d.valid_price != o1.valid_price
                                            select new
                                            {
                                                item_no = d.item_no,
                                                item_barcode = d.item_barcode
                                            }).Any();
                            if (priceErr)
                            {
                                err = "直调收货必须按直调出库价格收货，请到[配送]->[配送设置]中进行设置！";
                                return false;
                            }
                        }
                    }
                }
            }
            // Reached when no check failed, including every sheet without a voucher_no.
            return true;
        }

        /// <summary>
        /// Picks exactly one branch rule set. NeedGoodOpenBranch takes priority and gives
        /// CheckWareHouse. Otherwise a non-zero DcmBranchModel gives CheckBranchMulModel, and the
        /// rest fall to CheckStock. The receiver and source-state checks always run afterwards.
        /// </summary>
        public override bool ValidateMaster(t_im_sheet_master model, ref string msg)
        {
            // Unlike the other checks in this class, this method does not stop at the first
            // failure. Each failed check adds one line, so the caller sees every problem at once.
            var errMsg = new StringBuilder();
            var tmpMsg = "";
            var NeedGoodOpenBranch = _doSetSrv.NeedGoodOpenBranch();
            int DcmBranchModel = _doSetSrv.DcmBranchModel();
            //商品开单机构,是:Y/否:N,开启 BranchActs表 
            if (NeedGoodOpenBranch)
            {
                if (!CheckWareHouse(model, ref tmpMsg))
                {
                    errMsg.AppendLine(tmpMsg);
                }
            }
            //直调机构模式 0为按分店调货,1为按仓库调货
            else if (DcmBranchModel!=0) {
                if (!CheckBranchMulModel(model, DcmBranchModel, ref tmpMsg))
                {
                    errMsg.AppendLine(tmpMsg);
                }
            }
            else
            {
                if (!CheckStock(model, ref tmpMsg))
                {
                    errMsg.AppendLine(tmpMsg);
                }
            }
            // A null or empty order_man is accepted by CheckOrderMan.
            if (!CheckOrderMan(model.order_man, ref tmpMsg))
            {
                errMsg.AppendLine(tmpMsg);
            }
            if (!ValidateVoucherSheetState(model, ref tmpMsg))
            {
                errMsg.AppendLine(tmpMsg);
            }
            // For example, an unknown receiver together with a terminated source sheet produces a
            // two-line message and false.
            if (errMsg.Length > 0)
            {
                msg = errMsg.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// 批量录入明细对调入货号等进行验证
        /// </summary>
        /// <param name="param"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public override bool ValidateBeforeBatchInputDetails(Dictionary<string, object> param, ref string err)
        {
            // Missing keys default to "". The dynamic cast lets an object value from the
            // dictionary be assigned to a string, with the conversion checked at run time.
            string dBranchNo = param.ContainsKey("dBranchNo") ? (dynamic)param["dBranchNo"] : "";
            string branchNo = param.ContainsKey("branchNo") ? (dynamic)param["branchNo"] : "";

            // The outcome depends only on the base validation.
            if (!base.ValidateBeforeBatchInputDetails(param, ref err))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks the receiving branch's stock ceilings against current stock plus the quantities
        /// on the sheet. The StockageBoundIn setting decides whether a breach blocks the sheet or
        /// only warns.
        /// </summary>
        public bool ValidateStockTarget(IList<t_im_sheet_detail> details, string branchNo, ref string err)
        {
            //验证库存上限
            var isBoundIn = _diSetSrv.StockageBoundIn();

            // A setting of 0 or below switches the check off entirely, and the method returns
            // true.
            if (isBoundIn > 0)
            {
                StringBuilder strErr = new StringBuilder();
                // A deferred projection of the details' item numbers. The repository queries below
                // filter on it through Contains.
                var itemNos = details.Select(c => c.item_no);
                //库存上限
                var cond = _rep.t_im_stock_target.Where(d => d.branch_no == branchNo && itemNos.Contains(d.item_no))
                        .Select(d => new
                        {
                            item_no = d.item_no,
                            max_qty = d.max_qty
                        })
                        ;

                var tlist = cond.ToList();

                // No ceiling rows for these items at this branch means nothing to check, so the
                // method passes.
                if (tlist == null || tlist.Count == 0) { return true; }
                //当前库存
                var cond1 = _rep.t_im_branch_stock.Where(d => d.branch_no == branchNo && itemNos.Contains(d.item_no))
                        .Select(d => new
                        {
                            item_no = d.item_no,
                            stock_qty = d.stock_qty
                        })
                        ;

                var ilist = cond1.ToList();
                //验证
                bool isPass = true;
                // Every item with a ceiling row is checked. An item with no stock row counts as
                // zero stock.
                foreach (var i in tlist)
                {

                    // Adds real_qty and send_qty (null send_qty as 0) over all detail rows of the
                    // item. For example, a ceiling of 100, stock of 80 and rows of 15 real plus 10
                    // send give 105, which is over 100, so the item is listed.
                    var sendQty = details.Where(c => c.item_no == i.item_no).Sum(c => c.real_qty + (c.send_qty ?? 0));
                    //库存上限
                    var target = i;
                    //当前库存
                    var stock = ilist.FirstOrDefault(a => a.item_no == i.item_no);
                    // A missing stock row or a null stock_qty counts as 0.
                    var stockQty = stock == null || stock.stock_qty == null ? 0 : stock.stock_qty;
                    //出库数
                    var qty = sendQty == null ? 0 : sendQty;
                    //控制库存
                    var MaxQty = target == null ? 0 : (target.max_qty == null ? 0 : target.max_qty);
                    //超出库存上限
                    if (stockQty + qty > MaxQty)
                    {
                        strErr.AppendFormat("商品[{0}]", i.item_no);
                        strErr.Append("，");
                        isPass = false;
                    }


                }
                // The item names are joined by full-width commas, and the trailing one is trimmed
                // before the suffix is added.
                if (!isPass)
                {
                    err = strErr.ToString().TrimEnd('，') + "超出库存上限控制，请处理！";
                    // err is set in both cases. The method returns true only when the setting is
                    // exactly 1, so the caller continues with the message. Any other positive
                    // setting makes it return false.
                    return isBoundIn == 1;
                }
            }

            return true;
        }

        /// <summary>
        /// 验证
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckStock(t_im_sheet_master master, ref string msg)
        {
            // Without a warehouse model, the sender is a branch number of at most 4 characters and
            // the receiver must be a 6-character warehouse number. Both are trimmed before the
            // length tests.
            var orgStockNo = master.branch_no;//t_bd_stock 仓库编号
            var dstStockNo = master.d_branch_no;
            if (string.IsNullOrWhiteSpace(orgStockNo))
            {
                msg = "发货分店编号为空!";
                return false;
            }
            orgStockNo = orgStockNo.Trim();
            if (orgStockNo.Length > 4)
            {
                msg = "发货分店不对!";
                return false;
            }
            if (string.IsNullOrWhiteSpace(dstStockNo))
            {
                msg = "调入仓库编号为空!";
                return false;
            }
            dstStockNo = dstStockNo.Trim();
            if (dstStockNo.Length != 6)
            {
                msg = "调入机构请选择仓库!";
                return false;
            }
            // The first four characters of the receiving warehouse are compared with the sending
            // branch. For example, a sender of "0102" with a receiver of "010201" is rejected.
            if (dstStockNo.Trim().Length >= 4 && dstStockNo.Trim().Substring(0, 4) == orgStockNo.Trim())
            {
                msg = "发货分店和调入仓库所在分店不能相同!";
                return false;
            }

            // The sending branch is looked up through GetOnlyBranch with the argument 4. The
            // receiving side is read twice: the exact record through GetBranch (branch2) and
            // through GetOnlyBranch with 4 (branch22). Later rules use whichever of the two is
            // named.
            var branch1 = _branchSrv.GetOnlyBranch(orgStockNo.Trim(), 4);
            if (branch1 == null)
            {
                msg = string.Format("发货分店【{0}】不存在!", orgStockNo.Trim());
                return false;
            }
            //判断是否关闭
            if (_branchSrv.CheckIsClose(branch1))
            {
                msg = string.Format("发货分店【{0}】已关闭，禁止发生业务!", branch1.branch_no);
                return false;
            }
            //判断是否虚拟分店
            if (_branchSrv.CheckIsSampleBranch(branch1))
            {
                msg = string.Format("发货分店【{0}】是试用品分店，禁止发生业务!", branch1.branch_no);
                return false;
            }

            var branch2 = _branchSrv.GetBranch(dstStockNo.Trim());
            if (branch2 == null)
            {
                msg = string.Format("调入仓库【{0}】不存在!", dstStockNo.Trim());
                return false;
            }
            var branch22 = _branchSrv.GetOnlyBranch(dstStockNo.Trim(), 4);
            if (branch22 == null)
            {
                msg = string.Format("调入仓库【{0}】所在分店不存在!", dstStockNo.Trim());
                return false;
            }
            //是否门店之间调货,是:允许/否:不允许
            bool TransferInChainStores = _doSetSrv.TransferInChainStores();
            //当发货分店面积等于调入仓所在门店面积时,并且允许门店之间调货为:否时不允许保存
            //当双方都为加盟店时并且允许门店之间调货为:否时不允许保存
            if (branch1.trade_type == "8" && branch22 != null && branch1.trade_type == branch22.trade_type && !TransferInChainStores)
            {
                msg = "加盟店之间不能进行调货!";
                return false;
            }
            else
            {
                if (branch1.trade_type == branch2.trade_type && branch1.trade_type == "8" && !TransferInChainStores)
                {
                    msg = "加盟店之间不能进行调货!";
                    return false;
                }
            }

            //判断是否关闭
            if (_branchSrv.CheckIsClose(branch2))
            {
                msg = string.Format("调入仓库【{0}】所在分店已关闭，禁止发生业务!", branch2.branch_no);
                return false;
            }
            //判断是否虚拟分店
            if (_branchSrv.CheckIsSampleBranch(branch2))
            {
                msg = string.Format("调入仓库【{0}】所在分店是试用品分店，禁止发生业务!", branch2.branch_no);
                return false;
            }

            //当发货分店为加盟商时不允许调入加盟总部/加盟商的下属门店或总部/配送中心
            //当发货分店为加盟商时不允许调入非调入仓对应分店的仓库
            if (branch1.trade_type == "1")
            {
                // For a sender with trade_type "1", the receiver (branch22) passes in either of
                // two cases. Its header is "0000" and its trade_type is "0" or "2", or "1" when
                // JoinHeadAllocation is on. Or its header is the sender's own branch_no.
                if ((branch22.branch_header == "0000" && branch22.trade_type != "0" && branch22.trade_type != "2" && (!_diSetSrv.JoinHeadAllocation() || branch22.trade_type != "1")) || (branch22.branch_header != "0000" && branch22.branch_header.Trim() != branch1.branch_no.Trim()))
                {
                    msg = "调入仓库只能为总部、配送中心或该加盟总部/加盟商下属门店!";
                    return false;
                }
            }
            // Login scope comes from the global context. An area operator with an area number must
            // pick a warehouse whose branch_clsno starts with that number, unless AreaDcmInOut is
            // on. Any other login may only use warehouses that start with its own first four
            // characters, unless it is "0000" with DcmInOut on. For example, login "0102" with
            // warehouse "010301" is rejected.
            var loginBranchNo = Gvar.LoginBranchNo;
            var isAreaOper = Gvar.IsAreaOper;
            var cbranchAearNo = Gvar.CBranchAearNo;
            bool dcmInOut = _doSetSrv.DcmInOut();
            bool areaDcmInOut = _doSetSrv.AreaDcmInOut();
            //区域经理允许调货的面积权限
            //指定区域时（用于区分登陆人是否为指定区域）
            if (isAreaOper && !string.IsNullOrEmpty(cbranchAearNo))
            {
                //AreaDcmInOut区域调货:总部用户能否指定区域发货,是:N,否:Y
                if (!areaDcmInOut)
                {
                    //不能指定区域发货
                    if (branch2.branch_clsno.Trim().Substring(0, cbranchAearNo.Trim().Length) != cbranchAearNo)
                    {
                        msg = string.Format("仓库【{0}】不存在或没有权限！", dstStockNo);
                        return false;
                    }
                }
            }
            else
            if (loginBranchNo.Substring(0, 4) != "0000" || !dcmInOut)
            {
                if (!dstStockNo.StartsWith(loginBranchNo.Substring(0, 4)))
                {
                    msg = string.Format("仓库【{0}】不存在或没有权限！", dstStockNo);
                    return false;
                }
            }
            //当调入仓库所在分店为总部时并且发货分店不为总部时采购设置【DIBranchSelJMD】判断是否允许总部/下属店选择加盟总部店铺
            if (branch22.trade_type != "1" && branch22.branch_header == "0000" && branch1.branch_header.Trim() != "0000" && !_diSetSrv.DIBranchSelJMD())
            {
                msg = string.Format("仓库【{0}】属于总部或下属店【{1}】，不允许与加盟总部/加盟商下属店【{2}】发生业务！", dstStockNo, branch22.branch_no, branch1.branch_no);
                return false;
            }
            // The mirror case: a receiver with a header other than "0000" is refused to a sender
            // with header "0000", unless the sender is trade_type "1".
            if (branch22.branch_header.Trim() != "0000" && branch1.trade_type != "1" && branch1.branch_header.Trim() == "0000")
            {
                msg = string.Format("仓库【{0}】属于加盟总部/加盟商下属店【{1}】，不允许与总部或下属店【{2}】发生业务！", dstStockNo, branch22.branch_no, branch1.branch_no);
                return false;
            }
            // Two different trade_type "1" branches may only deal with each other when
            // JoinHeadAllocation is on.
            if (branch22.trade_type == "1" && branch22.trade_type == branch1.trade_type && branch22.branch_no.Trim() != branch1.branch_no.Trim() && !_diSetSrv.JoinHeadAllocation())
            {
                msg = string.Format("仓库【{0}】属于加盟总部/加盟商【{1}】，不允许与加盟总部/加盟商【{2}】发生业务！", dstStockNo, branch22.branch_no, branch1.branch_no);
                return false;
            }
            // && binds tighter than ||, so this reads as (receiver "1" and sender "3"/"8" under
            // "0000") or (sender "1" and receiver "3"/"8" under "0000"). The message then depends
            // on which side is "1".
            if (branch22.trade_type == "1" && ((branch1.trade_type == "3" || branch1.trade_type == "8") && branch1.branch_header.Trim() == "0000") || branch1.trade_type == "1" && (branch22.trade_type == "3" || branch22.trade_type == "8") && branch22.branch_header.Trim() == "0000")
            {
                msg = branch22.trade_type == "1" ? string.Format("仓库【{0}】属于加盟总部/加盟商【{1}】，不允许与总部下属店【{2}】发生业务！", dstStockNo, branch22.branch_no, branch1.branch_no) : string.Format("仓库【{0}】属于总部下属店【{1}】，不允许与加盟总部/加盟商【{2}】发生业务！", dstStockNo, branch22.branch_no, branch1.branch_no);
                return false;
            }
            // IndexOf tests whether the trade_type occurs in the text "3,8", so "3" and "8" both
            // match. The rule rejects two such branches with different headers when neither header
            // is "0000".
            if ("3,8".IndexOf(branch22.trade_type, 0) != -1 && "3,8".IndexOf(branch1.trade_type, 0) != -1 && branch22.branch_header.Trim() != branch1.branch_header.Trim() && branch22.branch_header.Trim() != "0000" && branch1.branch_header.Trim() != "0000")
            {
                msg = string.Format("仓库【{0}】属于加盟总部/加盟商【{1}】，不允许与加盟总部/加盟商【{2}】下属店【{3}】发生业务！", dstStockNo, branch22.branch_header, branch1.branch_header, orgStockNo);
                return false;
            }
            // A receiver of trade_type "3" or "8" under a header other than "0000" may deal with a
            // trade_type "1" sender only when that header is the sender's own branch_no.
            if (branch22.trade_type == "3" || branch22.trade_type == "8")
            {
                if (branch22.branch_header.Trim() != branch1.branch_no.Trim() && branch22.branch_header.Trim() != "0000" && branch1.trade_type == "1")
                {
                    msg = string.Format("仓库【{0}】属于加盟总部/加盟商【{1}】，不允许与加盟总部/加盟商【{2}】发生业务！", dstStockNo, branch22.branch_header, branch1.branch_no);
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 按仓库调货方式 验证
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckWareHouse(t_im_sheet_master master, ref string msg)
        {
            // In warehouse mode both sides must be 6-character warehouse numbers and must differ.
            // For example, "010201" to "010202" passes here even though both start with the same
            // four characters.
            var orgStockNo = master.branch_no;//t_bd_stock 仓库编号
            var dstStockNo = master.d_branch_no;
            if (string.IsNullOrWhiteSpace(orgStockNo))
            {
                msg = "发货仓库编号为空!";
                return false;
            }
            orgStockNo = orgStockNo.Trim();
            if (orgStockNo.Length != 6)
            {
                msg = "发货机构请选择仓库!";
                return false;
            }
            if (string.IsNullOrWhiteSpace(dstStockNo))
            {
                msg = "调入仓库编号为空!";
                return false;
            }
            dstStockNo = dstStockNo.Trim();
            if (dstStockNo.Length != 6)
            {
                msg = "调入机构请选择仓库!";
                return false;
            }
            if (dstStockNo.Trim() == orgStockNo.Trim())
            {
                msg = "发货仓库和调入仓库不能相同!";
                return false;
            }

            // The sending side is read twice: the warehouse record (stock1) and, through
            // GetOnlyBranch with 4, branch1. The closed test uses stock1 and the sample test uses
            // branch1.
            var stock1 = _branchSrv.GetOnlyBranch(orgStockNo.Trim(), 6);
            if (stock1 == null)
            {
                msg = string.Format("发货仓库【{0}】不存在!", orgStockNo.Trim());
                return false;
            }
            var branch1 = _branchSrv.GetOnlyBranch(orgStockNo.Trim(), 4);
            if (branch1 == null)
            {
                msg = string.Format("发货仓库【{0}】所在分店不存在!", orgStockNo.Trim());
                return false;
            }
            //判断是否关闭
            if (_branchSrv.CheckIsClose(stock1))
            {
                msg = string.Format("发货仓库【{0}】已关闭，禁止发生业务!", stock1.branch_no);
                return false;
            }
            //判断是否虚拟分店
            if (_branchSrv.CheckIsSampleBranch(branch1))
            {
                msg = string.Format("发货仓库【{0}】所在分店是试用品分店，禁止发生业务!", stock1.branch_no);
                return false;
            }

            // The receiving side follows the same pattern as in CheckStock. stock2 takes the
            // closed and sample tests and the area-code test. branch2 takes the trade-type and
            // header rules.
            var stock2 = _branchSrv.GetBranch(dstStockNo.Trim());
            if (stock2 == null)
            {
                msg = string.Format("调入仓库【{0}】不存在!", dstStockNo.Trim());
                return false;
            }
            // branch2 is the receiver's owning branch and stock2 the warehouse record.
            var branch2 = _branchSrv.GetOnlyBranch(dstStockNo.Trim(), 4);
            if (branch2 == null)
            {
                msg = string.Format("调入仓库【{0}】所在分店不存在!", dstStockNo.Trim());
                return false;
            }

            //是否门店之间调货,是:允许/否:不允许
            bool TransferInChainStores = _doSetSrv.TransferInChainStores();
            //当发货分店面积等于调入仓所在分店面积时,并且允许门店之间调货为:否时不允许保存
            //当双方都为加盟店时并且允许门店之间调货为:否时不允许保存

            if (branch1.trade_type == "8" && branch2 != null && branch1.trade_type == branch2.trade_type && !TransferInChainStores)
            {
                msg = "加盟店之间不能进行调货!";
                return false;
            }
            else
            {
                // The fallback test compares the sender's branch with the receiving warehouse
                // record's trade_type.
                if (branch1.trade_type == stock2.trade_type && branch1.trade_type == "8" && !TransferInChainStores)
                {
                    msg = "加盟店之间不能进行调货!";
                    return false;
                }
            }
            //判断是否关闭
            if (_branchSrv.CheckIsClose(stock2))
            {
                msg = string.Format("调入仓库【{0}】所在分店已关闭，禁止发生业务!", stock2.branch_no);
                return false;
            }
            //判断是否虚拟分店
            if (_branchSrv.CheckIsSampleBranch(stock2))
            {
                msg = string.Format("调入仓库【{0}】所在分店是试用品分店，禁止发生业务!", stock2.branch_no);
                return false;
            }
            //当发货分店为加盟商时不允许调入加盟总部/加盟商的下属门店或总部/配送中心
            //当发货分店为加盟商时不允许调入非调入仓对应分店的仓库
            if (branch1.trade_type == "1")
            {
                // The same rule for trade_type "1" senders as in CheckStock, applied to the
                // receiver's branch2.
                if ((branch2.branch_header == "0000" && branch2.trade_type != "0" && branch2.trade_type != "2" && (!_diSetSrv.JoinHeadAllocation() || branch2.trade_type != "1")) || (branch2.branch_header != "0000" && branch2.branch_header.Trim() != branch1.branch_no.Trim()))
                {
                    msg = "调入仓库只能为总部、配送中心或该加盟总部/加盟商下属门店!";
                    return false;
                }
            }

            // The login scope rule is the same as in CheckStock, with the area code read from the
            // receiving warehouse record.
            var loginBranchNo = Gvar.LoginBranchNo;
            var isAreaOper = Gvar.IsAreaOper;
            var cbranchAearNo = Gvar.CBranchAearNo;
            bool dcmInOut = _doSetSrv.DcmInOut();
            bool areaDcmInOut = _doSetSrv.AreaDcmInOut();
            //区域经理允许调货的面积权限
            //指定区域时（用于区分登陆人是否为指定区域）
            if (isAreaOper && !string.IsNullOrEmpty(cbranchAearNo))
            {
                //AreaDcmInOut区域调货:总部用户能否指定区域发货,是:N,否:Y
                if (!areaDcmInOut)
                {
                    //不能指定区域发货
                    if (stock2.branch_clsno.Trim().Substring(0, cbranchAearNo.Trim().Length) != cbranchAearNo)
                    {
                        msg = string.Format("仓库【{0}】不存在或没有权限！", dstStockNo);
                        return false;
                    }
                }
            }
            else
            if (loginBranchNo.Substring(0, 4) != "0000" || !dcmInOut)
            {
                if (!dstStockNo.StartsWith(loginBranchNo.Substring(0, 4)))
                {
                    msg = string.Format("仓库【{0}】不存在或没有权限！", dstStockNo);
                    return false;
                }
            }

            //当调入仓库所在分店为总部时并且发货分店不为总部时采购设置【DIBranchSelJMD】判断是否允许总部/下属店选择加盟总部店铺
            if (branch2.trade_type != "1" && branch2.branch_header == "0000" && branch1.branch_header.Trim() != "0000" && !_diSetSrv.DIBranchSelJMD())
            {
                msg = string.Format("仓库【{0}】属于总部或下属店【{1}】，不允许与加盟总部/加盟商下属仓库【{2}】发生业务！", dstStockNo, branch2.branch_no, stock1.branch_no);
                return false;
            }

            if (branch2.branch_header.Trim() != "0000" && branch1.trade_type != "1" && branch1.branch_header.Trim() == "0000")
            {
                msg = string.Format("仓库【{0}】属于加盟总部/加盟商下属店【{1}】，不允许与总部或下属仓库【{2}】发生业务！", dstStockNo, branch2.branch_no, stock1.branch_no);
                return false;
            }
            if (branch2.trade_type == "1" && branch2.trade_type == branch1.trade_type && branch2.branch_no.Trim() != branch1.branch_no.Trim() && !_diSetSrv.JoinHeadAllocation())
            {
                msg = string.Format("仓库【{0}】属于加盟总部/加盟商【{1}】，不允许与加盟总部/加盟商仓库【{2}】发生业务！", dstStockNo, branch2.branch_no, branch1.branch_no);
                return false;
            }
            if (branch2.trade_type == "1" && ((branch1.trade_type == "3" || branch1.trade_type == "8") && branch1.branch_header.Trim() == "0000") || branch1.trade_type == "1" && (branch2.trade_type == "3" || branch2.trade_type == "8") && branch2.branch_header.Trim() == "0000")
            {
                msg = branch2.trade_type == "1" ? string.Format("仓库【{0}】属于加盟总部/加盟商【{1}】，不允许与总部下属仓库【{2}】发生业务！", dstStockNo, branch2.branch_no, stock1.branch_no) : string.Format("仓库【{0}】属于总部下属店【{1}】，不允许与加盟总部/加盟商仓库【{2}】发生业务！", dstStockNo, branch2.branch_no, branch1.branch_no);
                return false;
            }

            if ("3,8".IndexOf(branch2.trade_type, 0) != -1 && "3,8".IndexOf(branch1.trade_type, 0) != -1 && branch2.branch_header.Trim() != branch1.branch_header.Trim() && branch2.branch_header.Trim() != "0000" && branch1.branch_header.Trim() != "0000")
            {
                msg = string.Format("仓库【{0}】属于加盟总部/加盟商【{1}】，不允许与加盟总部/加盟商【{2}】下属仓库【{3}】发生业务！", dstStockNo, branch2.branch_header, stock1.branch_header, orgStockNo);
                return false;
            }
            if (branch2.trade_type == "3" || branch2.trade_type == "8")
            {
                if (branch2.branch_header.Trim() != branch1.branch_no.Trim() && branch2.branch_header.Trim() != "0000" && branch1.trade_type == "1")
                {
                    msg = string.Format("仓库【{0}】属于加盟总部/加盟商【{1}】，不允许与加盟总部/加盟商仓库【{2}】发生业务！", dstStockNo, branch2.branch_header, stock1.branch_no);
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 验证机构与库仓共存模式
        /// </summary>
        /// <param name="master">数据</param>
        /// <param name="model">模式 1按机构发货 2按仓库发货</param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckBranchMulModel(t_im_sheet_master master, int model, ref string msg)
        {
            // Used when DcmBranchModel is non-zero and NeedGoodOpenBranch is off. The sender may
            // be a 4-character branch number or a 6-character warehouse number, and the receiver
            // must be a 6-character warehouse number.
            var orgStockNo = master.branch_no;
            var dstStockNo = master.d_branch_no;
            if (string.IsNullOrWhiteSpace(orgStockNo))
            {
                // The literal "{0}" stays in these messages. ValidateMaster appends them as they
                // are.
                msg = "发货{0}编号为空!";
                return false;
            }
            orgStockNo = orgStockNo.Trim();
            if (orgStockNo.Length != 4 && orgStockNo.Length != 6)
            {
                msg = "发货{0}不对!";
                return false;
            }
            if (string.IsNullOrWhiteSpace(dstStockNo))
            {
                msg = "调入仓库编号为空!";
                return false;
            }
            dstStockNo = dstStockNo.Trim();
            if (dstStockNo.Length != 6)
            {
                msg = "调入机构请选择仓库!";
                return false;
            }
            // With a 6-character sender, its full text is compared with the receiver's first four
            // characters. For example, "010201" against "010202" compares "0102" with "010201", so
            // the pair passes this step.
            if (dstStockNo.Trim().Length >= 4 && dstStockNo.Trim().Substring(0, 4) == orgStockNo.Trim())
            {
                msg = "发货{0}和调入仓库所在分店不能相同!";
                return false;
            }


            // A 6-character sender is still looked up through GetOnlyBranch with the argument 4,
            // and every following rule is applied to that branch1.
            var branch1 = _branchSrv.GetOnlyBranch(orgStockNo.Trim(), 4);
            if (branch1 == null)
            {
                // Passing "{0}" as the first format argument keeps the placeholder as literal text
                // in the result.
                msg = string.Format("发货{0}【{1}】不存在!", "{0}", orgStockNo.Trim());
                return false;
            }
            //判断是否关闭
            if (_branchSrv.CheckIsClose(branch1))
            {
                msg = string.Format("发货{0}【{1}】已关闭，禁止发生业务!", "{0}", branch1.branch_no);
                return false;
            }
            //判断是否虚拟分店
            if (_branchSrv.CheckIsSampleBranch(branch1))
            {
                msg = string.Format("发货{0}【{1}】是试用品分店，禁止发生业务!", "{0}", branch1.branch_no);
                return false;
            }

            var branch2 = _branchSrv.GetBranch(dstStockNo.Trim());
            if (branch2 == null)
            {
                msg = string.Format("调入仓库【{0}】不存在!", dstStockNo.Trim());
                return false;
            }
            var branch22 = _branchSrv.GetOnlyBranch(dstStockNo.Trim(), 4);
            if (branch22 == null)
            {
                msg = string.Format("调入仓库【{0}】所在分店不存在!", dstStockNo.Trim());
                return false;
            }

            //是否门店之间调货,是:允许/否:不允许
            bool TransferInChainStores = _doSetSrv.TransferInChainStores();
            //当发货分店面积等于调入仓所在门店面积时,并且允许门店之间调货为:否时不允许保存
            //当双方都为加盟店时并且允许门店之间调货为:否时不允许保存
            if (branch1.trade_type == "8" && branch22 != null && branch1.trade_type == branch22.trade_type && !TransferInChainStores)
            {
                msg = "加盟店之间不能进行调货!";
                return false;
            }
            else
            {
                if (branch1.trade_type == branch2.trade_type && branch1.trade_type == "8" && !TransferInChainStores)
                {
                    msg = "加盟店之间不能进行调货!";
                    return false;
                }
            }

            //判断是否关闭
            if (_branchSrv.CheckIsClose(branch2))
            {
                msg = string.Format("调入仓库【{0}】所在分店已关闭，禁止发生业务!", branch2.branch_no);
                return false;
            }
            //判断是否虚拟分店
            if (_branchSrv.CheckIsSampleBranch(branch2))
            {
                msg = string.Format("调入仓库【{0}】所在分店是试用品分店，禁止发生业务!", branch2.branch_no);
                return false;
            }
            //当发货分店为加盟商时不允许调入加盟总部/加盟商的下属门店或总部/配送中心
            //当发货分店为加盟商时不允许调入非调入仓对应分店的仓库
            if (branch1.trade_type == "1")
            {
                if ((branch22.branch_header == "0000" && branch22.trade_type != "0" && branch22.trade_type != "2" && (!_diSetSrv.JoinHeadAllocation() || branch22.trade_type != "1")) || (branch22.branch_header != "0000" && branch22.branch_header.Trim() != branch1.branch_no.Trim()))
                {
                    msg = "调入仓库只能为总部、配送中心或该加盟总部/加盟商下属门店!";
                    return false;
                }
            }
            var loginBranchNo = Gvar.LoginBranchNo;
            var isAreaOper = Gvar.IsAreaOper;
            var cbranchAearNo = Gvar.CBranchAearNo;
            bool dcmInOut = _doSetSrv.DcmInOut();
            bool areaDcmInOut = _doSetSrv.AreaDcmInOut();
            //AreaDcmInOut区域调货:总部用户能否指定区域发货,是:N,否:Y
            //isAreaOper  指定区域时（用于区分登陆人是否为指定区域）
            if (isAreaOper && !string.IsNullOrEmpty(cbranchAearNo))
            {
                //不能指定区域发货
                if (!areaDcmInOut)
                {

                    if (branch2.branch_clsno.Trim().Substring(0, cbranchAearNo.Trim().Length) != cbranchAearNo)
                    {
                        msg = string.Format("仓库【{0}】不存在或没有权限！", dstStockNo);
                        return false;
                    }
                }
            }//总部调调入仓DcmInOut总部是否允许配送单据调入仓库:是:Y,否:N
            else
            if (loginBranchNo.Substring(0, 4) != "0000" || !dcmInOut)
            {
                if (!dstStockNo.StartsWith(loginBranchNo.Substring(0, 4)))
                {
                    msg = string.Format("仓库【{0}】不存在或没有权限！", dstStockNo);
                    return false;
                }
            }
            //当调入仓库所在分店为总部时并且发货分店不为总部时采购设置【DIBranchSelJMD】判断是否允许总部/下属店选择加盟总部店铺
            if (branch22.trade_type != "1" && branch22.branch_header == "0000" && branch1.branch_header.Trim() != "0000" && !_diSetSrv.DIBranchSelJMD())
            {
                msg = string.Format("仓库【{0}】属于总部或下属店【{1}】，不允许与加盟总部/加盟商下属店【{2}】发生业务！", dstStockNo, branch22.branch_no, branch1.branch_no);
                return false;
            }
            if (branch22.branch_header.Trim() != "0000" && branch1.trade_type != "1" && branch1.branch_header.Trim() == "0000")
            {
                msg = string.Format("仓库【{0}】属于加盟总部/加盟商下属店【{1}】，不允许与总部或下属店【{2}】发生业务！", dstStockNo, branch22.branch_no, branch1.branch_no);
                return false;
            }
            if (branch22.trade_type == "1" && branch22.trade_type == branch1.trade_type && branch22.branch_no.Trim() != branch1.branch_no.Trim() && !_diSetSrv.JoinHeadAllocation())
            {
                msg = string.Format("仓库【{0}】属于加盟总部/加盟商【{1}】，不允许与加盟总部/加盟商【{2}】发生业务！", dstStockNo, branch22.branch_no, branch1.branch_no);
                return false;
            }
            if (branch22.trade_type == "1" && ((branch1.trade_type == "3" || branch1.trade_type == "8") && branch1.branch_header.Trim() == "0000") || branch1.trade_type == "1" && (branch22.trade_type == "3" || branch22.trade_type == "8") && branch22.branch_header.Trim() == "0000")
            {
                msg = branch22.trade_type == "1" ? string.Format("仓库【{0}】属于加盟总部/加盟商【{1}】，不允许与总部下属店【{2}】发生业务！", dstStockNo, branch22.branch_no, branch1.branch_no) : string.Format("仓库【{0}】属于总部下属店【{1}】，不允许与加盟总部/加盟商【{2}】发生业务！", dstStockNo, branch22.branch_no, branch1.branch_no);
                return false;
            }
            if ("3,8".IndexOf(branch22.trade_type, 0) != -1 && "3,8".IndexOf(branch1.trade_type, 0) != -1 && branch22.branch_header.Trim() != branch1.branch_header.Trim() && branch22.branch_header.Trim() != "0000" && branch1.branch_header.Trim() != "0000")
            {
                msg = string.Format("仓库【{0}】属于加盟总部/加盟商【{1}】，不允许与加盟总部/加盟商【{2}】下属店【{3}】发生业务！", dstStockNo, branch22.branch_header, branch1.branch_header, orgStockNo);
                return false;
            }
            if (branch22.trade_type == "3" || branch22.trade_type == "8")
            {
                if (branch22.branch_header.Trim() != branch1.branch_no.Trim() && branch22.branch_header.Trim() != "0000" && branch1.trade_type == "1")
                {
                    msg = string.Format("仓库【{0}】属于加盟总部/加盟商【{1}】，不允许与加盟总部/加盟商【{2}】发生业务！", dstStockNo, branch22.branch_header, branch1.branch_no);
                    return false;
                }
            }

            if (!string.IsNullOrWhiteSpace(msg))
            {
                msg = string.Format(msg, "机构");
            }
            return true;
        }
        /// <summary>
        /// An empty receiver is allowed. A given one must exist and must not be blocked up.
        /// </summary>
        private bool CheckOrderMan(string manNo, ref string msg)
        {
            // No receiver is allowed, so a null or whitespace number passes without any lookup.
            if (string.IsNullOrWhiteSpace(manNo))
            {
                return true;
            }
            // The trimmed number is used both for the lookup and in the messages.
            var st = _operSrv.GetOperator(manNo.Trim());
            if (st == null)
            {
                msg = string.Format("收货人【{0}】不存在!", manNo.Trim());
                return false;
            }
            if (_operSrv.CheckIsBlockUp(st))
            {
                msg = string.Format("收货人【{0}】已停用！", manNo.Trim());
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检验库中是否有已经淘汰的商品
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <param name="focus"></param>
        /// <returns></returns>
        private bool IsHaveInvalidItemNo(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus = null)
        {
            // Returns false, meaning no problem, for sheets with a source voucher. Only sheets
            // without a source are checked for discontinued items.
            if (!string.IsNullOrEmpty(master.voucher_no))
            {
                //来源单据不能检测
                return false;
            }
            List<string> itemNoS = details.Select(c => c.item_no).ToList();
            // An empty detail list also counts as no problem, and it avoids building an empty IN
            // list.
            if (itemNoS.Count == 0)
            {
                return false;
            }

            // Joins each item with its branch price rows for the sending and the receiving branch.
            // The {0} is replaced by the item parameter names, never by item values.
            var sql = @"select i.item_no,info.sale_flag,info.branch_no,i.combine_sta
from t_bd_item_info i with(nolock)
inner join t_pc_branch_price info with(nolock) on info.item_no=i.item_no
where info.branch_no in (@d_branch_no,@branch_no) and i.item_no in ({0})
            ";

            var param =new List<SqlParameter>();
            param.Add(new SqlParameter("@branch_no", master.branch_no));
            param.Add(new SqlParameter("@d_branch_no", master.d_branch_no));
            var itemParams = new List<string>();
            // One parameter per detail row, in order, so three rows give
            // "@item_no0,@item_no1,@item_no2". A null item_no is sent as "". A repeated item_no
            // gets its own parameter each time.
            for (int n = 0; n < itemNoS.Count; n++)
            {
                var paramName = "@item_no" + n;
                itemParams.Add(paramName);
                param.Add(new SqlParameter(paramName, itemNoS[n] ?? ""));
            }
            sql = string.Format(sql, string.Join(",", itemParams));
            // The query text reads with(nolock), and it runs through the repository's
            // read-uncommitted query. A null result counts as no problem.
            var checkList = _rep.QueryReadUncommitted<ValidateItem>(sql, param.ToArray());
            if (checkList == null) return false;
            // The receiving branch is checked first, and only its items with sale_flag "2" are
            // named. The sending branch is checked only when the receiving branch has none. A true
            // return means the sheet must be refused.
            if (checkList.Any(i => i.sale_flag == "2" && i.branch_no == master.d_branch_no))
            {
                var isale_flag_err = from i in checkList where i.sale_flag == "2" && i.branch_no == master.d_branch_no select i.item_no;
                var strErr = string.Join(",", isale_flag_err.ToArray());
                err = "商品【" + strErr + "】在门店【" + master.d_branch_no + "】已淘汰,禁止发生业务！";
                return true;
            }else if (checkList.Any(i => i.sale_flag == "2" && i.branch_no == master.branch_no))
            {
                var isale_flag_err = from i in checkList where i.sale_flag == "2" && i.branch_no == master.branch_no select i.item_no;
                var strErr = string.Join(",", isale_flag_err.ToArray());
                err = "商品【" + strErr + "】在门店【" + master.branch_no + "】已淘汰,禁止发生业务！";
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检测单据状态【引入】相关单据是否有效
        /// </summary>
        /// <param name="master"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool ValidateVoucherSheetState(t_im_sheet_master master, ref string err)
        {
            // Looks up the source sheet by trimmed voucher_no. A source that cannot be found
            // passes, and only an order_status of "5" fails. Because ValidateMaster calls this, it
            // runs on every save and approval.
            if (!string.IsNullOrEmpty(master.voucher_no))
            {
                //验证是否引用
                var cond = _rep.t_im_sheet_master
                    .Where(i=>i.sheet_no==master.voucher_no.Trim())
                    .Select(i=>new { sheet_no = i.sheet_no, order_status = i.order_status })
                    .FirstOrDefault();
                
                if (cond != null && cond.order_status == "5")
                {
                    err = "您所引用的单据" + cond.sheet_no + "已经终止！";
                    return false;
                }
            }
            return true;
        }
    }
}
