/*
 * Validates stock sheets whose detail lines are marked "-" or "+" in db_no, before a new save, an
 * update save and approval. Each entry point runs a fixed chain of checks that stops at the first
 * failing one, leaves its message in err, and otherwise hands over to the base validator. The
 * master checks resolve the warehouse and the handler through the branch and operator services.
 * The detail checks require both directions, a direction on every line, matching amounts, no items
 * flagged "2" in branch prices and valid bundle components. Depending on the PromptZero setting,
 * they also require enough stock for the "-" lines. Batch input of details runs only the warehouse
 * check.
 */
using System;
using System.Collections.Generic;

using System.Linq;

using System.Text;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Stm.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Domain;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.PublicComponent;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;

namespace JalviNo.CalteNo.Domain.Stm.Implement
{
    /// <summary>
    /// Holds no state of its own beyond the service instances below; all data lookups go through
    /// the inherited _rep tables or those services, so a validator can be reused across sheets.
    /// </summary>
    public class TGValidator : BaseBusinessValidator<t_im_sheet_master, t_im_sheet_detail>, ITGValidator
    {
        /// <summary>
        /// Each validator builds its own service objects here, so the settings and lookups used by
        /// the checks come from these concrete implementations.
        /// </summary>
        private ISupplyService _supSrv = new SupplyService();
        private IOperService _operSrv = new OperService();
        private IBranchService _branchSrv = new BranchService();
        private IPOSetting _poSetSrv = new POSetting();

        /// <summary>
        /// Runs the checks in order and returns at the first false, so err holds only the message
        /// of that first failure.
        /// </summary>
        public override bool ValidateBeforeNewSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            // ValidateMaster can put two messages, warehouse and handler, into err at once, unlike
            // the detail checks that follow.
            if (!ValidateMaster(master, ref err))
                return false;

            if (!ValidateBeforeDbNo(details, ref err))
                return false;

            if (!ValidateBeforeDbNoType(details, ref err))
                return false;

            if (!ValidateBeforeAmt(details, ref err))
                return false;

            if (!ValidateIsOrNotOutItems(master, details, ref err))
                return false;

            if (!ValidateForCombineSta(master, details, ref err))
                return false;
            // The stock check runs only when at least one line is outgoing; a sheet with only "+"
            // lines never reaches it.
            t_im_sheet_detail outDetail = details.Where(a => a.db_no == "-").FirstOrDefault();
            if (outDetail != null)
            {
                if (!ValidateWhenStockZero(master, details, ref err))
                {
                    return false;
                }
            }
            // The base check is reached only after every rule of this class has passed.
            return base.ValidateBeforeNewSave(master, details, ref err, focus);
        }

        /// <summary>
        /// Applies the same chain as a new save to the full detail list; the added, updated and
        /// deleted lists are only passed through to the base validator.
        /// </summary>
        public override bool ValidateBeforeUpdateSave(t_im_sheet_master master, IList<t_im_sheet_detail> details,
            IList<t_im_sheet_detail> addedDetails, IList<t_im_sheet_detail> updatedDetails,
            IList<t_im_sheet_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
                return false;

            if (!ValidateBeforeDbNo(details, ref err))
                return false;

            if (!ValidateBeforeDbNoType(details, ref err))
                return false;

            if (!ValidateBeforeAmt(details, ref err))
                return false;

            if (!ValidateIsOrNotOutItems(master, details, ref err))
                return false;
            if (!ValidateForCombineSta(master, details, ref err))
                return false;
            t_im_sheet_detail outDetail = details.Where(a => a.db_no == "-").FirstOrDefault();
            if (outDetail != null)
            {
                if (!ValidateWhenStockZero(master, details, ref err))
                {
                    return false;
                }
            }
            return base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
        }

