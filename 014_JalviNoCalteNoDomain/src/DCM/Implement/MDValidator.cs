/*
 * Validates transfer sheets, a master record with detail lines, before a new save, an edit save
 * and approval. Each entry point first runs ValidateMaster, which checks the outgoing warehouse,
 * the receiving branch and the sender operator. It then runs CheckVoucherSheet, which checks the
 * referenced source sheet, and only after that hands over to the base validator. Approval also
 * runs a stock lower-bound check on the outgoing warehouse and a zero-stock rule before the base
 * approval. The first failing stage stops the chain and reports through the ref err string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.DCM.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Domain.Pur.Implement;

namespace JalviNo.CalteNo.Domain.DCM.Implement
{
    /// <summary>
    /// 调拨单业务验证器
    /// </summary>
    public partial class MDValidator : BaseBusinessValidator<t_im_sheet_master, t_im_sheet_detail>, IMDValidator
    {
        /// <summary>
        /// The services and the repository are created with the validator rather than passed in,
        /// and every check on one instance shares them.
        /// </summary>
        private ISupplyService _supSrv = new SupplyService();
        private IOperService _operSrv = new OperService();
        private IBranchService _branchSrv = new BranchService();
        private IPOSetting _poSetSrv = new POSetting();//采购参数设定
        /// <summary>
        /// StockageBoundOut from this setting decides whether ValidateStockTarget runs at all and
        /// whether a breach only warns or blocks.
        /// </summary>
        private IMDSetting _mdSetSrv = new MDSetting();
        /// <summary>
        /// Stock targets, branch stock and referenced sheets are read straight from this
        /// repository.
        /// </summary>
        private EvmetorRepository _rep = new EvmetorRepository();

        #region IBusinessValidator<t_im_sheet_master,t_im_sheet_detail> 成员

        /// <summary>
        /// （审核）之前验证
        /// </summary>
        /// <param name="master">主单</param>
        /// <param name="details">明细单</param>
        /// <param name="err">错误信息</param>
        /// <returns>返回验证结果，成功返回true,失败返回false</returns>
        public override bool ValidateBeforeApprove(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            // This overload passes a fresh DetailErrors that the caller never gets back, so any
            // per-line errors collected during approval can't be read through it.
            return ValidateBeforeApprove(master, details, ref err, focus, new DetailErrors());
        }

        /// <summary>
        /// （新增）保存之前验证
        /// </summary>
        /// <param name="master">主单</param>
        /// <param name="details">明细单</param>
        /// <param name="err">错误信息</param>
        /// <returns>返回验证结果，成功返回true,失败返回false</returns>
        public override bool ValidateBeforeNewSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            // Master checks run first, and the voucher check runs only if they pass. The base
            // new-save validation runs only when both succeed, so err holds the message of the
            // first stage that failed.
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            if (!CheckVoucherSheet(master, ref err))
            {
                return false;
            }
            var succ = base.ValidateBeforeNewSave(master, details, ref err, focus);
            return succ;
        }

        /// <summary>
        /// （编辑）保存之前验证
        /// </summary>
        /// <param name="master">主单</param>
        /// <param name="details">明细单</param>
        /// <param name="err">错误信息</param>
        /// <returns>返回验证结果，成功返回true,失败返回false</returns>
        public override bool ValidateBeforeUpdateSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, IList<t_im_sheet_detail> addedDetails, IList<t_im_sheet_detail> updatedDetails, IList<t_im_sheet_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            // Edit save runs the same two checks as new save. The added, updated and deleted
            // detail lists are passed on untouched to the base class.
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            if (!CheckVoucherSheet(master, ref err))
            {
                return false;
            }

            var succ = base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
            return succ;
        }

        #endregion

        #region IBillValidator<t_im_sheet_master> 成员

        /// <summary>
        /// （审核）之前验证
        /// </summary>
        /// <param name="master">主单</param>
        /// <param name="details">明细单</param>
        /// <param name="err">错误信息</param>
        /// <param name="focus">焦点转移</param>
        /// <returns>返回验证结果，成功返回true,失败返回false</returns>
        public override bool ValidateBeforeApprove(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus, DetailErrors detailErrors)
        {
            // Approval runs in this order: master, referenced voucher, stock lower bound,
            // zero-stock rule, then base approval. Each stage returns at once on failure, so later
            // stages don't run.
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            if (!CheckVoucherSheet(master, ref err))
            {
                return false;
            }
            // The bound is checked against master.branch_no, the outgoing warehouse, not against
            // the receiving branch.
            if (!ValidateStockTarget(details, master.branch_no, ref err))
            {
                return false;
            }
            if (!ValidateWhenStockZero(master, details, ref err, detailErrors))
            {
                return false;
            }


            bool succ = base.ValidateBeforeApprove(master, details, ref err, focus);
            return succ;
        }

        #endregion

        #region ISheetValidator<t_im_sheet_master,t_im_sheet_detail>

        /// <summary>
        /// 新增单验证
        /// <para>加载数据之前进行验证</para>
        /// </summary>
        /// <param name="param">验证数据的参数，"dBranchNo"：收货分店；"branchNo"：调出仓库</param>
        /// <returns>返回验证结果，成功返回true,失败返回false</returns>
        public override bool ValidateBeforeBatchInputDetails(Dictionary<string, object> param, ref string err)
        {
            string dBranchNo = (dynamic)(param.ContainsKey("dBranchNo") ? param["dBranchNo"] : "");
            string branchNo = (dynamic)(param.ContainsKey("branchNo") ? param["branchNo"] : "");

            // The result is whatever the base batch-input validation returns.
            if (!base.ValidateBeforeBatchInputDetails(param, ref err))
            {
                return false;
            }
            return true;
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 检查调出仓库库存情况
        /// </summary>
        /// <param name="details"></param>
        /// <param name="branchNo"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool ValidateStockTarget(IList<t_im_sheet_detail> details, string branchNo, ref string err)
        {
            // A setting of 0 or below skips the lower-bound check entirely and returns true.
            int hasSBO = _mdSetSrv.StockageBoundOut();//门店商品出入库控制
            if (hasSBO > 0)//库存上下限控制
            {
                // itemNos is a lazy projection over details. Both queries use it as the item
                // filter, so only items on this sheet are read.
                var itemNos = details.Select(c => c.item_no);
                var queryTarget =
                    from d in _rep.t_im_stock_target
                    where d.branch_no == branchNo
                    && itemNos.Contains(d.item_no)
                    select new
                    {
                        item_no = d.item_no,
                        min_qty = d.min_qty
                    };
                var lstStockTarget = queryTarget.ToList();
                // If the warehouse has no minimum for any of these items, nothing can breach, so
                // the check passes without loading stock.
                if (lstStockTarget == null || lstStockTarget.Count == 0)
                {
                    return true;
                }

                var queryStock =
                    from d in _rep.t_im_branch_stock
                    where d.branch_no == branchNo
                    && itemNos.Contains(d.item_no)
                    select new
                    {
                        item_no = d.item_no,
                        stock_qty = d.stock_qty,
                    };
                var lstStock = queryStock.ToList();
               

                var isOk = true;
                StringBuilder sb = new StringBuilder();

                // Every item with a minimum set is checked. An item with no stock row in the
                // warehouse counts as zero stock.
                foreach (var i in lstStockTarget)
                {
                    // ssum adds real_qty plus send_qty over every detail line of the item,
                    // counting a null send_qty as 0. Repeated lines of the same item are therefore
                    // summed together.
                    var ssum = details.Where(c => c.item_no == i.item_no).Sum(c => c.real_qty + (c.send_qty ?? 0));
                    var stock = lstStock.FirstOrDefault(c => c.item_no == i.item_no);

                    decimal stock_qty=stock == null || stock.stock_qty == null ? 0 : (decimal)stock.stock_qty;
                    decimal sum_qty=ssum == null ? 0 : (decimal)ssum;
                    decimal min_qty=i.min_qty == null ? 0 : (decimal)i.min_qty;
                    // Example: stock 10, two lines of the item with real_qty 6 and real_qty 3 plus
                    // send_qty 2, giving a sum of 11, and a minimum of 0. Since 10 - 11 = -1 < 0,
                    // the item is reported.
                    if (stock_qty - sum_qty < min_qty)
                    {
                        // Each breaching item adds "商品[code]，" to the message, so all breaches are
                        // listed together rather than stopping at the first.
                        sb.AppendFormat("商品[{0}]", i.item_no);
                        sb.Append("，");
                        isOk = false;
                    }
                }

                if (!isOk)
                {
                    // Example: two breaching items A and B give "商品[A]，商品[B]超出库存下限控制，请处理！", with
                    // the trailing full-width comma trimmed.
                    err = sb.ToString().TrimEnd('，') + "超出库存下限控制，请处理！";
                    // Returns true when StockageBoundOut is exactly 1, so the breach stays a
                    // warning: err is filled but approval goes on. A setting above 1 blocks the
                    // approval, as in DOValidator.
                    return hasSBO == 1;
                }
            }
            return true;
        }




        /// <summary>
        /// 主单验证
        /// </summary>
        /// <param name="model">主单</param>
        /// <param name="msg">错误信息</param>
        /// <returns>返回验证结果，成功返回true,失败返回false</returns>
        public override bool ValidateMaster(t_im_sheet_master model, ref string msg)
        {
            // Both checks always run so their messages can be combined. msgSb is shared, but each
            // check writes to it only when it fails, and it is appended only in that case.
            StringBuilder sb = new StringBuilder();
            string msgSb = "";

            if (!CheckStock(model, ref msgSb))
            {
                sb.AppendLine(msgSb);
            }
            if (!CheckOrderMan(model.order_man, ref msgSb))
            {
                sb.AppendLine(msgSb);
            }
            if (sb.Length > 0)
            {
                // Each failing check's message goes on its own line, so a bad warehouse and a bad
                // sender are reported together.
                msg = sb.ToString();
                return false;
            }
            return true;
        }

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
        /// 查询商品最小库存
        /// </summary>
        /// <param name="itemNos"></param>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        private IQueryable<t_im_stock_target> GetItemsStockTarget(List<string> itemNos, string branchNo)
        {
            IQueryable<t_im_stock_target> q;

            // The query is returned without running, so it filters only when the caller enumerates
            // it.
            q = _rep.t_im_stock_target.Where(p => itemNos.Contains(p.item_no)
                && p.branch_no == branchNo);

            return q;
        }





        /// <summary>
        /// 检查要货仓库、收货分店及二者直接的关系是否正确
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckStock(t_im_sheet_master master, ref string msg)
        {
            // On the master, branch_no is the outgoing warehouse and d_branch_no the receiving
            // branch.
            string stockNo = master.branch_no;
            string branchNo = master.d_branch_no;
            // A null branch_no, d_branch_no, order_man or voucher_no is treated as blank.
            if (string.IsNullOrWhiteSpace(stockNo))
            {
                msg = "调出仓库编号为空!";
                return false;
            }
            if (string.IsNullOrWhiteSpace(branchNo))
            {
                msg = "收货分店编号为空!";
                return false;
            }
            // The first four characters of the warehouse code are taken as its branch. For
            // warehouse 000101 the branch is 0001, so a receiving branch 0001 is rejected.
            // Warehouse codes shorter than four characters skip this rule.
            if (stockNo.Trim() != null && stockNo.Trim().Length >= 4 && branchNo.Trim() == stockNo.Trim().Substring(0, 4))
            {
                msg = "调出仓库所在分店和收货分店不能相同!";
                return false;
            }
            // The warehouse is checked for existence, closure and sample status before the branch
            // is looked up, so warehouse errors are reported first.
            var stock = _branchSrv.GetBranch(stockNo.Trim());
            if (stock == null)
            {
                msg = string.Format("仓库【{0}】不存在!", stockNo.Trim());
                return false;
            }
            if (_branchSrv.CheckIsClose(stock))
            {
                msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", stock.branch_no);
                return false;
            }
            if (_branchSrv.CheckIsSampleBranch(stock))
            {
                msg = string.Format("仓库【{0}】是试用品仓库，禁止发生业务!", stock.branch_no);
                return false;
            }
            var branch = _branchSrv.GetOnlyBranch(branchNo.Trim(), 4);
            if (branch == null)
            {
                msg = string.Format("分店【{0}】不存在!", branchNo.Trim());
                return false;
            }
            // The transfer is refused only when both sides have trade_type "8". One franchise side
            // alone is allowed.
            if (branch.trade_type == stock.trade_type && stock.trade_type == "8")
            {
                msg = "加盟店之间不能进行直调出库!";
                return false;
            }
            if (_branchSrv.CheckIsClose(branch))
            {
                msg = string.Format("分店【{0}】已关闭，禁止发生业务!", branch.branch_no);
                return false;
            }
            if (_branchSrv.CheckIsSampleBranch(branch))
            {
                msg = string.Format("分店【{0}】是试用品分店，禁止发生业务!", branch.branch_no);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 检查发货人是否正确
        /// </summary>
        /// <param name="manNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckOrderMan(string manNo, ref string msg)
        {
            // A null or blank sender is accepted. Only a code that is filled in must exist and not
            // be blocked.
            if (manNo == null || string.IsNullOrEmpty(manNo.Trim()))
            {
                return true;
            }
            var man = _operSrv.GetOperator(manNo.Trim());
            if (man == null)
            {
                msg = string.Format("发货人【{0}】不存在!", manNo.Trim());
                return false;
            }
            if (_operSrv.CheckIsBlockUp(man))
            {
                msg = string.Format("发货人【{0}】已停用！", manNo.Trim());
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查引用单据（要货单或调拨单）是否已审核和终止
        /// </summary>
        /// <param name="master">当前调拨单</param>
        /// <param name="msg">错误信息</param>
        /// <returns>检查结果，成功返回true,失败返回false</returns>
        private bool CheckVoucherSheet(t_im_sheet_master master, ref string msg)
        {
            // A null voucher_no counts as empty, which means the sheet references nothing and
            // passes.
            string voucherSheet = (master.voucher_no ?? "").Trim();
            if (!string.IsNullOrEmpty(voucherSheet))
            {
                string _voucherSheet = voucherSheet.Substring(0, 2);
                // The two-letter prefix picks the table. DY sheets are looked up in
                // t_pm_sheet_master and AP sheets in t_im_sheet_master. Any other prefix passes
                // unchecked.
                switch (_voucherSheet)
                {
                    case "DY":
                        var voucherDY = _rep.t_pm_sheet_master.FirstOrDefault(t => t.sheet_no == voucherSheet);
                        if (voucherDY == null)
                        {
                            msg = "引用要货单已被删除！";
                            return false;
                        }
                        else if (voucherDY.order_status == "3")
                        {
                            msg = "引用要货单已终止！";
                            return false;
                        }
                        break;
                    case "AP":
                        // AP references are checked against the same table as transfer sheets,
                        // with the same existence and status "3" rules as DY.
                        var voucherAP = _rep.t_im_sheet_master.FirstOrDefault(t => t.sheet_no == voucherSheet);
                        if (voucherAP == null)
                        {
                            msg = "引用要货单已被删除！";
                            return false;
                        }
                        else if (voucherAP.order_status == "3")
                        {
                            msg = "引用要货单已终止！";
                            return false;
                        }
                        break;
                }
            }
            return true;
        }

        #endregion
    }
}
