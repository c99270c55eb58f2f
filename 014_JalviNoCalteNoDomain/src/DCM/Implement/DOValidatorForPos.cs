/*
 * Validates outbound stock sheets, each a master row with detail lines, before a new save, an
 * update save and approval. Each check returns false with its message in the ref string, and the
 * first failure ends the call. Both saves and approval share the master check and the check on the
 * referenced voucher sheet. Saves add an item-code check. Approval adds a stock lower-limit check,
 * a zero-stock check and a credit-limit check before passing to the base validator. Lookups go
 * through the repository and through service objects held in fields, and settings from the
 * DO-setting service switch several of the rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.DCM.Contract;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Entity;
using EVMETOR.Common;
using System.Data.Entity;

namespace JalviNo.CalteNo.Domain.DCM.Implement
{
    /// <summary>
    /// 门店出库单据校验
    /// </summary>
    public partial class DOValidatorForPos : BaseBusinessValidator<t_im_sheet_master, t_im_sheet_detail>, IDOValidator
    {
        /// <summary>
        /// Each validator instance builds its own service objects. The branch, operator and
        /// DO-setting services supply the lookups and switches used by the checks below.
        /// </summary>
        private ISupplyService _supSrv = new SupplyService();
        private IOperService _operSrv = new OperService();
        private IBranchService _branchSrv = new BranchService();
        private IPOSetting _poSetSrv = new POSetting();
        private IDOSetting _doSetSrv = new JalviNo.CalteNo.Domain.DCM.Implement.DOSetting();

        private class PODetailInfo
        {
            public t_bd_item_info combsplit;
            public string sale_flag;
            public decimal item_qty;
        }

        private class ItemQtyModel
        {
            public string item_no { get; set; }
            public decimal? real_qty { get; set; }
        }

        /// <summary>
        /// 单据新增保存验证
        /// </summary>
        public override bool ValidateBeforeNewSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            //验证主档
            if (!ValidateMaster(master, ref err)) return false;

            //验证单据是否已使用
            if (!CheckVoucherSheet(master, ref err)) return false;

            // A true result means an item code failed the check, so the save stops before base
            // validation runs.
            if (IsHaveInvalidItemNo(master, details, ref err))
            {
                return false;
            }

            // Reached only when the master, voucher and item-code checks have all passed.
            return base.ValidateBeforeNewSave(master, details, ref err, focus);
        }

        /// <summary>
        /// 单据更新保存验证
        /// </summary>
        public override bool ValidateBeforeUpdateSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, IList<t_im_sheet_detail> addedDetails,
                                                        IList<t_im_sheet_detail> updatedDetails, IList<t_im_sheet_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            //验证主档
            if (!ValidateMaster(master, ref err)) return false;

            //验证单据是否已使用
            if (!CheckVoucherSheet(master, ref err)) return false;

            if (IsHaveInvalidItemNo(master, details, ref err))
            {
                return false;
            }

            // Same order as a new save; only the base call also receives the added, updated and
            // deleted line lists.
            return base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
        }

        /// <summary>
        /// 单据审核前验证
        /// </summary>
        public override bool ValidateBeforeApprove(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            //验证主档
            if (!ValidateMaster(master, ref err)) return false;

            //验证单据是否已使用
            if (!CheckVoucherSheet(master, ref err)) return false;

            //检查商品库存下限
            if (!ValidateStockTarget(details, master.branch_no, ref err))
            {
                return false;
            }
            //检查是否允许商品负库存发货
            if (!ValidateWhenStockZero(master, details, ref err))
            {
                return false;
            }
            //检查可配送信用额度
            if (!ValidateTrade8Credit(master, details, ref err))
            {
                return false;
            }
            // Reached only when every check above passed. With stock-limit setting 1, err may
            // still hold the lower-limit text at this point.
            return base.ValidateBeforeApprove(master, details, ref err, focus);
        }


        //商品库存下限验证
        public bool ValidateStockTarget(IList<t_im_sheet_detail> details, string branchNo, ref string err)
        {
            // A setting of 0 or less turns the check off. A setting of 1 writes breaches to err
            // but still returns true. Any other positive value makes a breach fail.
            var stockageBound = _doSetSrv.StockageBoundOut();
           
            if (stockageBound>0)
            {
                StringBuilder sbTip = new StringBuilder();
                var itemNos = details.Select(c => c.item_no);

                // The Contains on itemNos becomes an IN filter in the database query. Only items
                // that have a lower-limit row for this branch are checked.
                var query = _rep.t_im_stock_target.Where(d => d.branch_no == branchNo && itemNos.Contains(d.item_no))
                    .Select(d => new { item_no = d.item_no, min_qty = d.min_qty })
                        .ToList();
                
                if (query == null || query.Count == 0)
                {
                    //如果没有库存下限信息，则不控制
                    return true;
                }

                var queryBranch = _rep.t_im_branch_stock.Where(d => d.branch_no == branchNo && itemNos.Contains(d.item_no)).Select(d => new { d.item_no, d.stock_qty }).ToList();
                bool Check = true; ;
                // Every item with a lower limit is checked. An item with no stock row counts as
                // zero stock.
                foreach (var i in query)
                {
                    // Lines for the same item are summed, so split lines count together. Sum skips
                    // null quantities, and an item whose quantities are all null counts as 0.
                    decimal? doQty = details.Where(c => c.item_no == i.item_no).Sum(c => c.real_qty);
                    var stock = queryBranch.FirstOrDefault(c => c.item_no == i.item_no);

                    decimal minQty = stock == null ? 0 : (stock.stock_qty ?? 0);
                    decimal maxQty = doQty ?? 0;
                    decimal targetQty = i.min_qty ?? 0;

                    // Here minQty holds the on-hand stock and maxQty the outbound quantity.
                    // Example: stock 10, outbound 8 and limit 5 give 10 - 8 = 2 < 5, so the item
                    // is listed. Leaving exactly 5 would pass.
                    if (minQty - maxQty < targetQty)
                    {
                        sbTip.AppendFormat("商品[{0}]", i.item_no);
                        sbTip.Append("，");
                        Check = false;
                    }
                }

                if (Check==false)
                {
                    // Flagged items are joined with full-width commas, and the trailing comma is
                    // trimmed before the message text is added.
                    err = sbTip.ToString().TrimEnd('，') + "超出库存下限控制，请处理！";
                    return (stockageBound == 1) ;
                }
            }
            return true;
        }

        /// <summary>
        /// 主档验证（保存时，审核时都需要做的验证）
        /// </summary>
        public override bool ValidateMaster(t_im_sheet_master model, ref string msg)
        {
            // Both checks run even when the first fails, so the message can list both failures,
            // one per line.
            StringBuilder msgBuidler = new StringBuilder();
            string tmpMsg = "";
            
            if (!CheckStock(model, ref tmpMsg)) msgBuidler.AppendLine(tmpMsg);
            if (!CheckOrderMan(model.order_man, ref tmpMsg)) msgBuidler.AppendLine(tmpMsg);
            if (msgBuidler.Length > 0)
            {
                msg = msgBuidler.ToString(); return false;
            }

            return true;
        }

        //检查参数校验
        public override bool ValidateBeforeBatchInputDetails(Dictionary<string, dynamic> param, ref string err)
        {
            string validateBranchNameVale = param.ContainsKey("dBranchNo") ? param["dBranchNo"] : "";//分店
            string validateGlideNameVale = param.ContainsKey("branchNo") ? param["branchNo"] : ""; ;//配送中心
            // The outcome depends only on the base check.
            if (!base.ValidateBeforeBatchInputDetails(param, ref err)) return false;
            return true;
        }


        /// <summary>
        /// 8教育机构收货机构、发货机构必须有配送信用额度、发货仓库需要有库存且需要扣减配送信用额度（7出库、8出库、机构间调通用）
        /// </summary>
        public bool ValidateTrade8Credit(t_im_sheet_master mst, IList<t_im_sheet_detail> details, ref string msg)
        {
            // Null sub_amt values are skipped. This line total is what gets compared with the
            // credit limit.
            decimal curDOAmt = details.Sum(t => t.sub_amt) ?? 0;

            //分店和配送中心使用的7仓或8仓。以6位仓库编号
            string branchNo = mst.d_branch_no.Substring(0, 4);

            // The branch row is chosen by the first four characters of d_branch_no, so that code
            // needs at least four characters. CheckStock, which runs first through ValidateMaster,
            // limits its trimmed length to four.
            decimal? d_credit = _rep.t_bd_branch_info.Where(b => b.trade_type == "8" && b.branch_no == branchNo)
                                                    .Select(b => b.pi_limited).FirstOrDefault();

            // Only a trade_type "8" branch with a non-zero pi_limited is limited; null or zero
            // means no limit. Example: a limit of 1000 fails a line total of 1200 and passes a
            // total of 1000.
            if (d_credit != null && d_credit != 0 && d_credit < curDOAmt)
            {
                msg = string.Format("门店配送信用额度不足，不能审核，当前订单总额：{0}，门店可用额度：{1}", mst.sheet_amt.Value.ToString("f2"), d_credit.Value.ToString("f2"));
                return false;
            }
            return true;
        }

        #region 私有方法

        /// <summary>
        /// 获取商品库存下限
        /// </summary>
        /// <param name="itemNos">商品编码集合</param>
        /// <param name="branchNo">仓库</param>
        /// <returns></returns>
        private System.Linq.IQueryable<JalviNo.CalteNo.Entity.t_im_stock_target> GetItemsStockTarget(List<string> itemNos, string branchNo)
        {
            // The query is returned unexecuted, so it runs only when the caller enumerates it.
            var query = _rep.t_im_stock_target
                           .Where(p => itemNos.Contains(p.item_no) && p.branch_no == branchNo);
            return query;
        }

        /// <summary>
        /// 验证仓库分店信息，本加盟馆开的单据收货机构不能选择其他加盟馆或者其他加盟馆下属的门店
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckStock(t_im_sheet_master master, ref string msg)
        {
            var branchNo = master.branch_no;
            var dBranchNo = master.d_branch_no;

            // Rules are checked in sequence. The first one broken sets msg and returns false.
            if (string.IsNullOrWhiteSpace(branchNo))
            {
                msg = "调出仓库编号为空!"; return false;
            }
            if (string.IsNullOrWhiteSpace(dBranchNo))
            {
                msg = "收货分店编号为空!"; return false;
            }
            // The receiving code must be a branch code of at most four characters after trimming.
            if (dBranchNo.Trim().Length > 4)
            {
                msg = "收货分店不对!"; return false;
            }
            // The warehouse's first four characters name its own branch. For example, warehouse
            // 000101 cannot ship to branch 0001.
            if (branchNo.Trim() != null && branchNo.Trim().Length >= 4 && dBranchNo.Trim() == branchNo.Trim().Substring(0, 4))
            {
                msg = "调出仓库所在分店和收货分店不能相同!"; return false;
            }
            // The warehouse is looked up by its full code and is rejected if it is closed or a
            // sample warehouse.
            var fBranch = _branchSrv.GetBranch(branchNo.Trim());
            if (fBranch == null)
            {
                msg = string.Format("仓库【{0}】不存在!", branchNo.Trim()); return false;
            }
            if (_branchSrv.CheckIsClose(fBranch))
            {
                msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", fBranch.branch_no); return false;
            }
            if (_branchSrv.CheckIsSampleBranch(fBranch))
            {
                msg = string.Format("仓库【{0}】是试用品仓库，禁止发生业务!", fBranch.branch_no); return false;
            }
            // The receiving branch and the warehouse's own branch are each looked up by a
            // four-character code.
            var tBranch = _branchSrv.GetOnlyBranch(dBranchNo.Trim(), 4);
            var fBranchByBranchNo = _branchSrv.GetOnlyBranch(branchNo.Trim().Substring(0, 4), 4);
            if (tBranch == null)
            {
                msg = string.Format("分店【{0}】不存在!", dBranchNo.Trim()); return false;
            }
            
            //门店之间可以相调出入库
            var transferInChainStores = _doSetSrv.TransferInChainStores();
            // Two trade_type "8" branches may transfer between each other only when the
            // TransferInChainStores setting is on.
            if (fBranchByBranchNo != null && tBranch.trade_type == fBranchByBranchNo.trade_type && fBranchByBranchNo.trade_type == "8" && !transferInChainStores)
            {
                msg = "加盟店之间不能进行直调出库!"; return false;
            }

            if (_branchSrv.CheckIsClose(tBranch))
            {
                msg = string.Format("分店【{0}】已关闭，禁止发生业务!", tBranch.branch_no); return false;
            }
            if (_branchSrv.CheckIsSampleBranch(tBranch))
            {
                msg = string.Format("分店【{0}】是试用品分店，禁止发生业务!", tBranch.branch_no); return false;
            }

            //只有总部馆可以与其他馆发生业务
            if (fBranchByBranchNo.trade_type == "1")
            {
                // && binds tighter than ||. A type "1" source is therefore rejected for a type "3"
                // or "8" target whose header is "0000", or for a type "1" target with a different
                // header.
                if ((tBranch.trade_type == "3" || tBranch.trade_type == "8") && tBranch.branch_header.Trim() == "0000" || tBranch.trade_type == "1" && tBranch.branch_header.Trim() != fBranchByBranchNo.branch_header.Trim())
                {
                    msg = "收货分店只能为总部、配送中心或该加盟总部/加盟商下属门店!";
                    return false;
                }
            }
            var dcmInOut = _doSetSrv.DcmInOut();
            // Per the messages, header "0000" means the head office or its stores. A non-type-1
            // branch under "0000" may not deal with a branch outside it.
            if (fBranchByBranchNo.trade_type != "1" && fBranchByBranchNo.branch_header.Trim() == "0000" && tBranch.branch_header.Trim() != "0000")
            {
                msg = string.Format("仓库【{0}】属于总部或下属店【{1}】，不允许与加盟总部/加盟商下属店【{2}】发生业务！", branchNo, fBranchByBranchNo.branch_no, tBranch.branch_no);
                return false;
            }
            // This is the converse of the previous rule: a branch outside "0000" may not ship to a
            // non-type-1 branch under "0000".
            if (fBranchByBranchNo.branch_header.Trim() != "0000" && tBranch.trade_type != "1" && tBranch.branch_header.Trim() == "0000")
            {
                msg = string.Format("仓库【{0}】属于加盟总部/加盟商下属店【{1}】，不允许与总部或下属店【{2}】发生业务！", branchNo, fBranchByBranchNo.branch_no, tBranch.branch_no);
                return false;
            }

            // Two distinct type "1" branches may not deal with each other.
            if (fBranchByBranchNo.trade_type == "1" && fBranchByBranchNo.trade_type == tBranch.trade_type && fBranchByBranchNo.branch_no != tBranch.branch_no)
            {
                msg = string.Format("仓库【{0}】属于加盟总部/加盟商【{1}】，不允许与加盟总部/加盟商【{2}】发生业务！", branchNo, fBranchByBranchNo.branch_no, tBranch.branch_no);
                return false;
            }

            // Covers both directions between a type "1" branch and a type "3"/"8" branch under
            // "0000". The message wording depends on which side is type "1".
            if ((fBranchByBranchNo.trade_type == "1" && ((tBranch.trade_type == "3" || tBranch.trade_type == "8") && tBranch.branch_header.Trim() == "0000")) ||
                (tBranch.trade_type == "1" && (fBranchByBranchNo.trade_type == "3" || fBranchByBranchNo.trade_type == "8") && fBranchByBranchNo.branch_header.Trim() == "0000"))
            {
                msg = fBranchByBranchNo.trade_type == "1" ? string.Format("仓库【{0}】属于加盟总部/加盟商【{1}】，不允许与总部下属店【{2}】发生业务！", branchNo, fBranchByBranchNo.branch_header, tBranch.branch_no) : string.Format("仓库【{0}】属于总部下属店【{1}】，不允许与加盟总部/加盟商【{2}】发生业务！", branchNo, fBranchByBranchNo.branch_no, tBranch.branch_no);
                return false;
            }
            /*
            不同加盟总部/加盟商不能发生业务，3和8两类分店都算
            */
            if ("3,8".IndexOf(fBranchByBranchNo.trade_type) != -1 && "3,8".IndexOf(tBranch.trade_type) != -1 && fBranchByBranchNo.branch_header.Trim() != tBranch.branch_header.Trim()
                && fBranchByBranchNo.branch_header.Trim() != "0000" && tBranch.branch_header.Trim() != "0000")
            {
                msg = string.Format("仓库【{0}】属于加盟总部/加盟商【{1}】，不允许与加盟总部/加盟商【{2}】下属店【{3}】发生业务！"
                    , branchNo, fBranchByBranchNo.branch_header, tBranch.branch_header, dBranchNo);
                return false;
            }
            //3，8类加盟店不能和下属店发生业务
            if (fBranchByBranchNo.trade_type == "3" || fBranchByBranchNo.trade_type == "8")
            {
                // A type "3"/"8" source under a non-"0000" header may ship to a type "1" branch
                // only when that branch is its own header. For example, header 0100 may ship to
                // 0100 but not to 0200.
                if (fBranchByBranchNo.branch_header.Trim() != tBranch.branch_no.Trim() && fBranchByBranchNo.branch_header.Trim() != "0000" && tBranch.trade_type == "1")
                {
                    msg = string.Format("仓库【{0}】属于加盟总部/加盟商【{1}】，不允许与加盟总部/加盟商【{2}】发生业务！"
                , branchNo, fBranchByBranchNo.branch_header, tBranch.branch_no);
                    return false;
                }
            }



            return true;
        }

        /// <summary>
        /// 验证订货人信息
        /// </summary>
        private bool CheckOrderMan(string manNo, ref string msg)
        {
            // A null, empty or whitespace order_man is accepted as "no shipper".
            if (manNo == null || string.IsNullOrEmpty(manNo.Trim()))
            {
                //发货人可为空
                return true;
            }
            // A non-blank code must name an existing operator who is not blocked.
            var oper = _operSrv.GetOperator(manNo.Trim());
            if (oper == null)
            {
                msg = string.Format("发货人【{0}】不存在!", manNo.Trim()); return false;
            }
            if (_operSrv.CheckIsBlockUp(oper))
            {
                msg = string.Format("发货人【{0}】已停用！", manNo.Trim()); return false;
            }

            return true;
        }

        /// <summary>
        /// 验证单据是否已使用
        /// </summary>
        private bool CheckVoucherSheet(t_im_sheet_master master, ref string msg)
        {
            //单据验证
            //1.验证DY,AP业务是否唯一被引用过
            //3.验证DY,AP单据是否已被删除
            //4.验证DY,AP单据是否已被终止
            if (!string.IsNullOrEmpty(master.voucher_no))
            {
                string voucherSheet = master.voucher_no.Trim();
                // The first two characters of the trimmed voucher choose which rules apply below.
                var guidePrefix = voucherSheet.Substring(0, 2);
                // Any other sheet with the same voucher is a match. This sheet is excluded so that
                // re-saving it does not match itself.
                var sheetWithSameVoucher = _rep.t_im_sheet_master.FirstOrDefault(t => t.voucher_no == voucherSheet && t.sheet_no != master.sheet_no);
                if (sheetWithSameVoucher != null)
                {
                    if (guidePrefix == "DY" || guidePrefix == "AP")
                    {
                        // Reuse of a DY or AP voucher is rejected only when the DySheetOne setting
                        // is on.
                        if (_doSetSrv.DySheetOne())
                        {
                            msg = "引用要货单已经被引用过了！"; return false;
                        }
                    }
                }
                switch (guidePrefix)
                {
                    // DY vouchers are looked up in t_pm_sheet_master and AP vouchers in
                    // t_im_sheet_master. A missing row or an order_status of "3" fails either one.
                    case "DY":
                        var doInvoice = _rep.t_pm_sheet_master.FirstOrDefault(t => t.sheet_no == voucherSheet);
                        if (doInvoice == null) { msg = "引用要货单已被删除！"; return false; }
                        if (doInvoice.order_status == "3") { msg = "引用要货单已终止！"; return false; }
                        break;
                    case "AP":
                        var targetSheet = _rep.t_im_sheet_master.FirstOrDefault(t => t.sheet_no == voucherSheet);
                        if (targetSheet == null) { msg = "引用要货单已被删除！"; return false; }
                        if (targetSheet.order_status == "3") { msg = "引用要货单已终止！"; return false; }
                        break;
                }

                if (master.voucher_no.StartsWith("MD"))
                {
                    // For an MD voucher, another sheet that holds the same voucher and is not yet
                    // approved (approve_flag other than "1") blocks this sheet until that one is
                    // approved.
                    var direct = _rep.t_im_sheet_master.FirstOrDefault(t => t.voucher_no.Trim() == master.voucher_no.Trim() && t.sheet_no != master.sheet_no && t.approve_flag != "1");
                    if (direct != null)
                    {
                        var directName = "";
                        var billTypeName = "";
                        directName = "直调出库单";
                        billTypeName = "单据";
                        // Placeholders: {0} is billTypeName, {1} directName, {2} the voucher and
                        // {3} the other sheet's number.
                        msg = string.Format("{0}[{2}]已被其他{1}[{3}]引入，请先审核该单据！", billTypeName, directName, master.voucher_no, direct.sheet_no);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 验证商品条码的合法性
        /// </summary>
        private bool IsHaveInvalidItemNo(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus = null)
        {
            // Item codes are checked against the receiving branch first, then against branch_flag.
            // The second call runs only if the first returns false, and true from either one means
            // an invalid code.
            if (CheckValidateItemNo(master.d_branch_no, details, ref err, focus))
            {
                return true;
            }
            if (CheckValidateItemNo(master.branch_flag, details, ref err, focus))
            {
                return true;
            }

            return false;
        }
        #endregion
    }
}
