/*
 * Validates stock-transfer sheets (a master with detail lines) before a new save, an update save,
 * an approval or a batch input of lines. Each save or approve path runs the same chain in order:
 * master checks (both warehouses and the handler), then bundled-item component checks, then a
 * stock-shortage check, and only if all pass does it defer to the base validator. Each step stops
 * at the first failure and reports through the ref error string. Per-line shortage errors go into
 * a DetailErrors collection that the caller can supply. Settings read from the purchase-order
 * settings service decide how strict the shortage check is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Stm.Contract;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
namespace JalviNo.CalteNo.Domain.Stm.Implement
{
    /// <summary>
    /// 出入库单验证
    /// </summary>
    public class IOValidator : BaseBusinessValidator<t_im_sheet_master, t_im_sheet_detail>, IIOValidator
    {
        ISupplyService _supSrv = new SupplyService();
        IOperService _operSrv = new OperService();

        IBranchService _branchSrv = new BranchService();
        /// <summary>
        /// Settings source for the shortage prompt mode, the head-office-only restriction, batch
        /// tracking and the main-supplier rule used by the checks below.
        /// </summary>
        IPOSetting _poSetSrv = new POSetting();
        ISysSettingService _sysSet;
        public IOValidator()
        {
            // The system setting service is used only by checkBranchStock, to read the
            // isPDorZCbyHead flag.
            _sysSet = new SysSettingService();
        }
        /// <summary>
        /// The three overloads without a DetailErrors argument pass a fresh instance to the full
        /// overloads, so the per-line shortage errors gathered there never reach their caller; only
        /// err carries the outcome.
        /// </summary>
        public override bool ValidateBeforeNewSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            return ValidateBeforeNewSave(master, details, ref err, focus, new DetailErrors());
            
        }
        public override bool ValidateBeforeUpdateSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, IList<t_im_sheet_detail> addedDetails, IList<t_im_sheet_detail> updatedDetails, IList<t_im_sheet_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            return ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus, new DetailErrors());

        }
        public override bool ValidateBeforeApprove(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            return ValidateBeforeApprove(master, details, ref err, focus, new DetailErrors());           
        }

        /// <summary>
        /// The order matters: ValidateMaster returns before the component or stock queries run, so
        /// those queries never see a sheet whose warehouses are missing, equal or not permitted.
        /// </summary>
        public override bool ValidateBeforeNewSave (t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus, DetailErrors detailErrors)
        {
            if(!ValidateMaster(master,ref err))
            {
                return false;
            }

            //validate for combine goods, can't send combine goods when validate combine goods' split goods, cause combine goods change nobody relevant
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }

            // This step can set err and still return true (warning mode), in which case the base
            // validation runs with err already holding the shortage text.
            if (!ValidateWhenStockZero(master, details, ref err, detailErrors))
            {
                return false;
            }
            return base.ValidateBeforeNewSave(master, details, ref err, focus);
        }
        /// <summary>
        /// Runs the same chain as the new-save path; the added, updated and deleted lists are used
        /// only by the base validator, and the stock check uses the full details list.
        /// </summary>
        public override bool ValidateBeforeUpdateSave  (t_im_sheet_master master, IList<t_im_sheet_detail> details, IList<t_im_sheet_detail> addedDetails, IList<t_im_sheet_detail> updatedDetails, IList<t_im_sheet_detail> deletedDetails, ref string err, FocusHelper focus, DetailErrors detailErrors)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            //validate for combine goods, can't send combine goods when validate combine goods' split goods, cause combine goods change nobody relevant
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }

            if (!ValidateWhenStockZero(master, details, ref err, detailErrors))
            {
                return false;
            }
            return base.ValidateBeforeUpdateSave( master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
        }
        /// <summary>
        /// Runs the same chain as the other save paths before approval, so a sheet that passed at
        /// save time is checked again against the stock as it stands now.
        /// </summary>
        public override bool ValidateBeforeApprove  (t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus, DetailErrors detailErrors)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            //validate for combine goods, can't send combine goods when validate combine goods' split goods, cause combine goods change nobody relevant
            if(!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }

            if (!ValidateWhenStockZero(master, details, ref err, detailErrors))
            {
                return false;
            }
            return base.ValidateBeforeApprove(master, details, ref err, focus);
        }
        /// <summary>
        /// 验证是否自动置0
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <param name="detailErrors"></param>
        /// <returns></returns>
        protected virtual bool ValidateWhenStockZero (t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, DetailErrors detailErrors)
        {
            // The detail list is replaced by one summed line per item and barcode pair. For
            // example, two lines for item A with barcode B and quantities 3 and 4 become a single
            // line of 7, which is then compared with the stock as one amount.
            string branch_no = master.branch_no;
            // Lines of the same item (and batch) are added up, so together they are compared
            // with the stock.
            details = details.GroupBy(d => new { d.item_no, d.item_barcode }).Select(g => new t_im_sheet_detail { item_no = g.Key.item_no, item_barcode = g.Key.item_barcode, real_qty = g.Sum(d => d.real_qty) }).ToList();
            //获取提示库存不足的样式 0：不提示 1：提示但可以保存 2：提示且不允许保存
            string promptZero = _poSetSrv.PromptZero();
            //如果不是不提示
            if (promptZero != "0")
            {
                // sb builds one line per short item, followed by a closing message; isErr records
                // whether any line was short.
                StringBuilder sb = new StringBuilder();//错误信息
                bool isErr = false;

                //使用的商品批次的参数设置
                if (_poSetSrv.ItemBatch())
                {
                    //如果是门店，取出门店的所有库存，把所有组合串出来，在循环每个商品进行比较
                    var branch_item_pc_compare = details.SelectMany(d=>_rep.t_bd_item_info.Where(k => k.stock_type != "P" && k.item_no == d.item_no), (d, i) => new { d, i })
                                    .GroupJoin(_rep.t_im_branch_stock.Where(t => t.branch_no == branch_no), a => a.d.item_no, s => s.item_no, (a, tempS) => new { a, tempS })
                                    .SelectMany(sy => sy.tempS.DefaultIfEmpty(), (sy, s1) => new { sy, s1 }).Where(a => (a.sy.a.d.real_qty ?? 0) > (a.s1 != null ? (a.s1.stock_qty ?? 0) : 0))
                                    .Select(a => new { item_no = a.sy.a.d.item_no, item_pc_no = "", qty = a.sy.a.d.real_qty ?? 0, stockqty = a.s1 != null ? (a.s1.stock_qty ?? 0) : 0, isPc = false })
                        .Union(
                        details.SelectMany(d => _rep.t_bd_item_info.Where(k => k.stock_type == "P" && k.item_no == d.item_no), (d, i) => new { d, i })
                                    .GroupJoin(_rep.t_im_barcode_stock.Where(t => t.branch_no == branch_no), a => new { itemno = a.d.item_no, docno = a.d.item_barcode }, s => new { itemno = s.item_no.Trim(), docno = s.item_barcode.Trim() }, (a, tempS) => new { a, tempS })
                                    .SelectMany(sy => sy.tempS.DefaultIfEmpty(), (sy, s1) => new { sy, s1 }).Where(a => (a.sy.a.d.real_qty ?? 0) > (a.s1 != null ? (a.s1.stock_qty ?? 0) : 0))
                                    .Select(a => new { item_no = a.sy.a.d.item_no, item_pc_no = a.sy.a.d.item_barcode, qty = a.sy.a.d.real_qty ?? 0, stockqty = a.s1 != null ? (a.s1.stock_qty ?? 0) : 0, isPc = true })
                            );

                    //遍历
                    foreach (var item in branch_item_pc_compare)
                    {
                        // A line whose quantity is 0 or negative is never reported. It can still
                        // pass the earlier filter when the stock is negative, such as a quantity
                        // of 0 against a stock of -5.
                        if (item.qty > 0)
                        {
                            sb.Append("商品[" + item.item_no + "]");
                            if (item.isPc)
                            {
                                sb.Append("批次[" + item.item_pc_no + "]");
                            }
                            sb.Append("\r\n");
                            // Non-batch items carry an empty batch value here, so their detail
                            // error is keyed by item only in effect.
                            detailErrors.AddDetailError(item.item_no, item.item_pc_no, "库存不足！");
                            isErr = true;
                        }
                    }
                }
                else
                {
                    // Without batch tracking, each summed line is compared with every
                    // t_im_branch_stock row for its item in this branch, and a missing row counts
                    // as 0. Lines for one item with different barcodes stay separate, so each is
                    // measured against the whole item stock.
                    var item_compare = details.GroupJoin(_rep.t_im_branch_stock.Where(t => t.branch_no == branch_no), d => d.item_no, s => s.item_no, (d, tempS) => new { d, tempS })
                                   .SelectMany(tf => tf.tempS.DefaultIfEmpty(), (tf, s1) => new { tf, s1 }).Where(a => (a.tf.d.real_qty ?? 0) > (a.s1 != null ? (a.s1.stock_qty ?? 0) : 0))
                                   .Select(a => new { item_no = a.tf.d.item_no, qty = a.tf.d.real_qty });

                    foreach (var item in item_compare)
                    {
                        if (item.qty > 0)
                        {
                            sb.Append("商品[" + item.item_no + "]");
                            sb.Append("\r\n");
                            detailErrors.AddDetailError(item.item_no,  "库存不足！");
                            isErr = true;
                        }
                    }
                }
                // Outcome by setting: "1" sets err but accepts the sheet; "2" rejects it, except
                // when the head-office-only option is "1", where only branches starting with
                // "0000" are rejected. Any other value also leaves err set and returns true.
                if (isErr)
                {
                    sb.Append("库存不足！");
                    err = sb.ToString();
                    if (promptZero == "1")
                    {
                        //检查该单据的明细的商品的库存量是否大于等于要减少的数量.提示但可以保存 
                        return true;
                    }
                    else if (promptZero == "2")
                        //如果库存不足，不允许出库
                        if (_poSetSrv.PromptZeroOnlyHQ() == "1")
                        {
                            // When the head-office-only option is "1" and the branch prefix is not
                            // "0000", no branch of this condition returns, so execution reaches
                            // the final return true with err still set.
                            if (branch_no.Substring(0, 4) == "0000")
                            {
                                //检查该单据的明细的商品的库存量是否大于等于要减少的数量.提示但不可以保存 
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                }
            }
            return true;
        }
        /// <summary>
        /// Runs both checks and joins their messages line by line, so one call can report a
        /// warehouse problem and a handler problem together.
        /// </summary>
        public override bool ValidateMaster(t_im_sheet_master model, ref string msg)
        {
            StringBuilder strBud = new StringBuilder();
            // message is shared by both checks. CheckOrderMan leaves it untouched when it
            // succeeds, and a text is appended only when the matching check fails.
            string message = "";
            //检查仓库
            if (!CheckStock(model, ref message))
            {
                strBud.AppendLine(message);
            }
            if (!CheckOrderMan(model.order_man, ref message))
            {
                strBud.AppendLine(message);
            }

            if (strBud.Length > 0)
            {
                msg = strBud.ToString();
                return false;
            }

          
            return true;
        }

        /// <summary>
        /// Takes branchNo and dBranchNo from the parameter dictionary, using "" when a key is
        /// absent. Each value then goes through the same per-warehouse checks as a saved sheet,
        /// with the transfer-out warehouse checked before the transfer-in one.
        /// </summary>
        public override bool ValidateBeforeBatchInputDetails(Dictionary<string, object> param, ref string err)
        {
            // The dynamic cast converts the object value to string at run time, so a non-string
            // value under this key fails at run time rather than at compile time.
            string branchNo = (dynamic)(param.ContainsKey("branchNo") ? param["branchNo"] : "");

            string d_branchNo  = (dynamic)(param.ContainsKey("dBranchNo") ? param["dBranchNo"] : "");

            if (!checkBranchStock(branchNo, true, ref err))
            {
                return false;
            }
            if (!checkBranchStock(d_branchNo, false, ref err))
            {
                return false;
            }

            if (!base.ValidateBeforeBatchInputDetails(param, ref err))
            {
                return false;
            }
            return true;
        }
        #region 私有方法
        /// <summary>
        /// 检验 库存
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="isBranchNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool checkBranchStock(string branchNo, bool isBranchNo, ref string msg)
        {
            // Rejects the warehouse, in this order, when it does not exist, is closed, is a sample
            // warehouse, or lies outside what the logged-in user may see. isBranchNo only selects
            // whether messages name the transfer-out or the transfer-in warehouse.
            t_bd_branch_info branch = _branchSrv.GetBranch(branchNo.Trim());
            string txt = "调出仓库";
            if (!isBranchNo)
            {
                txt = "调入仓库";
            }
            if (branch == null)
            {
                msg = string.Format("{0}【{1}】不存在!", txt, branchNo.Trim());
                return false;
            }
            if (_branchSrv.CheckIsClose(branch))
            {
                msg = string.Format("{0}【{1}】已关闭，禁止发生业务!", txt, branch.branch_no);
                return false;
            }
            if (_branchSrv.CheckIsSampleBranch(branch))
            {
                msg = string.Format("{0}【{1}】是试用品仓库，禁止发生业务!", txt, branch.branch_no);
                return false;
            }
            // The login branch and area-permission values come from the global session context,
            // not from the sheet being validated.
            string mLoginBranch = JalviNo.CalteNo.PublicComponent.GlobalContext.Gvar.LoginBranchNo;//登录门店
            bool bIsAreaOper = JalviNo.CalteNo.PublicComponent.GlobalContext.Gvar.IsAreaOper;//领地权限
            string mBranchAear = JalviNo.CalteNo.PublicComponent.GlobalContext.Gvar.CBranchAearNo;//领地权限

            if (bIsAreaOper && !string.IsNullOrEmpty(mBranchAear))
            {
                // With area permission, the warehouse class code must start with the user's area
                // code. For example, area "01" accepts class "0102" and rejects "0201" or the
                // shorter "0".
                if (branch.branch_clsno.Trim().Length < mBranchAear.Trim().Length || branch.branch_clsno.Trim().Substring(0, mBranchAear.Trim().Length) != mBranchAear.Trim())
                {
                    msg = string.Format("{0}【{1}】不存在或没有权限！", txt, branch.branch_no);
                    return false;
                }
            }
            else
            {
                // Without area permission, the warehouse must share the first four characters of
                // the login branch. The only exemption is a login at "0000" while isPDorZCbyHead
                // is "1". For example, login "0001" accepts "000102" and rejects "000201".
                bool IsPDorZCbyHead = _sysSet.GetSystemValByVarId("isPDorZCbyHead", "0", true) == "1";//判断门店是否可以盘点总部仓库的账面参数设置
                //默认情况下，只显示登录门店仓库
                if (mLoginBranch != "0000" || !IsPDorZCbyHead) //如果门店不是登录门店.当是总部且设置为可以盘点总部仓库的账面.不走该过滤
                    if (!branch.branch_no.StartsWith(mLoginBranch.Substring(0, 4)))
                    {
                        msg = string.Format("{0}【{1}】不存在或没有权限！", txt, branch.branch_no);
                        return false;
                    }
            }
            return true;
        }
        /// <summary>
        /// 检查仓库是否合法
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckStock(t_im_sheet_master master, ref string msg)
        {
            // Cheap string checks run before the service lookups. Both codes must be present, both
            // must share the same four-character store prefix, and they must differ.
            string branchNo = master.branch_no;
            string branchdno = master.d_branch_no;
            if (string.IsNullOrEmpty(branchNo))
            {
                msg = "调出仓库编码为空!";
                return false;
            }
            if (string.IsNullOrEmpty(branchdno))
            {
                msg = "调入仓库编码为空!";
                return false;
            }

            // The prefix rule applies only when both codes have at least four characters. For
            // example, "000101" and "000201" fail here, while "000101" and "000102" pass on to the
            // next check.
            if (branchNo.Length >= 4 && branchdno.Length >= 4)
            {
                if (!branchNo.Substring(0, 4).Trim().Equals(branchdno.Substring(0, 4).Trim()))
                {
                    msg = "不同门店下仓库不能调转!";
                    return false;
                }
            }

            // Equality is tested after trimming, so "0001 " and "0001" count as the same
            // warehouse.
            if (branchNo.Trim().Equals(branchdno.Trim()))
            {
                msg = "调出仓库和调入仓库不能相同!";
                return false;
            }




            // Only after the pairwise rules pass is each warehouse looked up and
            // permission-checked, with the transfer-out warehouse checked first.
            if (!checkBranchStock(branchNo, true, ref msg))
            {
                return false;
            }
            if (!checkBranchStock(branchdno, false, ref msg))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 检查经手人是否存在且可用
        /// </summary>
        /// <param name="manNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckOrderMan(string manNo, ref string msg)
        {
            // A handler is optional: null, empty or whitespace passes without any lookup.
            if (manNo == null || string.IsNullOrEmpty(manNo.Trim()))
            {
                return true;
            }
            t_sys_operator oper = _operSrv.GetOperator(manNo.Trim());
            if (oper == null)
            {
                msg = string.Format("经手人【{0}】不存在!", manNo.Trim());
                return false;
            }
            if (_operSrv.CheckIsBlockUp(oper))
            {
                msg = string.Format("经手人【{0}】已停用！", manNo.Trim());
                return false;
            }
            return true;
        }
        private bool CheckPayDate(DateTime date, ref string msg)
        {
            DateTime val_date = date.Date;
            if (val_date.CompareTo(DateTime.Now.Date) < 0)
            {
                msg = "付款日期不能早于当前日期！";
                return false;
            }
            return true;
        }
        /// <summary>
        /// Checks every detail item flagged as bundled (combine_sta "1") against its component
        /// definitions and fails on the first problem. A bundled item with no components fails.
        /// Each component must have a nonzero quantity, status "1" and stock-managed "1". It must
        /// match the sheet's supplier when the main-supplier rule is on, and its sale flag must not
        /// be "2" or "3".
        /// </summary>
        private bool ValidateForCombineSta(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err)
        {
            // The item numbers become a list so the Contains filter can be used in the repository
            // query.
            var itemNos = details.Select(c => c.item_no).ToList();
            var itemInfo = from r in _rep.t_bd_item_info
                           where itemNos.Contains(r.item_no)
                           where r.combine_sta == "1"
                           select new { r.item_no };
            var ItemList = itemInfo.ToList();
            if (ItemList != null && ItemList.Count() > 0)
            {
                // The main-supplier setting is read once, before the loop, rather than once per
                // component.
                bool supply = _poSetSrv.UseMainSupply();

                foreach (var item in ItemList)
                {
                    //exists splits goods?
                    var query = from c in _rep.t_bd_item_combsplit
                                join i in _rep.t_bd_item_info on c.item_no equals i.item_no
                                where c.comb_item_no == item.item_no//组合商品编号
                                select new PODetailInfo()
                                {
                                    // sale_flag is the first matching value from t_pc_branch_price
                                    // for this component at the store given by the first four
                                    // characters of the sheet's branch, or null when no price row
                                    // exists.
                                    combsplit = i,
                                    item_qty = c.item_qty == null ? 0 : (decimal)c.item_qty,//组合商品的分拆商品数量
                                    sale_flag = (from sc in _rep.t_pc_branch_price where sc.item_no == i.item_no && sc.branch_no == master.branch_no.Substring(0, 4) select sc.sale_flag).FirstOrDefault()
                                };

                    var combsplitinfolist = query.ToList();
                    if (combsplitinfolist != null && combsplitinfolist.Count > 0)
                    {
                        for (int c = 0; c < combsplitinfolist.Count; c++)
                        {
                            string status = "0";

                            if (combsplitinfolist[c].item_qty == 0)
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]数量不能为0!", item.item_no, combsplitinfolist[c].combsplit.item_no);
                                return false;
                            }
                            if (!combsplitinfolist[c].combsplit.status.Equals("1"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不允许采购!", item.item_no, combsplitinfolist[c].combsplit.item_no);
                                return false;
                            }
                            if (!combsplitinfolist[c].combsplit.item_stock.Equals("1"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不管理库存!", item.item_no, combsplitinfolist[c].combsplit.item_no);
                                return false;
                            }
                            if (supply)
                            {
                                // A null main supplier or sheet supplier is compared as "", and
                                // only the sheet's supplier is trimmed.
                                if (!string.Equals(combsplitinfolist[c].combsplit.main_supcust ?? "", (master.supcust_no ?? "").Trim()))
                                {
                                    err = string.Format("捆绑商品[{0}]的成分商品[{1}]的主供应商与选择的供应商不一致!", item.item_no, combsplitinfolist[c].combsplit.item_no);
                                    return false;
                                }
                            }

                            // Head-office sheets (prefix "0000") use the item's own sale flag.
                            // Other stores use the branch price flag, treating a missing one as
                            // "0", which passes both checks below.
                            if (master.branch_no.Substring(0, 4) == "0000")
                            {
                                status = combsplitinfolist[c].combsplit.sale_flag;
                            }
                            else
                            {
                                status = combsplitinfolist[c].sale_flag == null ? "0" : combsplitinfolist[c].sale_flag;
                            }
                            if (status.Equals("3"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]是停购商品!", item.item_no, combsplitinfolist[c].combsplit.item_no);
                                return false;
                            }
                            if (status.Equals("2"))
                            {

                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]是淘汰商品!", item.item_no, combsplitinfolist[c].combsplit.item_no);
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // A bundled item with no rows in t_bd_item_combsplit is rejected outright.
                        err = string.Format("商品[{0}]是捆绑商品,需要定义成分商品!", item.item_no);
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Holds one component row together with its quantity, where a null quantity becomes 0, and
        /// the sale flag from the store's price row.
        /// </summary>
        private class PODetailInfo
        {
            public t_bd_item_info combsplit;
            public string sale_flag;
            public decimal item_qty;
        }
    }
}
