/*
 * Validates a stock-transfer sheet (a t_im_sheet_master header with its t_im_sheet_detail lines)
 * before it is saved as new, saved after edits, or approved. Each entry point runs its checks in a
 * fixed order and stops at the first failure, returning false with that check's message in the ref
 * string. The shared checks look at the outgoing warehouse and the receiving branch, the
 * dispatcher, the referenced voucher sheet and invalid items, and then the base validator runs.
 * Approval adds a check of stock against its stock-target minimum, the zero-stock check and a
 * credit-limit check. The checks read switches from the DO settings service and query the
 * repository directly.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.DCM.Contract;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using System.Text;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Admin.Contract;
using System.Linq;
using System.Data.Entity;
using System.Linq.Expressions;
using JalviNo.CalteNo.Domain.Core.Helpers;

namespace JalviNo.CalteNo.Domain.DCM.Implement
{
    public partial class DOValidatorForAutoDelivery : BaseBusinessValidator<t_im_sheet_master, t_im_sheet_detail>, IDOValidator
    {
        /// <summary>
        /// Each validator instance builds its own service objects and repository, so every query
        /// below goes through this instance's _rep.
        /// </summary>
        ISupplyService _supSrv = new SupplyService();
        IOperService _operSrv = new OperService();
        IBranchService _branchSrv = new BranchService();
        IPOSetting _poSetSrv = new POSetting();
        IDOSetting _doSetSrv = new DOSetting();

        /// <summary>
        /// ValidateStockTarget, ValidateTrade8Credit, CheckVoucherSheet and GetItemsStockTarget
        /// query this repository directly, outside the service layer.
        /// </summary>
        EvmetorRepository _rep = new EvmetorRepository();

        #region 保存时校验

        //通用
        public override bool ValidateBeforeNewSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            // 处理关于单据头的验证
            if (!this.ValidateMaster(master, ref err))
            {
                // A header failure ends validation at once, and err holds the combined message
                // from ValidateMaster.
                return false;
            }
            //校验来源单
            if (!this.CheckVoucherSheet(master, ref err))
            {
                return false;
            }

            //商品无效验证
            if (IsHaveInvalidItemNo(master, details, ref err))
            {
                return false;
            }

            // 新单据保存时
            var result = base.ValidateBeforeNewSave(master, details, ref err, focus);

            // The base validator runs only after the header, voucher and item checks have all
            // passed, so its result decides the outcome.
            return result;
        }

        //通用
        public override bool ValidateBeforeUpdateSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, IList<t_im_sheet_detail> addedDetails, IList<t_im_sheet_detail> updatedDetails, IList<t_im_sheet_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            // 处理关于单据头的验证
            if (!this.ValidateMaster(master, ref err))
            {
                return false;
            }
            //校验来源单
            if (!this.CheckVoucherSheet(master, ref err))
            {
                return false;
            }

            //商品无效验证
            if (IsHaveInvalidItemNo(master, details, ref err))
            {
                return false;
            }

            // Header, voucher and item checks use the full details list. The added, updated and
            // deleted lists only go on to the base validator.
            var result = base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);

            return result;
        }

        #endregion

        #region 审核时校验

        /// <summary>
        /// Approval runs the save-time header and voucher checks again, then the stock and credit
        /// checks. The base approval check runs last, only if all of these pass.
        /// </summary>
        public override bool ValidateBeforeApprove(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            //通用审核校验
            if (!this.ValidateMaster(master, ref err))
            {
                return false;
            }
            //校验来源单
            if (!this.CheckVoucherSheet(master, ref err))
            {
                return false;
            }

            // 按照目标库存校验
            if (!this.ValidateStockTarget(details, master.branch_no, ref err))
            {
                return false;
            }

            // 库存为0时的审核校验
            if (!this.ValidateWhenStockZero(master, details, ref err))
            {
                return false;
            }

            //当作批发时企业类型为三农的要校验信用额度
            if (!ValidateTrade8Credit(master, details, ref err))
            {
                return false;
            }

            var result = base.ValidateBeforeApprove(master, details, ref err, focus);
            return result;
        }

        #endregion

        #region 重写方法

        //按照目标库存校验
        public bool ValidateStockTarget(IList<t_im_sheet_detail> details, string branchNo, ref string err)
        {
            // This setting controls the check. A value of 0 or less turns it off. A value of 1
            // blocks approval when an item fails. Any other positive value fills err but still
            // returns true.
            int stockBoundOut = this._doSetSrv.StockageBoundOut();

            if (stockBoundOut > 0)
            {
                StringBuilder errorMsg = new StringBuilder();
                // itemNos is a deferred query over the details. Inside the LINQ-to-Entities
                // queries below, Contains becomes an IN filter on item_no.
                var itemNos = details.Select(c => c.item_no);

                var lst = ( from d in _rep.t_im_stock_target
                            where d.branch_no == branchNo && itemNos.Contains(d.item_no)
                            select new { item_no = d.item_no, min_qty = d.min_qty } ).ToList();

                if (lst == null || lst.Count == 0)
                {
                    // If none of the sheet's items has a target row for this branch, there is
                    // nothing to compare and the check passes.
                    return true;
                }

                var lst2 = ( from d in _rep.t_im_branch_stock
                             where d.branch_no == branchNo && itemNos.Contains(d.item_no)
                             select new { item_no = d.item_no, stock_qty = d.stock_qty } ).ToList();

                var pass = true;
                // The loop runs over target rows. An item with a target but no t_im_branch_stock
                // row counts as zero stock.
                foreach (var i in lst)
                {
                    // Several detail lines can carry the same item, so their real_qty values are
                    // added together. A null total counts as 0.
                    var batchqty = details.Where(c => c.item_no == i.item_no).Sum(c => c.real_qty);
                    var s = lst2.FirstOrDefault(c => c.item_no == i.item_no);
                    decimal stqty = (s == null ? 0 : (s.stock_qty ?? 0));
                    decimal fq = (batchqty ?? 0);
                    // A null min_qty counts as a minimum of 0. The item then fails only if the
                    // sheet would take stock below zero.
                    decimal minqty = (i.min_qty ?? 0);
                    // Example: stock 10, sheet quantity 8, min_qty 5 gives 10 - 8 = 2, which is
                    // below 5, so the item is listed as failing.
                    if (stqty - fq < minqty)
                    {
                        errorMsg.AppendFormat("商品[{0}]", i.item_no);
                        errorMsg.Append("，");
                        pass = false;
                    }
                }

                if (!pass)
                {
                    // The failing items are joined with full-width commas, and the trailing comma
                    // is trimmed before the message is added.
                    err = errorMsg.ToString().TrimEnd('，') + "超出库存下限控制，请处理！";
                    return (stockBoundOut == 1 ? false : true);
                }
            }

            return true;
        }

        /// <summary>
        /// Both checks always run, so one message can hold a line for the warehouse/branch problem
        /// and a line for the dispatcher problem. tmpMsg is appended only when its check fails.
        /// </summary>
        public override bool ValidateMaster(t_im_sheet_master model, ref string msg)
        {
            //执行父类的校验单据方法，包括表尾的校验

            StringBuilder sbMsg = new StringBuilder();
            string tmpMsg = "";

            if (!this.CheckStock(model, ref tmpMsg))
            {
                sbMsg.AppendLine(tmpMsg);
            }

            if (!this.CheckOrderMan(model.order_man, ref tmpMsg))
            {
                sbMsg.AppendLine(tmpMsg);
            }

            if (sbMsg.Length > 0)
            {
                msg = sbMsg.ToString();
                return false;
            }

            return true;
        }

        public override bool ValidateBeforeBatchInputDetails(Dictionary<string, dynamic> param, ref string err)
        {
            // These lookups fall back to an empty string when the key is absent. Validation itself
            // is left to the base implementation.
            string branchNo = param.ContainsKey("dBranchNo") ? param["dBranchNo"] : "";
            string sourceBranchNo = param.ContainsKey("branchNo") ? param["branchNo"] : "";

            // -- 验证数据 ---------
            if (!base.ValidateBeforeBatchInputDetails(param, ref err))
            {
                return false;
            }

            return true;
        }

        //批发销售当作批发时企业类型为三农的要校验信用额度
        public bool ValidateTrade8Credit(t_im_sheet_master mst, IList<t_im_sheet_detail> details, ref string msg)
        {
            // The total comes from the detail lines' sub_amt, with null sums treated as 0. The
            // receiving branch is matched on its first four characters, and only branches with
            // trade_type "8" are looked up.
            var amt = details.Sum(t => t.sub_amt) ?? 0;
            var branchNo = mst.d_branch_no.Substring(0, 4);
            var limitAmt = (from b in _rep.t_bd_branch_info
                            where b.trade_type == "8" && b.branch_no == branchNo
                            select b.pi_limited).FirstOrDefault();
            // With no matching branch, or a null pi_limited, there is no limit to enforce. A limit
            // of 0 is also skipped.
            if (limitAmt != null && limitAmt.HasValue)
            {
                // Example: detail total 1200 against pi_limited 1000 fails. The message, however,
                // shows the master's sheet_amt together with the limit.
                if (limitAmt != 0 && limitAmt < amt)
                {
                    msg = string.Format("门店配送信用额度不足，不能审核，当前订单总额：{0}，门店可用额度：{1}", (mst.sheet_amt.Value.ToString("f2")), limitAmt.Value.ToString("f2"));
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Returns an unexecuted query, so the database is hit only when the caller enumerates it.
        /// </summary>
        private IQueryable<t_im_stock_target> GetItemsStockTarget(List<string> itemNos, string branchNo)
        {
            var q = from p in _rep.t_im_stock_target
                    where itemNos.Contains(p.item_no) && p.branch_no == branchNo
                    select p;
            return q;
        }

        /// <summary>
        /// 验证调入调出库位
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckStock(t_im_sheet_master master, ref string msg)
        {
            string stock = master.branch_no;      //调出仓库
            string dbhno = master.d_branch_no;    //配送分店

            #region 验证单据头的字段

            // Both codes must be present. The receiving branch code may have at most four
            // characters once trimmed, because the checks below compare it with the first four
            // characters of the warehouse code.
            if (String.IsNullOrWhiteSpace(stock))
            {
                msg = "调出仓库编号为空!";
                return false;
            }
            if (String.IsNullOrWhiteSpace(dbhno))
            {
                msg = "收货分店编号为空!";
                return false;
            }
            if (dbhno.Trim().Length > 4)
            {
                msg = "收货分店不对!";
                return false;
            }

            #endregion

            #region 验证配送分店和调出分店可以直调

            // The first four characters of the warehouse code identify the branch that owns it.
            // Example: warehouse "000102" with receiving branch "0001" is rejected as a transfer
            // within one branch.
            if (stock.Trim() != null && stock.Trim().Length >= 4 && dbhno.Trim() == stock.Trim().Substring(0, 4))
            {
                msg = "调出仓库所在分店和收货分店不能相同!";
                return false;
            }

            // The warehouse itself must exist and must be neither closed nor a sample-goods
            // location, as judged by the branch service.
            var stockInfo = _branchSrv.GetBranch(stock.Trim());
            if (null == stockInfo)
            {
                msg = string.Format("仓库【{0}】不存在!", stock.Trim());
                return false;
            }
            if (this._branchSrv.CheckIsClose(stockInfo))
            {
                msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", stockInfo.branch_no);
                return false;
            }
            if (_branchSrv.CheckIsSampleBranch(stockInfo))
            {
                msg = string.Format("仓库【{0}】是试用品仓库，禁止发生业务!", stockInfo.branch_no);
                return false;
            }

            // Both branches are looked up by their four-character codes: the receiving branch, and
            // the branch that owns the warehouse.
            var branch = this._branchSrv.GetOnlyBranch(dbhno.Trim(), 4);
            var stockBranch = _branchSrv.GetOnlyBranch(stock.Trim().Substring(0, 4), 4);

            if (null == branch)
            {
                msg = string.Format("分店【{0}】不存在!", dbhno.Trim());
                return false;
            }

            var transferInChainStores = _doSetSrv.TransferInChainStores();

            // Two trade_type "8" branches may transfer to each other only when the
            // TransferInChainStores setting allows it.
            if (stockBranch != null && branch.trade_type == stockBranch.trade_type && stockBranch.trade_type == "8" && !transferInChainStores)
            {
                msg = "加盟店之间不能进行直调出库!";
                return false;
            }

            if (this._branchSrv.CheckIsClose(branch))
            {
                msg = string.Format("分店【{0}】已关闭，禁止发生业务!", branch.branch_no);
                return false;
            }
            if (_branchSrv.CheckIsSampleBranch(branch))
            {
                msg = string.Format("分店【{0}】是试用品分店，禁止发生业务!", branch.branch_no);
                return false;
            }

            //2012.9.4 start
            //增加业务关系验证
            if (stockBranch.trade_type == "1")
            {
                // && binds tighter than ||. The sheet is rejected when the receiving branch has
                // type 3 or 8 under header "0000", or when it has type 1 under a different header
                // from the warehouse's branch.
                if ((branch.trade_type == "3" || branch.trade_type == "8")
                && branch.branch_header.Trim() == "0000"
                || (branch.trade_type == "1" && branch.branch_header.Trim() != stockBranch.branch_header.Trim()))
                {
                    msg = "收货分店只能为总部、配送中心或该加盟总部/加盟商下属门店!";
                    return false;
                }
            }



            _doSetSrv.DcmInOut();

            // Together, this rule and the next one keep "0000"-header branches apart from branches
            // under other headers, unless the "0000" side has trade_type "1".
            if (stockBranch.trade_type != "1" && stockBranch.branch_header.Trim() == "0000"
                && branch.branch_header.Trim() != "0000")
            {
                msg = string.Format("仓库【{0}】属于总部或下属店【{1}】，不允许与{2}/{3}下属店【{4}】发生业务！", stock, stockBranch.branch_no, "加盟总部", "加盟商", branch.branch_no);
                return false;
            }

            if (stockBranch.branch_header.Trim() != "0000"
                && branch.trade_type != "1" && branch.branch_header.Trim() == "0000")
            {
                msg = string.Format("仓库【{0}】属于{1}/{2}下属店【{3}】，不允许与总部或下属店【{4}】发生业务！", stock, "加盟总部", "加盟商", stockBranch.branch_no, branch.branch_no);
                return false;
            }
            // Two different branches that both have trade_type "1" may not trade with each other.
            if (stockBranch.trade_type == "1"
                && stockBranch.trade_type == branch.trade_type
                && stockBranch.branch_no != branch.branch_no)
            {
                msg = string.Format("仓库【{0}】属于{1}/{2}【{3}】，不允许与{4}/{5}【{6}】发生业务！", stock, "加盟总部", "加盟商", stockBranch.branch_no, "加盟总部", "加盟商", branch.branch_no);
                return false;
            }
            // This covers both directions between a type-1 branch and a type 3/8 branch under
            // header "0000". The side that has type 1 decides which message is built.
            if (stockBranch.trade_type == "1"
                && ((branch.trade_type == "3" || branch.trade_type == "8") && branch.branch_header.Trim() == "0000")
                || branch.trade_type == "1"
                && (stockBranch.trade_type == "3" || stockBranch.trade_type == "8") && stockBranch.branch_header.Trim() == "0000")
            {
                if (stockBranch.trade_type == "1")
                {
                    msg = string.Format("仓库【{0}】属于{1}/{2}【{3}】，不允许与{4}下属店【{5}】发生业务！", stock, "加盟总部", "加盟商", stockBranch.branch_header, "总部", branch.branch_no);
                }
                else
                {
                    msg = string.Format("仓库【{0}】属于{1}下属店【{2}】，不允许与{3}/{4}【{5}】发生业务！", stock, "总部", stockBranch.branch_no, "加盟总部", "加盟商", branch.branch_no);
                }
                return false;
            }
            //2012.9.4 end

            //加盟总部/加盟商下属店之间内部不允许出库
            if (('3' + ",8").IndexOf(stockBranch.trade_type, 0) != -1 &&
                ('3' + ",8").IndexOf(branch.trade_type, 0) != -1 &&
                stockBranch.branch_header.Trim() != branch.branch_header.Trim() &&
                stockBranch.branch_header.Trim() != "0000" &&
                branch.branch_header.Trim() != "0000")
            {
                msg = string.Format("仓库【{0}】属于{1}/{2}【{3}】，不允许与{4}/{5}【{6}】下属店【{7}】发生业务！",
                      stock, "加盟总部", "加盟商", stockBranch.branch_header, "加盟总部", "加盟商", branch.branch_header, dbhno);
                return false;
            }

            // A type 3/8 warehouse branch under a non-"0000" header may deal with a type-1 branch
            // only if that branch is its own header.
            if (stockBranch.trade_type == "3" || stockBranch.trade_type == "8")
            {
                if (stockBranch.branch_header.Trim() != branch.branch_no.Trim() &&
                    stockBranch.branch_header.Trim() != "0000" &&
                    branch.trade_type == "1")
                {
                    msg = string.Format("仓库【{0}】属于{1}/{2}【{3}】，不允许与{4}/{5}【{6}】发生业务！",
                    stock, "加盟总部", "加盟商", stockBranch.branch_header, "加盟总部", "加盟商", branch.branch_no);
                    return false;
                }
            }

            #endregion

            return true;
        }

        /// <summary>
        /// 验证订货员、验货员
        /// </summary>
        /// <param name="manNo">员工编号</param>
        /// <param name="msg">验证消息</param>
        /// <returns></returns>
        private bool CheckOrderMan(string manNo, ref string msg)
        {
            // A null or empty dispatcher is allowed.
            if (string.IsNullOrWhiteSpace(manNo))
            {
                return true;
            }

            var oper = _operSrv.GetOperator(manNo.Trim());
            if (null == oper)
            {
                msg = string.Format("发货人【{0}】不存在!", manNo.Trim());
                return false;
            }
            if (this._operSrv.CheckIsBlockUp(oper))
            {
                msg = string.Format("发货人【{0}】已停用！", manNo.Trim());
                return false;
            }
            return true;
        }

        /// <summary>
        /// 判断订单是否被引用过
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckVoucherSheet(t_im_sheet_master master, ref string msg)
        {
            string voucherSheet = master.voucher_no;
            // With no voucher number there is nothing to check. Otherwise the first two characters
            // of the trimmed number choose the source-document rules.
            if (!string.IsNullOrEmpty(voucherSheet))
            {
                voucherSheet = voucherSheet.Trim();
                var tag = voucherSheet.Substring(0, 2);
                // Looks for another sheet, other than this one, that already cites the same
                // voucher. For DY/AP vouchers this counts as reuse only when the DySheetOne
                // setting is on.
                var sheet = this._rep.t_im_sheet_master.FirstOrDefault(t => t.voucher_no == voucherSheet && t.sheet_no != master.sheet_no);
                if (null != sheet)
                {
                    //要货单
                    if (tag == "DY" || tag == "AP")
                    {
                        //如果要货单分拣后的订单存在，说明已经被引用过了
                        if (_doSetSrv.DySheetOne())
                        {
                            msg = "引用要货单已经被引用过了！";
                            return false;
                        }
                    }
                }

                switch (tag)
                {
                    case "DY":
                        // A DY voucher is looked up in the t_pm_sheet_master table and an AP
                        // voucher in t_im_sheet_master. Either fails if it is missing or its
                        // order_status is "3".
                        var po1 = this._rep.t_pm_sheet_master.FirstOrDefault(t => t.sheet_no == voucherSheet);
                        if (null == po1)
                        {
                            msg = "引用要货单已被删除！";
                            return false;
                        }
                        if (po1.order_status == "3")
                        {
                            msg = "引用要货单已终止！";
                            return false;
                        }
                        break;
                    case "AP":
                        var po2 = this._rep.t_im_sheet_master.FirstOrDefault(t => t.sheet_no == voucherSheet);
                        if (null == po2)
                        {
                            msg = "引用要货单已被删除！";
                            return false;
                        }
                        if (po2.order_status == "3")
                        {
                            msg = "引用要货单已终止！";
                            return false;
                        }
                        break;
                }
                //验证分店调出入单
                if (master.voucher_no.StartsWith("MD"))
                {
                    var po2 = this._rep.t_im_sheet_master.FirstOrDefault(t => t.voucher_no.Trim() == master.voucher_no.Trim()
                                                                            && t.sheet_no != master.sheet_no
                                                                            && t.approve_flag != "1");
                    if (null != po2)
                    {
                        var doc1 = "";
                        var doc2 = "";
                        doc1 = "直调出库单";
                        doc2 = "单据"; // other doc

                        msg = string.Format("{0}[{2}]已被其他{1}[{3}]引入，请先审核该单据！", doc2, doc1, master.voucher_no, po2.sheet_no);
                        return false;
                    }
                }
            }

            return true;
        }

        private bool IsHaveInvalidItemNo(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus = null)
        {
            // The check runs for the receiving branch first and then for branch_flag. The first
            // one that returns true makes the item check fail, and its message stays in err.
            if (base.CheckValidateItemNo(master.d_branch_no, details, ref err, focus))
            {
                return true;
            }
            if (base.CheckValidateItemNo(master.branch_flag, details, ref err, focus))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Private holders for a combined or split item record, a sale flag and a quantity, and for
        /// an item number with a quantity.
        /// </summary>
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

        #endregion
    }
}
