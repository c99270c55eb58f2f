/*
 * Checks a combine/split stock sheet, made of a master row and its component detail lines, before
 * it is saved as new, saved as an update, or approved. The three entry points run the same chain
 * in a fixed order: master checks, detail checks, bundled-component checks, then stock
 * sufficiency. They stop at the first failure and hand its message back through the ref err
 * argument before deferring to the base validator. Lookups go through one repository and service
 * objects held per validator instance, and system settings read through _sys switch whole checks
 * on or off or change how strict they are.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Stm.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Extension;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;

namespace JalviNo.CalteNo.Domain.Stm.Implement
{
    /// <summary>
    /// Validation is purely read-only; every rule looks up master data or stock through _rep and
    /// reports failure as a false return plus a text message, never by throwing, except where a
    /// query or a null reference fails outside ValidateItemStockQty's try block.
    /// </summary>
    public class CSValidator : BaseSheetValidator<t_im_comb_split_master, t_im_comb_split_detail>, ICSValidator
    {
        /// <summary>
        /// 保存的时候执行
        /// </summary>
        public override bool ValidateBeforeNewSave(t_im_comb_split_master master, IList<t_im_comb_split_detail> details, ref string err, FocusHelper focus)
        {
            // The order matters for the caller: only the first failing stage's message reaches
            // err, and the base class check runs only when all four stages pass.
            if (!ValidateMaster(master, ref err))//保存前,验证单据信息   
            {
                return false;
            }
            if (!ValidateDetails(details, master, ref err))//保存前,验证单据明细信息
            {
                return false;
            }
            if (!ValidateForCombineSta(master, details, ref err))//保存前,验证捆绑商品.
            {
                return false;
            }
            if (!ValidateItemStockQty(master, details, ref err))//保存前,验证商品库存是否为负库存.
            {
                return false;
            }
            return base.ValidateBeforeNewSave(master, details, ref err, focus);
        }

        /// <summary>
        /// Runs the same four stages as a new save over the full current detail list; the added,
        /// updated and deleted subsets are only passed on to the base class, so a change set is
        /// judged by its end state.
        /// </summary>
        public override bool ValidateBeforeUpdateSave(t_im_comb_split_master master, IList<t_im_comb_split_detail> details, IList<t_im_comb_split_detail> addedDetails, IList<t_im_comb_split_detail> updatedDetails, IList<t_im_comb_split_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))//保存前,验证单据信息   
            {
                return false;
            }
            if (!ValidateDetails(details, master, ref err))//保存前,验证单据明细信息
            {
                return false;
            }
            if (!ValidateForCombineSta(master, details, ref err))//保存前,验证捆绑商品.
            {
                return false;
            }
            if (!ValidateItemStockQty(master, details, ref err))//保存前,验证商品库存是否为负库存.
            {
                return false;
            }
            return base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
        }
        /// <summary>
        /// Approval repeats the save-time chain unchanged, so stock and master data are re-checked
        /// at approval time against whatever they are then, not against their values when the sheet
        /// was saved.
        /// </summary>
        public override bool ValidateBeforeApprove(t_im_comb_split_master master, IList<t_im_comb_split_detail> details, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))//保存前,验证单据信息   
            {
                return false;
            }
            if (!ValidateDetails(details, master, ref err))//保存前,验证单据明细信息
            {
                return false;
            }
            if (!ValidateForCombineSta(master, details, ref err))//保存前,验证捆绑商品.
            {
                return false;
            }
            if (!ValidateItemStockQty(master, details, ref err))//保存前,验证商品库存是否为负库存.
            {
                return false;
            }
            return base.ValidateBeforeApprove(master, details, ref err, focus);
        }

        /// <summary>
        /// Unlike the other stages this one does not stop early: the branch, batch and consignment
        /// checks all run and each failure adds one line, so a sheet failing two of them reports
        /// both in msg.
        /// </summary>
        public override bool ValidateMaster(t_im_comb_split_master model, ref string msg)
        {
            StringBuilder sb = new StringBuilder();
            // One scratch string is shared by the three checks; a check only writes to it when it
            // fails, and the result is appended immediately, so a stale value is never appended by
            // a later passing check.
            string err = "";
            if (!CheckStock(model, ref err)) { sb.AppendLine(err); }
            if (!CheckBarCode(model, ref err)) { sb.AppendLine(err); }
            if (!CheckDxMaster(model, ref err)) { sb.AppendLine(err); }
            if (sb.Length > 0)
            {
                msg = sb.ToString();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Checks run in a fixed order and return on the first failure: eliminated components, then
        /// (for "+" sheets) missing batches, then the match between detail lines and the combined
        /// item's recipe in t_bd_item_combsplit, then consignment items.
        /// </summary>
        public bool ValidateDetails(IList<t_im_comb_split_detail> details, t_im_comb_split_master master, ref string err)
        {
            // Kept as a deferred sequence so the Contains calls below use the detail item numbers
            // inside each repository query.
            var itemNos = details.Select(c => c.item_no);
            #region 检查明细商品是否被淘汰
            //检查明细商品是否被淘汰
            var q = _rep.t_bd_item_info.Where(i => i.sale_flag == "2" && itemNos.Contains(i.item_no))
                                                          .Select(i => new
                                                          {
                                                              item_no = i.item_no
                                                          });
            var list = q.ToList();
            // Any detail item whose master sale_flag is "2" fails the sheet; all such item numbers
            // are listed, comma separated, in one message.
            if (list != null && list.Count > 0)
            {
                string saleFlag = string.Empty;
                foreach (var l in list)
                {
                    saleFlag = saleFlag + l.item_no + ",";
                }
                if (!string.IsNullOrEmpty(saleFlag))
                {
                    err = "成分商品[" + saleFlag.TrimEnd(',') + "]已被淘汰,不允许进行组合拆分！";
                    return false;
                }
            }
            #endregion
            // The batch check applies only to "+" sheets, where the detail lines are the ones
            // drawing on existing stock.
            if (master.db_no == "+")
            {
                #region 检查明细商品对应的批次是否存在
                //检查明细商品对应的批次是否存在
                var q1 = _rep.t_im_barcode_stock.Where(t => t.branch_no == master.branch_no.Trim()
                                                          && itemNos.Contains(t.item_no))
                                                          .Select(t => new
                                                          {
                                                              item_no = t.item_no,
                                                              item_barcode = t.item_barcode,
                                                          });
                var list_1 = q1.ToList();
                // Batch rows are matched on both item and barcode; when the branch has no batch
                // rows at all for these items the whole check is skipped and nothing is reported.
                if (list_1 != null && list_1.Count > 0)
                {
                    string saleFlag = string.Empty;
                    string barcode = string.Empty;
                    // Each detail line whose item/barcode pair has no row at the master branch
                    // adds its item and barcode to two parallel lists, so the Nth item in the
                    // message belongs with the Nth barcode.
                    foreach (var item in details)
                    {
                        var qty_1 = list_1.FindAll(c => c.item_no == item.item_no && c.item_barcode == item.item_barcode);
                        if (qty_1 == null || qty_1.Count == 0)
                        {
                            saleFlag = saleFlag + item.item_no + ",";
                            barcode = barcode + item.item_barcode + ",";
                        }
                    }
                    if (!string.IsNullOrEmpty(saleFlag))
                    {
                        err = "成分商品[" + saleFlag.TrimEnd(',') + "]对应的批次[" + barcode.TrimEnd(',') + "]不存在,请注意!";
                        return false;
                    }
                }
                #endregion
            }
            #region 检查明细和组合商品对应
            //检查明细和组合商品对应
            var q2 = _rep.t_bd_item_combsplit.Where(d => d.comb_item_no == master.item_no.Trim())
                                                          .Select(d => new
                                                          {
                                                              item_no = d.item_no,
                                                              item_qty = d.item_qty
                                                          });
            // list_2 is the recipe: one row per component of master.item_no with its quantity per
            // unit of the combined item.
            var list_2 = q2.ToList();

            // When TradeVersions is "A", missing components are tolerated and the quantity check
            // below is skipped; extra components are still refused either way.
            var allowOutData = _sys.GetSystemValByVarId("TradeVersions") == "A";
            if (!allowOutData)
            {
                //1、成分商品缺失不允许做组合拆分
                var itemNo_2 = list_2.Select(e => e.item_no).Except(details.Select(e => e.item_no));
                // Recipe items with no detail line at all make the sheet fail, listing every
                // missing component.
                if (itemNo_2 != null)
                {
                    string saleFlag = string.Empty;
                    foreach (var item in itemNo_2)
                    {
                        saleFlag = saleFlag + item + ",";
                    }
                    if (!string.IsNullOrEmpty(saleFlag))
                    {
                        err = "成分商品[" + saleFlag.TrimEnd(',') + "]缺失,不允许进行组合拆分！";
                        return false;
                    }
                }
            }
            //2、多出的成分商品也不允许做组合拆分
            var itemNo_3 = details.Select(e => e.item_no).Except(list_2.Select(e => e.item_no));
            if (itemNo_3 != null)
            {
                string saleFlag = string.Empty;
                foreach (var item in itemNo_3)
                {
                    saleFlag = saleFlag + item + ",";
                }
                if (!string.IsNullOrEmpty(saleFlag))
                {
                    err = "商品[" + saleFlag.TrimEnd(',') + "]不属于组合商品[" + master.item_no.Trim() + "]的成分商品,不允许进行组合拆分！";
                    return false;
                }
            }
            //3、数据完整的前提下检查数量是否一致!
            if (!allowOutData && master.confirmFlag == "0")
            {
                var errItemNos = "";
                foreach (var item in list_2)
                {
                    // Expected quantity is recipe quantity times sheet quantity, compared with the
                    // total of all detail lines for that component. Example: 2 per unit and
                    // master.qty 3 give 6, so lines of 4 and 2 pass while a single line of 5
                    // fails. If either side is null the component is not compared.
                    var qty = item.item_qty * master.qty;
                    var sum = details.Where(e => e.item_no == item.item_no).Sum(e => e.qty);
                    if (qty.HasValue && sum.HasValue && sum != qty)
                    {
                        errItemNos += item.item_no + ",";
                    }
                }
                if (!string.IsNullOrEmpty(errItemNos))
                {
                    // The trailing comma is removed by cutting the last character, giving the same
                    // list format as the TrimEnd calls above.
                    err = "成分商品[" + errItemNos.Substring(0, errItemNos.Length - 1) + "]数量异常,与实际成分商品数量不一致,请注意!confirmFlag=1";
                    return false;
                }
            }
            #endregion
            #region 检查明细商品是否经营方式为代销
            // Consignment detail items are checked last, so their message only appears once every
            // recipe rule has passed.
            if (!CheckDxDetails(details, master, ref err))
            {
                return false;
            }
            #endregion
            return true;
        }

        /// <summary>
        /// 批量录入保存前验证
        /// </summary>
        public bool ValidateBeforeBatchInputDetails(Dictionary<string, object> param, ref string err)
        {
            // Missing keys fall back to an empty string, which then fails the branch lookup with a
            // "does not exist" message instead of throwing on a missing key.
            string branchNo = (dynamic)(param.ContainsKey("branchNo") ? param["branchNo"] : ""); //调出仓库
            string dBranchNo = (dynamic)(param.ContainsKey("dBranchNo") ? param["dBranchNo"] : ""); //调入仓库 
            // The outgoing warehouse is checked before the incoming one, and only the first
            // failure is reported.
            if (!checkBranchStock(branchNo, true, ref err))
            {
                return false;
            }
            if (!checkBranchStock(dBranchNo, false, ref err))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The flag only chooses the wording (outgoing or incoming warehouse); both paths apply the
        /// same existence, closed-branch and sample-branch checks, followed by the shared
        /// operator-permission check.
        /// </summary>
        private bool checkBranchStock(string branchNo, bool isBranchNo, ref string msg)
        {
            // branchNo must not be null here because it is trimmed before the lookup.
            var branch = _branchSrv.GetBranch(branchNo.Trim());//调出仓库
            if (isBranchNo)
            {
                if (branch == null)
                {
                    msg = string.Format("调出仓库【{0}】不存在!", branchNo.Trim());
                    return false;
                }
                //是否关闭的仓库
                if (_branchSrv.CheckIsClose(branch))
                {
                    msg = string.Format("调出仓库【{0}】已关闭，禁止发生业务!", branch.branch_no);
                    return false;

                }
                //判断该仓库是否是试用品仓库
                if (_branchSrv.CheckIsSampleBranch(branch))
                {
                    msg = string.Format("调出仓库【{0}】是试用品仓库，禁止发生业务!", branch.branch_no);
                    return false;
                }
            }
            else
            {
                if (branch == null)
                {
                    msg = string.Format("调入仓库【{0}】不存在!", branchNo.Trim());
                    return false;
                }
                //是否关闭的仓库
                if (_branchSrv.CheckIsClose(branch))
                {
                    msg = string.Format("调入仓库【{0}】已关闭，禁止发生业务!", branch.branch_no);
                    return false;

                }
                //判断该仓库是否是试用品仓库
                if (_branchSrv.CheckIsSampleBranch(branch))
                {
                    msg = string.Format("调入仓库【{0}】是试用品仓库，禁止发生业务!", branch.branch_no);
                    return false;
                }
            }

            #region 检查当前操作人员权限（总部可以操作所有分店，分部不能操作总部）
            // The operator-permission check reads global login state, so its result depends on who
            // is signed in, not on anything in the sheet.
            string loginBranchNo = PublicComponent.GlobalContext.Gvar.LoginBranchNo;//登录分店号编码
            var isAreaOper = PublicComponent.GlobalContext.Gvar.IsAreaOper;//操安区操作权限
            var cBranchAearNo = PublicComponent.GlobalContext.Gvar.CBranchAearNo;//操安区编码
            // An area operator may only use branches whose class number begins with the operator's
            // area code. A branch_clsno shorter than the code is refused.
            if (isAreaOper && !string.IsNullOrEmpty(cBranchAearNo))
            {
                // The length test comes first so that Substring never runs on a class number
                // shorter than the area code. Example: area code "01" accepts "0102" but refuses
                // "02" and "0".
                if (branch.branch_clsno.Trim().Length < cBranchAearNo.Trim().Length || branch.branch_clsno.Trim().Substring(0, cBranchAearNo.Trim().Length) != cBranchAearNo.Trim())
                {
                    msg = string.Format("仓库【{0}】不存在或没有权限！", branch.branch_no);
                    return false;
                }
            }
            else
            {
                // Without area rights, a login branch whose first four characters are "0000" may
                // use any warehouse; any other login may only use warehouses whose number starts
                // with the same four characters, so login "0102…" can use "0102…" but not "0103…".
                if (loginBranchNo.Substring(0, 4) != "0000" && !branch.branch_no.StartsWith(loginBranchNo.Substring(0, 4)))
                {
                    msg = string.Format("仓库【{0}】不存在或没有权限！", branch.branch_no);
                    return false;
                }
            }

            #endregion 检查当前操作人员权限（总部可以操作所有分店，分部不能操作总部）

            return true;
        }
        /// <summary>
        /// Only applies when batch management is switched on and the combined item is a batch item
        /// (stock_type "P"); in every other case the master barcode is not checked at all.
        /// </summary>
        private bool CheckBarCode(t_im_comb_split_master master, ref string msg)
        {
            var itemBarcode = master.item_barcode;
            bool useBatch = _sys.ItemBatch();
            var itemNo = master.item_no.Trim();
            if (useBatch && !string.IsNullOrEmpty(itemNo))
            {
                var q_1 = _rep.t_bd_item_info.Where(t => t.item_no == itemNo)
                                                          .Select(p => new
                                                          {
                                                              stock_type = p.stock_type
                                                          });
                var info = q_1.FirstOrDefault();
                if (info != null && info.stock_type == "P")
                {
                    // For a batch item an empty barcode is refused whatever the sheet direction.
                    if (string.IsNullOrEmpty(itemBarcode))
                    {
                        msg = "组合商品[" + itemNo + "]为批次商品,批次不能为空,请处理！";
                        return false;
                    }
                    var q_2 = _rep.t_im_barcode_stock.Where(t => t.branch_no == master.branch_no.Trim()
                                                          && t.item_no == itemNo
                                                          && t.item_barcode == itemBarcode.Trim())
                                                         .Select(p => new
                                                         {
                                                             item_no = p.item_no,
                                                         });
                    var market_d = q_2.FirstOrDefault();
                    // The batch must already exist at the branch only on "-" sheets, where the
                    // combined item is the one that leaves stock; on "+" sheets a new batch
                    // barcode is accepted.
                    if (market_d == null && (master.db_no == "-"))
                    {
                        msg = "组合商品[" + itemNo + "]的批次[" + itemBarcode.Trim() + "]不存在，请处理！";
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The master branch is validated as the outgoing warehouse, including the
        /// operator-permission rule in checkBranchStock.
        /// </summary>
        private bool CheckStock(t_im_comb_split_master master, ref string msg)
        {
            string branchNo = master.branch_no;
            if (string.IsNullOrEmpty(branchNo))
            {
                msg = "调出仓库编码为空!";
                return false;
            }
            if (!checkBranchStock(branchNo, true, ref msg))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Compares calendar dates only, so any time today passes and only earlier days fail.
        /// </summary>
        private bool CheckPayDate(DateTime date, ref string msg)//付款日期必须大于等于当前日期
        {
            var theDate = date.Date;
            if (theDate.CompareTo(DateTime.Now.Date) < 0)
            {
                msg = "付款日期不能早于当前日期！";
                return false;
            }
            return true;
        }

        /// <summary>
        /// For every detail item that is itself a bundle (combine_sta "1"), loads that bundle's own
        /// components and requires each to be usable; a bundle with no components defined also
        /// fails. One query runs per bundled detail item.
        /// </summary>
        private bool ValidateForCombineSta(t_im_comb_split_master master, IList<t_im_comb_split_detail> details, ref string err)
        {
            var itemNos = details.Select(c => c.item_no).ToList();
            var q1 = _rep.t_bd_item_info.Where(p => itemNos.Contains(p.item_no) && p.combine_sta == "1")
                                                          .Select(p => new
                                                          {
                                                              item_no = p.item_no
                                                          });
            var list_1 = q1.ToList();
            if (list_1 != null && list_1.Count() > 0)
            {
                foreach (var item in list_1)
                {
                    // Joins each recipe row to its component's item record and attaches the
                    // sale_flag from the branch price table for the branch whose number is the
                    // first four characters of the master branch; a null recipe quantity becomes 0
                    // so the zero check below catches it.
                    var q2 = _rep.t_bd_item_combsplit.Join(
                        _rep.t_bd_item_info,
                        c => c.item_no,
                        i => i.item_no,
                        (c, i) => new { c, i })
                    .Where(r => r.c.comb_item_no == item.item_no)
                    .Select(r => new PODetailInfo
                    {
                        combsplit = r.i,
                        item_qty = r.c.item_qty == null ? 0 : (decimal)r.c.item_qty,
                        sale_flag = _rep.t_pc_branch_price.Where(b => b.item_no == r.i.item_no && b.branch_no == master.branch_no.Substring(0, 4))
                                                          .Select(b => b.sale_flag)
                                                          .FirstOrDefault()
                    });
                    var list_2 = q2.ToList();
                    if (list_2 != null && list_2.Count > 0)
                    {
                        #region 捆绑商品所含的成分商品验证
                        for (int i = 0; i < list_2.Count; i++)
                        {
                            if (list_2[i].item_qty == 0)
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]数量不能为0!", item.item_no, list_2[i].combsplit.item_no);
                                return false;
                            }
                            // Component status and item_stock must both be exactly "1"; the
                            // messages describe these as purchasable and stock-managed.
                            if (!list_2[i].combsplit.status.Equals("1"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不允许采购!", item.item_no, list_2[i].combsplit.item_no);
                                return false;
                            }
                            if (!list_2[i].combsplit.item_stock.Equals("1"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不管理库存!", item.item_no, list_2[i].combsplit.item_no);
                                return false;
                            }
                            // The sale flag is taken from the item master when the master branch
                            // starts with "0000", otherwise from that branch's price row, where a
                            // missing row counts as "0" and passes.
                            var saleFlag = "0";
                            if (master.branch_no.Substring(0, 4) == "0000")
                            {
                                saleFlag = list_2[i].combsplit.sale_flag;
                            }
                            else
                            {
                                saleFlag = list_2[i].sale_flag == null ? "0" : list_2[i].sale_flag;
                            }
                            // Per the messages, "3" marks a stopped-purchase component and "2" an
                            // eliminated one; both fail the sheet on the first such component
                            // found.
                            if ((saleFlag).Equals("3"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]是停购商品!", item.item_no, list_2[i].combsplit.item_no);
                                return false;
                            }
                            if ((saleFlag).Equals("2"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]是淘汰商品!", item.item_no, list_2[i].combsplit.item_no);
                                return false;
                            }
                        }
                        #endregion 捆绑商品所含的成分商品验证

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
        /// Holds one joined row for the bundle check: the component's item record, its branch-level
        /// sale flag and its quantity in the bundle.
        /// </summary>
        private class PODetailInfo
        {
            public t_bd_item_info combsplit { get; set; }//成分商品组成信息
            public string sale_flag { get; set; }//商品进销存控制
            public decimal item_qty { get; set; }//商品数量
        }

        #region 经营方式为代销逻辑

        /// <summary>
        /// Services and the repository are created with the validator and shared by all its checks,
        /// so one instance reuses the same repository across the whole validation chain.
        /// </summary>
        private ISupplyService _supSrv = new SupplyService();
        private IOperService _operSrv = new OperService();
        private IBranchService _branchSrv = new BranchService();
        private IPOSetting _poSetSrv = new POSetting();
        private ISysSettingService _sys = new SysSettingService();

        private EvmetorRepository _rep = new EvmetorRepository();


        /// <summary>
        /// 校验主档的经营方式是否为代销
        /// </summary>
        private bool CheckDxMaster(t_im_comb_split_master master, ref string msg)
        {
            if (!_sys.IsDxFunctionOn())
            {
                return true;
            }

            // The item is matched on the untrimmed master.item_no here, unlike the recipe lookup,
            // which trims it.
            var q = _rep.t_bd_item_info.Where(p => p.item_no == master.item_no)
                                                          .Select(p => new
                                                          {
                                                              item_no = p.item_no,
                                                              item_sup_flag = p.item_sup_flag
                                                          });
            var list = q.ToList();
            if (list != null && list.Count > 0)
            {
                // The query rows are copied into bare t_bd_item_info objects carrying only the two
                // fields that CheckDxItems reads.
                List<t_bd_item_info> items = new List<t_bd_item_info>();
                foreach (var li in list)
                {
                    items.Add(new t_bd_item_info
                    {
                        item_no = li.item_no,
                        item_sup_flag = li.item_sup_flag,
                    });
                }
                if (!CheckDxItems(items, ref msg))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same consignment rule as CheckDxMaster, applied to every detail item at once; also a
        /// no-op when the function is off.
        /// </summary>
        private bool CheckDxDetails(IList<t_im_comb_split_detail> details, t_im_comb_split_master master, ref string err)
        {
            if (!_sys.IsDxFunctionOn())
            {
                return true;
            }

            var itemNos = details.Select(c => c.item_no).ToList();

            var q = _rep.t_bd_item_info.Where(p => itemNos.Contains(p.item_no))
                                                          .Select(p => new
                                                          {
                                                              item_no = p.item_no,
                                                              item_sup_flag = p.item_sup_flag
                                                          });
            var list = q.ToList();
            if (list != null && list.Count() > 0)
            {
                List<t_bd_item_info> items = new List<t_bd_item_info>();
                foreach (var p in list)
                {
                    items.Add(new t_bd_item_info
                    {
                        item_no = p.item_no,
                        item_sup_flag = p.item_sup_flag
                    });
                }
                if (!CheckDxItems(items, ref err))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Every item with item_sup_flag "B" adds one message, so a single failure can name several
        /// items; an empty list or no "B" items passes.
        /// </summary>
        private bool CheckDxItems(IList<t_bd_item_info> items, ref string err)
        {
            StringBuilder sb = new StringBuilder();

            foreach (var it in items)
            {
                if ("B".Equals(it.item_sup_flag))
                {
                    sb.AppendFormat("商品【{0}】供应商经营方式为代销，不允许进行操作！", it.item_no);
                }
            }
            if (sb.Length > 0)
            {
                // With the builder passed as a single argument, the result is the builder's text,
                // so the messages appear back to back exactly as they were appended.
                err = string.Join("；", sb);
                return false;
            }
            return true;
        }
        #endregion

        #region 验证商品负库存库存
        /// <summary>
        /// 验证商品库存是否为负库存
        /// </summary>
        /// <param name="master">单据主档</param>
        /// <param name="details">单据明细</param>
        /// <param name="err">错误提示</param>
        /// <returns>true验证ok,false验证失败,err提示</returns>
        public bool ValidateItemStockQty(t_im_comb_split_master master, IList<t_im_comb_split_detail> details, ref string err)
        {
            try
            {
                string is_zero = _sys.GetSystemValByVarId("prompt_zero", "0");
                if (!is_zero.Equals("0"))//有0否1是2总部分店
                {
                    // When the direction is not filled in on the passed master, the stored sheet
                    // is reloaded by sheet_no and used for the rest of the check, including item,
                    // quantity and branch.
                    if (string.IsNullOrEmpty(master.db_no))
                    {
                        var q_1 = _rep.t_im_comb_split_master.Where(a => a.sheet_no == master.sheet_no);
                        master = q_1.FirstOrDefault();
                    }
                    // For "-" (split) the combined item itself leaves stock, so only master.qty is
                    // compared; for "+" (combine) each component leaves stock and the total of its
                    // lines is compared.
                    if (master.db_no.Equals("-"))
                    {
                        var itemNo = master.item_no;
                        decimal? qty = master.qty;
                        // Stock is read from the master branch for the combined item; no stock row
                        // counts as a shortage, the same as too little stock.
                        var q_2 = _rep.t_im_branch_stock.Where(a => a.item_no == itemNo && a.branch_no == master.branch_no);
                        var info = q_2.FirstOrDefault();
                        if (info != null)
                        {
                            // Example: master.qty 5 against stock_qty 3 is a shortage; if either
                            // value is null the comparison is false and the sheet passes.
                            if (qty > info.stock_qty)
                            {
                                var message = "商品[" + master.item_no + "]库存不足!";
                                err = string.Format("{0}可在[仓库设置]-[通用设置]-[单据商品出库时，库存量不足时提示]中进行设置.", message);
                                // Setting "1" returns true at once with err holding the warning,
                                // so the caller sees success together with a message.
                                if (is_zero.Equals("1"))
                                {
                                    return true;
                                }
                                else if (is_zero == "2")
                                {

                                    // With the head-office-only option on, a shortage at a branch
                                    // not starting with "0000" neither fails nor returns here and
                                    // falls through to the final true, but err keeps the shortage
                                    // message.
                                    if (_sys.GetSystemValByVarId("prompt_zero_OnlyHQ", "0").Equals("1"))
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
                        else
                        {
                            var message = "商品[" + master.item_no + "]库存不足!";
                            err = string.Format("{0}可在[仓库设置]-[通用设置]-[单据商品出库时，库存量不足时提示]中进行设置.", message);
                            if (is_zero.Equals("1"))
                            {
                                return true;
                            }
                            else if (is_zero == "2")
                            {

                                if (_sys.GetSystemValByVarId("prompt_zero_OnlyHQ", "0").Equals("1"))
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
                    else if (master.db_no.Equals("+"))
                    {
                        // Each component is checked in detail order and the first shortage that is
                        // refused ends the check; a component listed on several lines is looked up
                        // once per line with the same total.
                        foreach (var item in details)
                        {
                            var itemNo = item.item_no;
                            decimal? qty = details.Where(d => d.item_no == itemNo).Sum(d => d.qty);
                            // All lines of the same item are totalled, so two lines at 6 each
                            // against a stock of 10 are compared as 12.
                            var q_3 = _rep.t_im_branch_stock.Where(a => a.item_no == itemNo && a.branch_no == master.branch_no);
                            var info = q_3.FirstOrDefault();
                            if (info != null)
                            {
                                if (qty > info.stock_qty)
                                {
                                    var message = "商品[" + itemNo + "]库存不足!";
                                    err = string.Format("{0}可在[仓库设置]-[通用设置]-[单据商品出库时，库存量不足时提示]中进行设置.", message);
                                    // As on the split side, setting "1" stops at the first
                                    // shortage with success and a warning, so later components are
                                    // not checked.
                                    if (is_zero.Equals("1"))
                                    {
                                        return true;
                                    }
                                    else if (is_zero == "2")
                                    {

                                        if (_sys.GetSystemValByVarId("prompt_zero_OnlyHQ", "0").Equals("1"))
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
                            else
                            {
                                // A component with no stock row at the branch is handled exactly
                                // like one whose stock is below the total.
                                var message = "商品[" + itemNo + "]库存不足!";
                                err = string.Format("{0}可在[仓库设置]-[通用设置]-[单据商品出库时，库存量不足时提示]中进行设置.", message);
                                if (is_zero.Equals("1"))
                                {
                                    return true;
                                }
                                else if (is_zero == "2")
                                {

                                    // When this shortage is tolerated for a non-"0000" branch the
                                    // loop moves on to the next component, and a later shortage
                                    // overwrites err.
                                    if (_sys.GetSystemValByVarId("prompt_zero_OnlyHQ", "0").Equals("1"))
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
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the reload or stock queries becomes a failed check with the
                // exception message as the error text.
                err = ex.Message;
                return false;
            }
            return true;
        }
        #endregion
    }
}