        /// <summary>
        /// Approval skips the direction and amount checks, so it relies on the sheet having passed
        /// them at save time.
        /// </summary>
        public override bool ValidateBeforeApprove(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {

            if (!ValidateMaster(master, ref err))
                return false;

            if (!ValidateIsOrNotOutItems(master, details, ref err))
                return false;

            if (!ValidateForCombineSta(master, details, ref err))
                return false;

            // Unlike the save paths, the stock check here is triggered by the master's db_no being
            // "-", not by any detail line.
            if (master.db_no == "-")
            {
                if (!ValidateWhenStockZero(master, details, ref err)) { return false; }
            }

            return base.ValidateBeforeApprove(master, details, ref err, focus);
        }
        /// <summary>
        /// Compares the summed outgoing quantities with warehouse stock and decides, by the
        /// PromptZero setting, whether a shortage blocks the sheet. When the setting is "0" it
        /// returns true without checking.
        /// </summary>
        protected virtual bool ValidateWhenStockZero(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err)
        {
            string branch_no = master.branch_no;
            // The value steers the result after the shortage list is built: "1" returns true with
            // err set, "2" blocks unless the HQ-only setting limits blocking to "0000" branches,
            // and any other value returns true.
            var val = _poSetSrv.PromptZero();
            if (val != "0")
            {
                // Only "-" lines are checked; incoming lines never count against stock.
                details = details.Where(a => a.db_no == "-").ToList();
                // Lines of the same item (and batch) are added up, so together they are compared
                // with the stock.
                details = details.GroupBy(d => new { d.item_no, d.item_barcode }).Select(g => new t_im_sheet_detail { item_no = g.Key.item_no, item_barcode = g.Key.item_barcode, real_qty = g.Sum(d => d.real_qty) }).ToList();
                // With batch tracking on, items with stock_type "P" are checked per barcode in
                // t_im_barcode_stock, and all other items per item number in t_im_branch_stock.
                var isPc = _poSetSrv.ItemBatch();
                StringBuilder sb = new StringBuilder();
                StringBuilder sbIsPc = new StringBuilder();
                if (isPc)
                {
                    // Both halves left-join stock for the master's branch, so an item with no
                    // stock row is compared with 0. Only lines whose summed quantity exceeds the
                    // stock survive.
                    var query = details
                        .SelectMany(
                        d => _rep.t_bd_item_info.Where(k => k.stock_type != "P" && k.item_no == d.item_no),
                        (d, i) => new { d = d, i = i }
                        )
                        .GroupJoin(
                        _rep.t_im_branch_stock.Where(t=>t.branch_no==branch_no),
                        a => a.d.item_no,
                        s => s.item_no,
                        (a, tempS) => new { a = a, tempS = tempS }
                        )
                        .SelectMany(a => a.tempS.DefaultIfEmpty(), (a, s1) => new { a = a, s1 = s1 })
                        .Where(a => (a.a.a.d.real_qty ?? 0) > (a.s1 == null ? 0 : a.s1.stock_qty ?? 0))
                        .Select(a => new { item_no = a.a.a.d.item_no, item_barcode = "", isPc = false, real_qty = a.a.a.d.real_qty ?? 0, stock_qty = a.s1 == null ? 0 : a.s1.stock_qty ?? 0 })
                         .Union(
                         details
                         .SelectMany(
                        d => _rep.t_bd_item_info.Where(k => k.stock_type == "P" && k.item_no == d.item_no),
                        (d, i) => new { d = d, i = i }
                        )
                        .GroupJoin(
                        _rep.t_im_barcode_stock.Where(t=>t.branch_no==branch_no),
                        a => new { item_no = a.d.item_no.Trim(), item_barcode = a.d.item_barcode },
                        s => new { item_no = s.item_no.Trim(), item_barcode = s.item_barcode },
                        (a, tempS) => new { a = a, tempS = tempS }
                        )
                        .SelectMany(a => a.tempS.DefaultIfEmpty(), (a, s1) => new { a = a, s1 = s1 })
                        .Where(a => (a.a.a.d.real_qty ?? 0) > (a.s1 == null ? 0 : a.s1.stock_qty ?? 0))
                        .Select(a => new { item_no = a.a.a.d.item_no, item_barcode = a.a.a.d.item_barcode, isPc = true, real_qty = a.a.a.d.real_qty ?? 0, stock_qty = a.s1 == null ? 0 : a.s1.stock_qty ?? 0 }));

                   
                    // Lines with a quantity of 0 or less are ignored even when the stock is lower,
                    // so a zero line against negative stock is not reported.
                    foreach (var item in query)
                    {
                        if (item.real_qty>0)
                        {
                            sb.Append("商品[" + item.item_no + "]");
                            if (item.isPc)
                            {
                                sb.Append("批次[" + item.item_barcode + "]");
                                // Batch items also go into sbIsPc, which later causes a failure
                                // whatever the PromptZero value is.
                                sbIsPc.Append("商品[" + item.item_no + "]批次[" + item.item_barcode + "]\r\n"); 
                            }
                            sb.Append("\r\n");
                        }
                    }

                }
                else
                {
                    // Without batch tracking, every item is compared with branch stock by item
                    // number alone. For example, summed out quantity 7 against stock 5 is
                    // reported, and 5 against 5 is not.
                    var query = details
                        .GroupJoin(
                        _rep.t_im_branch_stock.Where(t=>t.branch_no==branch_no),
                        d => d.item_no,
                        s => s.item_no,
                        (d, tempS) => new { d = d, tempS = tempS }
                        )
                        .SelectMany(a => a.tempS.DefaultIfEmpty(), (a, s1) => new { a = a, s1 = s1 })
                        .Where(a => (a.a.d.real_qty ?? 0) > (a.s1 == null ? 0 : a.s1.stock_qty ?? 0))
                        .Select(a => new { item_no = a.a.d.item_no, real_qty = a.a.d.real_qty });

                    foreach (var item in query)
                    {
                        if (item.real_qty > 0)
                        {
                            sb.Append("商品[" + item.item_no + "]");
                            sb.Append("\r\n");
                        }
                    }
                }
                // A short batch item fails at once, before the general message is built. The err
                // it gets lists only the batch lines.
                if (sbIsPc.Length > 0)
                {
                    sbIsPc.Insert(0, "【系统设置】-【单据设置】开启负库存不允许出库,");
                    sbIsPc.Append("不存在,不允许出库！");
                    err = sbIsPc.ToString();
                    return false;
                }
                // From here err always carries the shortage list, even on the paths that return
                // true.
                if (sb.Length > 0)
                {
                    sb.Append("库存不足！");
                    err = sb.ToString();
                    if (val == "1")
                    {

                        return true;
                    }
                    else if (val == "2")
                    {
                        // With the HQ-only option set to "1", only branches whose number begins
                        // with "0000" are blocked; other branches pass with the message still in
                        // err.
                        if (_poSetSrv.PromptZeroOnlyHQ() == "1")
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
            }
            // Reached when PromptZero is "0", when nothing is short, or when a setting lets the
            // shortage pass.
            return true;
        }

        /// <summary>
        /// Runs both checks even if the first fails and joins their messages line by line. msg is
        /// changed only on failure.
        /// </summary>
        public override bool ValidateMaster(t_im_sheet_master model, ref string msg)
        {
            StringBuilder sbMsg = new StringBuilder();

            string err = "";

            // err is shared by both checks, but each writes it only when it fails, so every
            // appended message belongs to its own failure.
            if (!CheckStock(model, ref err))
            {
                sbMsg.AppendLine(err);
            }

            if (!CheckOrderMan(model.order_man, ref err))
            {
                sbMsg.AppendLine(err);
            }

            if (sbMsg.Length > 0)
            {
                msg = sbMsg.ToString();
                return false;
            }

            return true;
        }


        /// <summary>
        /// A missing "branchNo" key becomes an empty string, which is still passed to the warehouse
        /// check.
        /// </summary>
        public override bool ValidateBeforeBatchInputDetails(Dictionary<string, dynamic> param, ref string err)
        {
            string branchNo = param.ContainsKey("branchNo") ? param["branchNo"] : "";
            if (!checkBranchStock(branchNo, ref err))
            {
                return false;
            }

            if (!base.ValidateBeforeBatchInputDetails(param, ref err))
                return false;

            return true;
        }

        /// <summary>
        /// Needs at least one "-" line and at least one "+" line. The "-" case is checked first, so
        /// a sheet lacking both reports only that one.
        /// </summary>
        public bool ValidateBeforeDbNo(IList<t_im_sheet_detail> details, ref string err)
        {

            t_im_sheet_detail outDetail = details.Where(a => a.db_no == "-").FirstOrDefault();
            t_im_sheet_detail inDetail = details.Where(a => a.db_no == "+").FirstOrDefault();
            if (outDetail == null)
            {
                err = string.Format("请选择待转货的商品");
                return false;
            }
            if (inDetail == null)
            {
                err = string.Format("请选择转货商品");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only an empty string counts as no direction; a null db_no is not equal to "" and passes
        /// this check.
        /// </summary>
        public bool ValidateBeforeDbNoType(IList<t_im_sheet_detail> details, ref string err)
        {
            t_im_sheet_detail noDbNoTypeI = details.Where(a => a.db_no == "").FirstOrDefault();
            if (noDbNoTypeI != null)
            {
                err = string.Format("请给商品选择方式");
                return false;
            }

            return true;
        }

        /// <summary>
        /// The outgoing and incoming totals must agree after rounding to 2 decimals, away from
        /// zero. For example, 10.005 and 10.01 both round to 10.01 and pass. A null sub_amt counts
        /// as 0.
        /// </summary>
        public bool ValidateBeforeAmt(IList<t_im_sheet_detail> details, ref string err)
        {
            // Lines whose db_no is neither "-" nor "+" are left out of both totals.
            List<t_im_sheet_detail> outDetail = details.Where(a => a.db_no == "-").ToList();
            List<t_im_sheet_detail> inDetail = details.Where(a => a.db_no == "+").ToList();

            decimal? outAmt = 0, inAmt = 0;

            foreach (var a in outDetail)
            {
                outAmt += a.sub_amt ?? 0;
            }

            foreach (var a in inDetail)
            {
                inAmt += a.sub_amt ?? 0;
            }

            if (Math.Round(outAmt.Value, 2, MidpointRounding.AwayFromZero) != Math.Round(inAmt.Value, 2, MidpointRounding.AwayFromZero))
            {
                err = string.Format("入库和出库的金额必须一致");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks, in this order, that the warehouse exists, is not closed, is not a sample
        /// warehouse, and has trade_type "5", then applies the operator's access rule. The first
        /// failure sets msg and returns false.
        /// </summary>
        private bool checkBranchStock(string branchNo, ref string msg)
        {
            //1检查仓库是否存在
            var branchModel = _branchSrv.GetBranch(branchNo.Trim());

            if (branchModel == null)
            {
                msg = string.Format("仓库【{0}】不存在!", branchNo.Trim());
                return false;
            }
            //检查仓库是否关闭
            if (_branchSrv.CheckIsClose(branchModel))
            {
                msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", branchModel.branch_no);
                return false;
            }
            //检查是否是试用品仓库
            if (_branchSrv.CheckIsSampleBranch(branchModel))
            {
                msg = string.Format("仓库【{0}】是试用品仓库，禁止发生业务!", branchModel.branch_no);
                return false;
            }

            // These values come from the logged-in session, so the result for the same warehouse
            // can differ between operators.
            string loginBranchNo = GlobalContext.Gvar.LoginBranchNo;//登录的仓库编号
            bool isAreaOper = GlobalContext.Gvar.IsAreaOper;//是否是地区操作员
            string cBranchAearNo = GlobalContext.Gvar.CBranchAearNo;//当前仓库所属的大区编号

            //判断被访问的仓库交易方式必须为直营
            if (branchModel.trade_type != "5")
            {
                msg = string.Format("仓库【{0}】不存在或没有权限！", branchNo);
                return false;
            }

            // An area operator with a known area number is judged only by the class-number prefix;
            // everyone else goes through the header rules below.
            if (isAreaOper && !string.IsNullOrEmpty(cBranchAearNo))
            {
                // For an area operator, the warehouse's class number must begin with the
                // operator's area number. A class number shorter than the area number is
                // refused.
                if (branchModel.branch_clsno.Trim().Length < cBranchAearNo.Trim().Length || branchModel.branch_clsno.Trim().Substring(0, cBranchAearNo.Trim().Length) != cBranchAearNo.Trim())
                {
                    msg = string.Format("仓库【{0}】不存在或没有权限！", branchNo);
                    return false;
                }

            }
            else
            {
                // Finds rows for this warehouse whose branch_header equals the first four
                // characters of the login branch, then looks for trade_type "1" branches whose
                // first four characters match those headers.
                var query = _rep.t_bd_branch_info.Where(h => (h.branch_no == branchNo && h.branch_header == loginBranchNo.Substring(0, 4)));//获取当前仓库的前4位 必须等于当前登录的机构编号的前4位
                var dbBranchHeader = query.Select(h => new { branch_header = h.branch_header }).ToList();
                var branchHeaders = dbBranchHeader.Select(c => c.branch_header);

                var query1 = from h in _rep.t_bd_branch_info
                             where (branchHeaders.Contains(h.branch_no.Substring(0, 4)) && h.trade_type == "1")
                             select h;
                var dbBranchNoList = query1.Select(h => new { branch_no = h.branch_no }).ToList();

                // If such a branch exists and the login does not begin with "0000", access is
                // granted. A "0000" login is always granted here. Otherwise the warehouse must
                // share the login's first four characters. For example, login "0102…" and
                // warehouse "0103…" with no match found is refused.
                if (dbBranchNoList.Count <= 0 || loginBranchNo.Substring(0, 4) == "0000")
                {
                    if (loginBranchNo.Substring(0, 4) != "0000")
                    {
                        if (!branchNo.StartsWith(loginBranchNo.Substring(0, 4)))
                        {
                            msg = string.Format("仓库【{0}】不存在或没有权限！", branchNo);
                            return false;
                        }
                    }
                }

            }
            return true;
        }


        /// <summary>
        /// 检查仓库
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckStock(t_im_sheet_master master, ref string msg)
        {
            // An empty or null branch number stops here, before any lookup.
            string branchNo = master.branch_no;

            if (string.IsNullOrEmpty(branchNo))
            {
                msg = "仓库编码为空!";
                return false;
            }

            if (!checkBranchStock(branchNo, ref msg))
                return false;

            return true;
        }

        /// <summary>
        /// 检查经手人
        /// </summary>
        /// <param name="manNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckOrderMan(string manNo, ref string msg)
        {
            // A blank or null handler is allowed.
            if (manNo == null || string.IsNullOrEmpty(manNo.Trim()))
            {
                return true;
            }

            // The trimmed number is used both for the lookup and in the messages.
            var model = _operSrv.GetOperator(manNo.Trim());

            if (model == null)
            {
                msg = string.Format("经手人【{0}】不存在!", manNo.Trim());
                return false;
            }

            if (_operSrv.CheckIsBlockUp(model))
            {
                msg = string.Format("经手人【{0}】已停用！", manNo.Trim());
                return false;
            }

            return true;
        }
        /// <summary>
        /// 检查付款日期
        /// </summary>
        /// <param name="date"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckPayDate(DateTime date, ref string msg)
        {
            DateTime payDate = date.Date;
            if (payDate.CompareTo(DateTime.Now.Date) < 0)
            {
                msg = "付款日期不能早于当前日期！";
                return false;
            }
            return true;
        }
        /// <summary>
        /// For each detail item with combine_sta "1", loads its components and rejects the sheet at
        /// the first component that breaks a rule. A bundle with no components is itself an error.
        /// </summary>
        private bool ValidateForCombineSta(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err)
        {
            List<string> itemNos = details.Select(c => c.item_no).ToList();
            var combineItem = _rep.t_bd_item_info
                .Where(r => itemNos.Contains(r.item_no))
                .Where(i => i.combine_sta == "1")
                .ToList();

            if (combineItem != null && combineItem.Count() > 0)
            {
                foreach (var item in combineItem)
                {
                    // Each component row carries its item info, its quantity with null read as 0,
                    // and the sale_flag from the branch price whose branch_no equals the first
                    // four characters of the master's branch.
                    var query = _rep.t_bd_item_combsplit
                       .Join(_rep.t_bd_item_info,
                       c => c.item_no,
                       i => i.item_no,
                       (c, i) => new { c, i })
                       .Where(t => t.c.comb_item_no == item.item_no)
                       .Select(c => new PODetailInfo
                       {
                           combsplit = c.i,
                           item_qty = (decimal)(c.c.item_qty == null ? 0 : c.c.item_qty),
                           sale_flag = _rep.t_pc_branch_price.Where(
                            b => b.item_no == c.i.item_no &&
                                 b.branch_no == master.branch_no.Substring(0, 4)
                            ).Select(b => b.sale_flag).FirstOrDefault()
                       }
                   );

                    var combitemlist = query.ToList();

                    if (combitemlist != null && combitemlist.Count > 0)
                    {
                        // When the main-supplier setting is on, every component's main_supcust
                        // must equal the sheet's trimmed supcust_no.
                        bool mainsupply = _poSetSrv.UseMainSupply();

                        for (int j = 0; j < combitemlist.Count; j++)
                        {

                            if (combitemlist[j].item_qty == 0)
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]数量不能为0!", item.item_no, combitemlist[j].combsplit.item_no);
                                return false;
                            }

                            if (!combitemlist[j].combsplit.status.Equals("1"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不允许采购!", item.item_no, combitemlist[j].combsplit.item_no);
                                return false;

                            }
                            if (!combitemlist[j].combsplit.item_stock.Equals("1"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不管理库存!", item.item_no, combitemlist[j].combsplit.item_no);
                                return false;
                            }
                            if (mainsupply && !string.Equals(combitemlist[j].combsplit.main_supcust, master.supcust_no.Trim()))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]的主供应商与选择的供应商不一致!", item.item_no, combitemlist[j].combsplit.item_no);
                                return false;
                            }
                            //捆绑商品的成分商品不能为淘汰
                            var sale = "0";
                            if (master.branch_no.Substring(0, 4) == "0000")
                            {
                                sale = combitemlist[j].combsplit.sale_flag;
                            }
                            else
                            {
                                sale = (combitemlist[j].sale_flag == null) ? "0" : combitemlist[j].sale_flag;
                            }
                            // Flags "3" and "2" are rejected with different messages, and "3" is
                            // tested first.
                            if (sale.Equals("3"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]是停购商品!", item.item_no, combitemlist[j].combsplit.item_no);
                                return false;
                            }
                            if (sale.Equals("2"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]是淘汰商品!", item.item_no, combitemlist[j].combsplit.item_no);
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
            }

            return true;
        }

        /// <summary>
        /// Looks for branch price rows flagged "2" whose branch shares the master branch's first
        /// four characters and whose item is on the sheet. One match is enough to fail.
        /// </summary>
        private bool ValidateIsOrNotOutItems(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err)
        {
            string s;
            List<string> itemNos = details.Select(c => c.item_no).ToList();
            var query = _rep.t_pc_branch_price.Where(c => c.sale_flag == "2" && c.branch_no.Substring(0, 4) == master.branch_no.Substring(0, 4) && itemNos.Contains(c.item_no));
            if (query.Count() > 0)
            {
                s = "";
                var list = query.ToList();
                for (int i = 0; i < list.Count; i++)
                {
                    // Each matching price row adds its item number, so an item priced in several
                    // branches under the same prefix appears more than once. For example, rows for
                    // A and B give "A,B" after the trailing comma is trimmed.
                    s = s + list[i].item_no + ",";
                }
                // The message is appended to whatever err already holds, not assigned.
                err = err + "存在淘汰商品（货号：" + s.TrimEnd(new char[]
					{
						','
					}) + "），不能保存";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Carries one bundle component for ValidateForCombineSta: its item info, its branch-level
        /// sale_flag and its quantity in the bundle.
        /// </summary>
        private class PODetailInfo
        {
            public t_bd_item_info combsplit;
            public string sale_flag;
            public decimal item_qty = 0;
        }
    }
}
