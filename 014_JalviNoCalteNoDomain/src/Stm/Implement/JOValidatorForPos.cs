/*
 * Checks an inventory sheet (a master record plus detail lines) before it is newly saved, re-saved
 * or approved, and checks the branch before detail lines are entered in batch. The save, update
 * and approve paths run the same chain in the same order: master checks on branch and handler,
 * then branch-price flags on the detail items, then bundle-component rules, then a stock-shortfall
 * check only when db_no is "-", and finally the base validator. The first failing step writes err
 * and returns false, so later steps and the base rules never run. The checks read rows through one
 * repository instance and read settings through the POSetting service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Entity;

using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Stm.Contract;
using JalviNo.CalteNo.Infrastructure;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Domain.Bas.Implement;

namespace JalviNo.CalteNo.Domain.Stm.Implement
{
    /// <summary>
    /// Each public override ends at the first failing check and calls the base implementation last,
    /// so base rules only see sheets that passed every check here.
    /// </summary>
    public class JOValidatorForPos : BaseBusinessValidator<t_im_sheet_master, t_im_sheet_detail>, IJOValidator
    {
        /// <summary>
        /// Shared by every query in this class; the repository and the four services below are
        /// created once for each validator instance.
        /// </summary>
        private EvmetorRepository _rep = new EvmetorRepository();
        private ISupplyService _supSrv = new SupplyService();
        private IOperService _operSrv = new OperService();
        private IBranchService _branchSrv = new BranchService();
        /// <summary>
        /// Supplies the settings read on each call: PromptZero, ItemBatch, PromptZeroOnlyHQ and
        /// UseMainSupply.
        /// </summary>
        private IPOSetting _poSetSrv = new POSetting();
        #region 保存前的验证

        /// <summary>
        /// 保存前验证
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public override bool ValidateBeforeNewSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            // ValidateMaster gathers the branch and handler messages together, so err can hold two
            // lines when both fail.
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            ///验证明细是否存在停购和淘汰商品
            if (!ValidateIsOrNotOutItems(master, details, ref err))
            {
                return false;
            }

            ///验证捆绑商品的数据
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }

            // The stock check runs only when db_no is exactly "-"; any other value, including
            // null, skips it.
            if (master.db_no == "-")
            {
                if (!ValidateWhenStockZero(master, details, ref err))
                {
                    return false;
                }
            }

            // Reached only after every local check has passed.
            var flag = base.ValidateBeforeNewSave(master, details, ref err, focus);
            return flag;
        }

        public override bool ValidateBeforeUpdateSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, IList<t_im_sheet_detail> addedDetails, IList<t_im_sheet_detail> updatedDetails, IList<t_im_sheet_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            // Update saves check the full details list, not the added, updated or deleted subsets,
            // which go only to the base call.
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            ///验证明细是否存在停购和淘汰商品
            if (!ValidateIsOrNotOutItems(master, details, ref err))
            {
                return false;
            }
            ///验证捆绑商品的数据
            if (!ValidateForCombineSta( master,details, ref err))
            {
                return false;
            }

            // Same db_no gate as in the new-save path.
            if (master.db_no == "-")
            {
                if (!ValidateWhenStockZero(master, details, ref err))
                {
                    return false;
                }
            }

            var flag = base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails,
                ref err, focus);
            return flag;
        }

        public override bool ValidateBeforeApprove(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            // Approval repeats the same checks, so a sheet saved earlier is checked again against
            // current branch, item and stock data.
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            ///验证明细是否存在停购和淘汰商品
            if (!ValidateIsOrNotOutItems(master, details, ref err))
            {
                return false;
            }
            ///验证捆绑商品的数据
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }

            // Same db_no gate as in the new-save path.
            if (master.db_no == "-")
            {
                if (!ValidateWhenStockZero(master, details, ref err))
                {
                    return false;
                }
            }

            var flag = base.ValidateBeforeApprove(master, details, ref err, focus);
            return flag;
        }


        /// <summary>
        /// 单据上审时判断库存是否为0
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        protected virtual bool ValidateWhenStockZero(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err)
        {
            // The setting is compared as a string; "0" ends the check before any query runs, and
            // any other value goes on to compare quantities.
            var prompt = _poSetSrv.PromptZero();
            if (prompt == "0")
            {
                return true;
            }
            // Lines of the same item (and batch) are added up, so together they are compared
            // with the stock.
            details = details.GroupBy(d => new { d.item_no, d.item_barcode }).Select(g => new t_im_sheet_detail { item_no = g.Key.item_no, item_barcode = g.Key.item_barcode, real_qty = g.Sum(d => d.real_qty) }).ToList();
            // details now holds one row per item and barcode, with summed real_qty (null
            // quantities count as nothing); e.g. two lines of the same item and barcode with 3 and
            // 4 become one row of 7, which is then compared with the stock. ItemBatch picks which
            // stock tables are used.
            var stockBatch = _poSetSrv.ItemBatch();
            StringBuilder sb = new StringBuilder();
            StringBuilder sb1 = new StringBuilder();
            // Set when at least one row with a positive quantity exceeds its stock; sb collects
            // every such item, while sb1 collects batch rows only.
            bool b = false;
            string branchNo = master.branch_no;
            IEnumerable<dynamic> stock;
            IEnumerable<dynamic> stockPC;
            // In batch mode the rows are split by the item's stock_type: items not "P" are
            // compared with branch stock by item_no, and "P" items with barcode stock by item_no
            // and item_barcode.
            if (stockBatch)
            {
                ///（批次）只做连接查询，database 对应 linq 的 LeftJoin 里面没有实现
                var itemPC = from d in details
                    from i in _rep.t_bd_item_info.Where(k => k.stock_type != "P" && k.item_no == d.item_no)
                    select new {d, i}
                ;
                // DefaultIfEmpty makes this a left join, so an item with no stock row at the
                // branch counts as stock 0; e.g. a row of 5 with no stock row gives 5 > 0, a
                // shortfall.
                var stockPC1 = from a in itemPC
                    from s in _rep.t_im_branch_stock.Where(r => r.branch_no == branchNo)
                        .Where(d => d.item_no == a.d.item_no).DefaultIfEmpty()
                    select new {a, s};

                // Keeps only rows whose quantity (null treated as 0) is larger than the stock
                // (null row or null stock_qty treated as 0).
                var stockPC2 = from a in stockPC1
                    where (a.a.d.real_qty ?? 0) > (a.s == null ? 0 : (a.s.stock_qty ?? 0))
                    select new
                    {
                        // Barcode is blank and isPc is false here, so these rows do not add to
                        // sb1.
                        item_no = a.a.d.item_no,
                        item_barcode = "",
                        isPc = false,
                        real_qty = a.a.d.real_qty ?? 0,
                        stock_qty = a.s == null ? 0 : (a.s.stock_qty ?? 0)
                    };

                // stockPC1 already holds the earlier query object, so assigning itemPC again does
                // not change it; this second query picks only "P" items.
                itemPC = from d in details
                    from i in _rep.t_bd_item_info.Where(k => k.stock_type == "P" && k.item_no == d.item_no)
                    select new {d, i}
                ;
                // Item numbers are trimmed on both sides, while barcodes must match exactly.
                var stockPC3 = from a in itemPC
                    from s in _rep.t_im_barcode_stock.Where(r => r.branch_no == branchNo)
                        .Where(d => d.item_no.Trim() == a.d.item_no.Trim() && d.item_barcode == a.d.item_barcode).DefaultIfEmpty()
                    select new {a, s};

                // Same shortfall filter as above, applied to barcode stock.
                var stockPC4 = from a in stockPC3
                    where (a.a.d.real_qty ?? 0) > (a.s == null ? 0 : (a.s.stock_qty ?? 0))
                    select new
                    {
                        item_no = a.a.d.item_no,
                        item_barcode = a.a.d.item_barcode,
                        isPc = true,
                        real_qty = a.a.d.real_qty ?? 0,
                        stock_qty = a.s == null ? 0 : (a.s.stock_qty ?? 0)
                    };
                // Union merges rows whose values are all equal, since anonymous types compare by
                // value; the queries run when this loop enumerates them.
                stockPC = stockPC2.Union(stockPC4);
                foreach (var a in stockPC)
                {
                    // The filter alone lets through rows of 0 or less when stock is negative (e.g.
                    // 0 > -2), so this test keeps only positive quantities.
                    if (a.real_qty > 0)
                    {
                        sb.Append("商品[" + a.item_no + "]");
                        // Any batch row also goes into sb1, which fails the check below whatever
                        // the prompt setting is.
                        if (a.isPc == true)
                        {
                            sb.Append("批次[" + a.item_barcode + "]");
                            sb1.Append("商品[" + a.item_no + "]" + "批次[" + a.item_barcode + "]" + "\r\n");
                        }
                        sb.Append("\r\n");
                        b = true;
                    }
                }
            }
            else
            {

                // Without batches, every grouped row is compared with branch stock by item_no
                // alone, each row separately.
                stock = from d in details
                    from s in _rep.t_im_branch_stock.Where(r => r.branch_no == branchNo).Where(t => t.item_no == d.item_no)
                        .DefaultIfEmpty()
                    where (d.real_qty ?? 0) > (s == null ? 0 : (s.stock_qty ?? 0))
                    select new
                    {
                        d_item_no = d.item_no,
                        real_qty = (d.real_qty ?? 0),
                        s_stock_qty = (s == null ? 0 : (s.stock_qty ?? 0)),
                    };


                foreach (var a in stock)
                {
                    if (a.real_qty > 0)
                    {
                        sb.Append("商品[" + a.d_item_no + "]");
                        sb.Append("\r\n");
                        b = true;
                    }
                }
            }
            // Batch shortfalls fail before the prompt setting is looked at, and the error text
            // wraps the batch list in a fixed prefix and suffix.
            if (sb1.Length > 0)
            {
                sb1.Insert(0, "【系统设置】-【单据设置】开启负库存不允许出库,");
                sb1.Append("不存在,不允许出库！");
                err = sb1.ToString();
                return false;
            }
            ///如果返回true， 在审核等待弹出popwindow 窗口
            if (b == true)
            {
                // err receives the list of items short of stock; each return path below keeps this
                // text.
                sb.Append("库存不足！");
                err = sb.ToString();
                // With "1" the check passes but err still holds the list, so the caller gets a
                // true result together with the message.
                if (prompt == "1")
                {
                    return true;
                }
                else if (prompt == "2") ///订货仓与门店都让出库，仓库可出，门店提示不能出
                {
                    // Under "2", PromptZeroOnlyHQ "1" fails only sheets whose branch code starts
                    // with "0000" and lets the rest pass; any other value fails every branch.
                    // Substring(0, 4) needs a branch code of at least four characters.
                    var up = _poSetSrv.PromptZeroOnlyHQ();
                    if (up == "1")
                    {
                        if (master.branch_no.Substring(0, 4) == "0000")
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }

                }
            }

            // Reached when nothing is short, or when prompt is a value other than "1" or "2"; err
            // keeps whatever was written above.
            return true;
        }
        #endregion

        #region 验证单据
        /// <summary>
        /// Both checks always run, and each failure adds its own line, so one call can report the
        /// branch and the handler together.
        /// </summary>
        public override bool ValidateMaster(t_im_sheet_master model, ref string msg)
        {
            StringBuilder sb = new StringBuilder();
            string temp = "";
            if (!CheckStock(model, ref temp))
            {
                sb.AppendLine(temp);
            }
            if (!CheckOrderMan(model.order_man, ref temp))
            {
                sb.AppendLine(temp);
            }
            if (sb.Length > 0)
            {
                msg = sb.ToString();
                return false;
            }
            return true;
        }
        #endregion
        #region 批量录入前验证

        public override bool ValidateBeforeBatchInputDetails(Dictionary<string, object> param, ref string err)
        {
            // A missing "branchNo" key becomes an empty string, which is then looked up like any
            // other code.
            string branchNo = (dynamic)(param.ContainsKey("branchNo") ? param["branchNo"] : "");
            // Batch entry checks only the branch; handler, item and stock checks are not part of
            // this path.
            if (!checkBranchStock(branchNo, ref err))
            {
                return false;
            }
            if (!base.ValidateBeforeBatchInputDetails(param, ref err))
            {
                return false;
            }


            return true;
        }
        #endregion

        /// <summary>
        /// 检查仓库
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool checkBranchStock(string branchNo, ref string msg)
        {
            // Checked in this order: exists, not closed, not a sample branch, and trade_type "5";
            // the first failure sets msg.
            var bi = _branchSrv.GetBranch(branchNo.Trim());
            if (bi == null)
            {
                msg = string.Format("仓库【{0}】不存在!", branchNo.Trim());
                return false;
            }
            if (_branchSrv.CheckIsClose(bi))
            {
                msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", bi.branch_no);
                return false;
            }
            if (_branchSrv.CheckIsSampleBranch(bi))
            {
                msg = string.Format("仓库【{0}】是试用品仓库，禁止发生业务!", bi.branch_no);
                return false;
            }
            // The message here uses the untrimmed code, while the lookup used the trimmed one.
            if (bi.trade_type != "5")
            {
                msg = string.Format("仓库【{0}】不存在或没有权限！", branchNo);
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// 验证仓库
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckStock(t_im_sheet_master master, ref string msg)
        {
            string branchNo = master.branch_no;
            // Null or empty fails here, but a code of only spaces passes on and is trimmed to
            // empty before the lookup.
            if (string.IsNullOrEmpty(branchNo))
            {
                msg = "仓库编码为空!";
                return false;
            }

            if (!checkBranchStock(branchNo, ref msg))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 验证经办人
        /// </summary>
        /// <param name="manNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckOrderMan(string manNo, ref string msg)
        {
            // A blank handler is allowed; only a filled-in code has to exist and be active.
            if (string.IsNullOrWhiteSpace(manNo))
            {
                return true;
            }
            var mi = _operSrv.GetOperator(manNo.Trim());
            if (mi == null)
            {
                msg = string.Format("经手人【{0}】不存在!", manNo.Trim());
                return false;
            }

            if (_operSrv.CheckIsBlockUp(mi))
            {
                msg = string.Format("经手人【{0}】已停用！", manNo.Trim());
                return false;
            }
            return true;
        }

        /// <summary>
        /// 单据日期为当前日期当天及之后
        /// </summary>
        /// <param name="date"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckPayDate(DateTime date, ref string msg)
        {
            // Only the date parts are compared: a date of yesterday at 23:59 fails, and today at
            // 00:00 passes.
            DateTime paydate = date.Date;
            if (paydate.CompareTo(DateTime.Now.Date) < 0)
            {
                msg = "付款日期不能早于当前日期！";
                return false;
            }
            return true;
        }

     
        #region 验证捆绑商品

        private bool ValidateForCombineSta(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err)
        {
            // Only item numbers matter here; quantities and barcodes on the lines are ignored.
            var itemNos = details.Select(c => c.item_no).ToList();
            //只取捆绑商品资料
            var temp =
                from i in Queryable.Where(_rep.t_bd_item_info, r => itemNos.Contains(r.item_no))
                where i.combine_sta == "1"
                select i;
            List<t_bd_item_info> itemList;

            // The main-supplier setting is read only when at least one detail item has combine_sta
            // "1".
            bool isMainSupply;
            // 验证是否启用“采购单只允许选择主供应商”,
            if (temp.Any())
            {
                itemList = temp.ToList();
                isMainSupply = _poSetSrv.UseMainSupply();
            }
            else
            {
                return true;
            }
            // Components come from t_bd_item_combsplit joined to item info; a bundle with no
            // component rows fails at the end of this loop.
            foreach (var item in itemList)
            {
                var itemCombineDetail = from c in _rep.t_bd_item_combsplit
                    join i in _rep.t_bd_item_info on c.item_no equals i.item_no
                    where c.comb_item_no == item.item_no
                    select new PODetailInfo
                    {
                        // sale_flag comes from the first branch-price row for the component under
                        // the sheet's four-character branch prefix, or null when there is none.
                        combsplit = i,
                        item_qty = (decimal?) c.item_qty ?? 0,
                        sale_flag = (from b in _rep.t_pc_branch_price
                                     where b.item_no == i.item_no
                                       && b.branch_no == master.branch_no.Substring(0, 4)
                                     select b.sale_flag).FirstOrDefault()
                    };
                var combs = itemCombineDetail.ToList();
                if (combs != null && combs.Count > 0)
                {
                    for (int i = 0; i < combs.Count; i++)
                    {
                        // Each component is checked in order: nonzero quantity, status "1",
                        // item_stock "1", a matching main supplier when that setting is on, and
                        // then its sale flag. The first failing component ends the whole check.
                        if (combs[i].item_qty == 0)
                        {
                            err = string.Format("捆绑商品[{0}]的成分商品[{1}]数量不能为0!", item.item_no,
                                combs[i].combsplit.item_no);
                            return false;
                        }
                        if (!combs[i].combsplit.status.Equals("1"))
                        {
                            err = string.Format("捆绑商品[{0}]的成分商品[{1}]不允许采购!", item.item_no,
                                combs[i].combsplit.item_no);
                            return false;
                        }
                        if (!combs[i].combsplit.item_stock.Equals("1"))
                        {
                            err = string.Format("捆绑商品[{0}]的成分商品[{1}]不管理库存!", item.item_no,
                                combs[i].combsplit.item_no);
                            return false;
                        }
                        // The sheet's supplier is trimmed before the comparison, but the
                        // component's main_supcust is not.
                        if (isMainSupply && !(string.Equals(combs[i].combsplit.main_supcust, master.supcust_no.Trim())))
                        {
                            err = string.Format("捆绑商品[{0}]的成分商品[{1}]的主供应商与选择的供应商不一致!", item.item_no,
                                combs[i].combsplit.item_no);
                            return false;
                        }
                        //验证成分商品
                        string sale_flag = "0";
                        // For branch codes starting with "0000", the flag comes from the item
                        // record itself; otherwise it comes from the branch price row, and a
                        // missing row means "0".
                        if (master.branch_no.Substring(0, 4) == "0000") {
                            sale_flag = combs[i].combsplit.sale_flag;
                        }
                        else
                        {

                            sale_flag = combs[i].sale_flag == null ? "0" : combs[i].sale_flag;
                        }

                        // Flags "3" and "2" are rejected with separate messages; any other value
                        // passes.
                        if (sale_flag.Equals("3"))
                        {
                            err = string.Format("捆绑商品[{0}]的成分商品[{1}]是停购商品!", item.item_no, combs[i].combsplit.item_no);
                            return false;
                        }
                        if (sale_flag.Equals("2"))
                        {
                            err = string.Format("捆绑商品[{0}]的成分商品[{1}]是淘汰商品!", item.item_no, combs[i].combsplit.item_no);
                            return false;
                        }
                    }
                }
                else
                {
                    err = string.Format("商品[{0}]是捆绑商品,需要定义成分商品!", item.item_no);
                    return false;
                }
            }

            return true;
        }


        #endregion


        /// <summary>
        /// 验证所有明细商品，是否都不在淘汰商品
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        private bool ValidateIsOrNotOutItems(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err)
        {
            //先找出单据明细商品在当前单据的仓库中为淘汰的商品
            var itemNos = details.Select(c => c.item_no).ToList();
            var branchNo = master.branch_no;
            // This matches every branch-price row with flag "2" whose branch shares the sheet's
            // four-character prefix, so one item flagged under two such branches is listed twice,
            // e.g. "A,A".
            var temp = from c in _rep.t_pc_branch_price
                       where c.sale_flag == "2" && c.branch_no.Substring(0, 4) == branchNo.Substring(0, 4) && itemNos.Contains(c.item_no)
                       select new { item_no = c.item_no };
            var list = temp.ToList();
            if (list != null && list.Count > 0)
            {
                var tempName = "";
                foreach (var item in list)
                {
                    tempName += item.item_no + ",";
                }
                // Appends to err instead of replacing it; the item numbers are joined by commas
                // with no trailing comma.
                err += "存在淘汰商品（货号：" + (tempName.TrimEnd(',')) + "），不能保存";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Holds one bundle component: its item record, the quantity per bundle (null stored as 0),
        /// and the branch-price sale flag.
        /// </summary>
        private class PODetailInfo
        {
            public t_bd_item_info combsplit;
            public string sale_flag;
            public decimal item_qty;
        }
    }

}
