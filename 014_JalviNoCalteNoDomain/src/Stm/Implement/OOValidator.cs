/*
 * Validates an inventory sheet, a master record with detail lines, before a new save, an update
 * save, an approval, or a batch input of detail lines. The three sheet entry points run the same
 * chain in the same order: master checks on the branch and the order man, then a price on every
 * line, then items with branch sale flag "2", then bundled-item components, and, when db_no is
 * "-", the stock shortfall check. The base validator runs only after all of these pass. Each check
 * reports through the ref err string and stops the chain at its first failure. The only stock
 * check that can let a sheet through while err is set is the shortfall check, depending on
 * settings.
 */
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Domain.Stm.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.PublicComponent;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace JalviNo.CalteNo.Domain.Stm.Implement
{
    /// <summary>
    /// All database reads in this class go through the _rep repository, and settings come from
    /// _poSetSrv. Both are created per validator instance together with the branch, operator and
    /// supply services.
    /// </summary>
    public class OOValidator : BaseBusinessValidator<t_im_sheet_master, t_im_sheet_detail>, IOOValidator
    {
        private ISupplyService _supSrv = new SupplyService();
        private IOperService _operSrv = new OperService();
        private IBranchService _branchSrv = new BranchService();
        private IPOSetting _poSetSrv = new POSetting();

        private EvmetorRepository _rep = new EvmetorRepository();

        /// <summary>
        /// These overloads pass a fresh DetailErrors. Any per-line marks that the stock check
        /// records are therefore dropped, and callers see only err.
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
        /// The checks run in a fixed order, and the first failure returns false with its message.
        /// ValidateMaster and ValidateDetail replace err, while ValidateIsOrNotOutItems appends to
        /// it.
        /// </summary>
        public override bool ValidateBeforeNewSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus, DetailErrors detailErrors)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            if (!ValidateDetail(details, ref err))
            {
                return false;
            }
            if(!ValidateIsOrNotOutItems(master,details, ref err))
            {
                return false;
            }
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }
            // Only a db_no exactly equal to "-" triggers the stock check. Any other value,
            // including null, skips it.
            if (master.db_no == "-")
            {
                //若库存量不足，则提示为“负库存”
                if (!ValidateWhenStockZero(master.branch_no, details, ref err,detailErrors))
                {
                    return false;
                }
            }

            // The base class rules run last, so they are reached only when every check in this
            // class has passed.
            bool isValid = base.ValidateBeforeNewSave(master, details, ref err, focus);

            return isValid;
        }

        /// <summary>
        /// Only the full details list is checked here. The added, updated and deleted lists are
        /// passed unchanged to the base class.
        /// </summary>
        public override bool ValidateBeforeUpdateSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, IList<t_im_sheet_detail> addedDetails, IList<t_im_sheet_detail> updatedDetails, IList<t_im_sheet_detail> deletedDetails, ref string err, FocusHelper focus, DetailErrors detailErrors)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            if (!ValidateDetail(details, ref err))
            {
                return false;
            }
            if (!ValidateIsOrNotOutItems(master, details, ref err))
            {
                return false;
            }
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }
            if (master.db_no == "-")
            {
                //若库存量不足，则提示为“负库存”
                if (!ValidateWhenStockZero(master.branch_no, details, ref err,detailErrors))
                {
                    return false;
                }
            }
            bool isValid = base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);

            return isValid;
        }

        /// <summary>
        /// Approval repeats the same chain as saving, so a sheet that was saved under relaxed
        /// settings is checked again here.
        /// </summary>
        public override bool ValidateBeforeApprove(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus, DetailErrors detailErrors)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            if (!ValidateDetail(details, ref err))
            {
                return false;
            }
            if (!ValidateIsOrNotOutItems(master, details, ref err))
            {
                return false;
            }
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }
            if (master.db_no == "-")
            {
                //若库存量不足，则提示为“负库存”
                if (!ValidateWhenStockZero(master.branch_no, details, ref err,detailErrors))
                {
                    return false;
                }
            }
            bool isValid = base.ValidateBeforeApprove(master, details, ref err, focus);
            return isValid;
        }

        /// <summary>
        /// 若库存量不足，则提示为“负库存”
        /// </summary>
        public bool ValidateWhenStockZero(string branch_no, IList<t_im_sheet_detail> details, ref string err)
        {
            return ValidateWhenStockZero(branch_no, details, ref err, new DetailErrors());
        }
        /// <summary>
        /// 若库存量不足，则提示为“负库存”
        /// </summary>
        public virtual bool ValidateWhenStockZero(string branch_no, IList<t_im_sheet_detail> details, ref string err, DetailErrors detailErrors)
        {
            var batchCode = _poSetSrv.PromptZero();
            if (batchCode != "0")
            {
                // Lines of the same item (and batch) are added up, so together they are compared
                // with the stock.
                details = details.GroupBy(d => new { d.item_no, d.item_barcode }).Select(g => new t_im_sheet_detail { item_no = g.Key.item_no, item_barcode = g.Key.item_barcode, real_qty = g.Sum(d => d.real_qty) }).ToList();
                var itemNos = details.Select(p => p.item_no);
                var itemBarcodes = details.Select(p => p.item_barcode);
                // When batch tracking is on, items of stock_type "P" are compared per barcode. All
                // other items, and every item when tracking is off, are compared by item number
                // against the branch stock.
                var isItemBatch = _poSetSrv.ItemBatch();
                var builder = new StringBuilder();
                var sbDetail = new StringBuilder();
                bool flag = false;
                if (isItemBatch)
                {
                    // Rows for non-"P" items get an empty barcode. They can only pair with grouped
                    // lines whose item_barcode is the empty string, because the join below
                    // compares barcodes exactly.
                    var detailStockInfos =
                        from i in _rep.t_bd_item_info
                        where i.stock_type != "P" && itemNos.Contains(i.item_no)
                        join s in _rep.t_im_branch_stock
                        on i.item_no equals s.item_no
                        where s.branch_no == branch_no
                        select new
                        {
                            item_no = i.item_no,
                            item_barcode = "",
                            isPc = false,
                            stock_qty = s.stock_qty
                        };

                    // For "P" items the stock comes from the barcode stock table. It is limited to
                    // this branch and to the barcodes on the sheet, gives one row per barcode, and
                    // joins on the trimmed item number.
                    var pcStockInfos =
                        from i in _rep.t_bd_item_info
                        where i.stock_type == "P" && itemNos.Contains(i.item_no)
                        join s in _rep.t_im_barcode_stock.Where(t => t.branch_no == branch_no && itemBarcodes.Contains(t.item_barcode))
                        on new
                        {
                            No = i.item_no.Trim()
                        }
                        equals new
                        {
                            No = s.item_no.Trim()
                        }
                        select new
                        {
                            item_no = i.item_no,
                            item_barcode = s.item_barcode,
                            isPc = true,
                            stock_qty = s.stock_qty
                        };

                    // Both stock sets are read into memory as one list. Union drops rows that are
                    // identical in every field.
                    var stocks = detailStockInfos.Union(pcStockInfos).ToList();
                    // This in-memory join pairs each grouped line with its stock row by trimmed
                    // item number and exact barcode. A line with no stock row produces no pair.
                    var detailInfos =
                        from d in details
                        join s in stocks
                        on new Tuple<string, string>(d.item_no.Trim(), d.item_barcode)
                        equals new Tuple<string, string>(s.item_no.Trim(), s.item_barcode)
                        select new
                        {
                            item_no = s.item_no,
                            item_barcode = s.item_barcode,
                            real_qty = d.real_qty,
                            isPc=s.isPc,
                            stock_qty=s.stock_qty
                        };
                    var detailInfosList = detailInfos.ToList();
                    // Each grouped line is short when it has no matching stock row, or when its
                    // stock is lower than its quantity. Example: stock 5 against quantity 7 is
                    // flagged, while stock 7 against quantity 7 passes.
                    foreach (var item in details)
                    {
                        
                        var stock = detailInfosList
                       .FirstOrDefault(d => d.item_no == item.item_no && d.item_barcode == item.item_barcode);
                        if (detailInfosList==null)
                        {
                            builder.Append("商品[" + item.item_no + "]");
                            builder.Append("\r\n");
                            detailErrors.AddDetailError(item.item_no, "库存不足！");
                            flag = true;
                        }
                        
                        else if (stock == null)
                        {
                            // The batch part of the message is added only when the line has a
                            // barcode, so lines of non-"P" items name just the item.
                            builder.Append("商品[" + item.item_no + "]");
                            if (!string.IsNullOrEmpty(item.item_barcode))
                            {
                                builder.Append("批次[" + item.item_barcode + "]");
                            }
                            builder.Append("\r\n");
                            detailErrors.AddDetailError(item.item_no, "库存不足！");
                            flag = true;
                        }

                        else if (stock.stock_qty < item.real_qty && stock.stock_qty != null && item.real_qty != null)
                        {
                            builder.Append("商品[" + item.item_no + "]");
                            if (stock.isPc)
                            {
                                builder.Append("批次[" + stock.item_barcode + "]");
                            }
                            builder.Append("\r\n");
                            // This overload also passes the barcode, so the error is attached to
                            // the specific batch line and not only to the item.
                            detailErrors.AddDetailError(item.item_no, stock.item_barcode, "库存不足！");
                            flag = true;
                        }
                    }
                }
                else
                {
                    // One query loads branch stock for all items on the sheet, with no distinction
                    // by barcode.
                    var stocks = _rep.t_im_branch_stock
                       .Where(t =>
                           t.branch_no == branch_no
                           && itemNos.Contains(t.item_no)
                       ).Select(s => new { item_no = s.item_no, stock_qty = s.stock_qty })
                       .ToList();
                    var detailInfos =
                        from d in details
                        join s in stocks
                        on d.item_no.Trim()
                        equals s.item_no.Trim()
                        select new
                        {
                            item_no = s.item_no,
                            real_qty = d.real_qty,
                            stock_qty = s.stock_qty
                        };
                    var detailInfosList = detailInfos.ToList();
                    foreach (var item in details)
                    {
                        if (detailInfosList == null)
                        {
                            builder.Append("商品[" + item.item_no + "]");
                            builder.Append("\r\n");
                            detailErrors.AddDetailError(item.item_no, "库存不足！");
                            flag = true;
                        }
                        else if (!detailInfosList.Any(p => p.item_no == item.item_no) || detailInfosList.Any(p => p.item_no == item.item_no && p.stock_qty<item.real_qty))
                        {
                            builder.Append("商品[" + item.item_no + "]");
                            builder.Append("\r\n");
                            detailErrors.AddDetailError(item.item_no, "库存不足！");
                            flag = true;
                        }
                    }
                }

                //库存量不足
                if (flag)
                {
                    // Each short line contributes one line to the message, and the fixed suffix
                    // tells the user which warehouse setting controls this prompt.
                    var errItem = builder.ToString().TrimEnd('，') + "库存不足！";
                    err = errItem + "可在【仓库】-【仓库设置】-【商品出库时，库存量不足时提示】中进行设置。";
                    //提示并允许保存
                    if (batchCode == "1")
                    {
                        return true;
                    }
                    //禁止保存
                    else if (batchCode == "2")
                    {
                        //如果是非总部,则只能是非总部允许保存.
                        //如果是总部则需要判断总部允许允许保存属性
                        if (_poSetSrv.PromptZeroOnlyHQ() == "1")
                        {
                            if (branch_no.Substring(0, 4) == "0000")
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
            // Reached when the setting is "0", when no line is short, or when the shortage is
            // allowed by the settings above.
            return true;
        }

        /// <summary>
        /// Unlike the rest of the chain, both the branch check and the order-man check always run.
        /// Their messages are collected one per line, and msg is replaced only when at least one
        /// fails.
        /// </summary>
        public override bool ValidateMaster(t_im_sheet_master model, ref string msg)
        {
            StringBuilder errorMsg = new StringBuilder();
            string branchName = "";

            // CheckStock writes its failure text into branchName, which is then used as the
            // message line.
            if (!CheckStock(model, ref branchName))
            {
                errorMsg.AppendLine(branchName);
            }
            string orderManName = "";

            if (!CheckOrderMan(model.order_man, ref orderManName))
            {
                errorMsg.AppendLine(orderManName);
            }

            if (errorMsg.Length > 0)
            {
                msg = errorMsg.ToString();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Lists every line with no valid_price. The output is a header line, then each item number
        /// on its own line followed by a comma, then a closing sentence. Example: items A and B
        /// without price give four lines. An empty details list passes.
        /// </summary>
        public bool ValidateDetail(IList<t_im_sheet_detail> details, ref string msg)
        {
            StringBuilder errorMsg = new StringBuilder();
            foreach (t_im_sheet_detail detail in details)
            {
                if (!detail.valid_price.HasValue)
                {
                    if (errorMsg.Length == 0)
                    {
                        errorMsg.AppendLine("款号：");
                    }

                    errorMsg.AppendLine(detail.item_no + ",");
                }
            }

            if (errorMsg.Length > 0)
            {
                errorMsg.AppendLine("价格异常，不允许保存！");
                msg = errorMsg.ToString();
                return false;
            }

            return true;
        }

        /// <summary>
        /// The branch number is read from the "branchNo" key, and a missing key becomes "". The
        /// dynamic value must convert to string at runtime. The base batch rules run only after the
        /// branch passes.
        /// </summary>
        public override bool ValidateBeforeBatchInputDetails(Dictionary<string, dynamic> param, ref string err)
        {
            string branchNo = param.ContainsKey("branchNo") ? param["branchNo"] : "";
            //校验仓库
            if (!checkBranchStock(branchNo, ref err))
            {
                return false;
            }

            //其他校验
            if (!base.ValidateBeforeBatchInputDetails(param, ref err))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The checks run in order: the branch exists, is not closed, is not a sample branch, has
        /// trade_type "5", and is within the login's scope. branchNo must not be null, because it
        /// is trimmed first.
        /// </summary>
        private bool checkBranchStock(string branchNo, ref string msg)
        {
            var branch = _branchSrv.GetBranch(branchNo.Trim());

            if (branch == null)
            {
                // The not-found message shows the trimmed input. The closed and sample messages
                // show the stored branch_no, and the scope messages show the raw input.
                msg = string.Format("仓库【{0}】不存在!", branchNo.Trim());
                return false;
            }

            if (_branchSrv.CheckIsClose(branch))
            {
                msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", branch.branch_no);
                return false;
            }

            if (_branchSrv.CheckIsSampleBranch(branch))
            {
                msg = string.Format("仓库【{0}】是试用品仓库，禁止发生业务!", branch.branch_no);
                return false;
            }

            string loginBranchNo = GlobalContext.Gvar.LoginBranchNo;

            bool isAreaOper = GlobalContext.Gvar.IsAreaOper;//是否是地区账号
            string bbranchAearNo = GlobalContext.Gvar.CBranchAearNo;//地区帐套

            // Branches of any trade_type other than "5" get the same message as branches the user
            // has no right to, so the two cases look the same to the user.
            if (branch.trade_type != "5")
            {
                msg = string.Format("仓库【{0}】不存在或没有权限！", branchNo);
                return false;
            }

            // An area account may only use branches whose class code starts with its area code; a
            // class code shorter than the area code is refused.
            if (isAreaOper && !string.IsNullOrEmpty(bbranchAearNo))
            {
                //验证地区账号
                if (branch.branch_clsno.Trim().Length < bbranchAearNo.Trim().Length || branch.branch_clsno.Trim().Substring(0, bbranchAearNo.Trim().Length) != bbranchAearNo.Trim())
                {
                    msg = string.Format("仓库【{0}】不存在或没有权限！", branchNo);
                    return false;
                }
            }
            else
            {
                //非地区账号
                //连锁的仓库要能看到自己的仓库信息
                if (loginBranchNo.Substring(0, 4) != "0000"
                    && !loginBranchNo.Substring(0, 4).Equals(branch.branch_header)
                    && !branchNo.StartsWith(loginBranchNo.Substring(0, 4))
                    )
                {
                    msg = string.Format("仓库【{0}】不存在或没有权限！", branchNo);
                    return false;
                }
                
            }
            return true;
        }

        //判断仓库是否存在
        private bool CheckStock(t_im_sheet_master master, ref string msg)
        {
            var branchNo = master.branch_no;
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

        //判断经手人
        private bool CheckOrderMan(string manNo, ref string msg)
        {
            if (string.IsNullOrWhiteSpace(manNo))
            {
                return true; //经手人允许为空
            }
            var oper = _operSrv.GetOperator(manNo.Trim());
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

        //判断付款日期
        private bool CheckPayDate(DateTime date, ref string msg)
        {
            var newDate = date.Date;
            if (newDate.CompareTo(DateTime.Now.Date) < 0)
            {
                msg = "付款日期不能早于当前日期！";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each detail item with combine_sta "1" must have at least one component. Each component
        /// needs a nonzero quantity, status "1" and item_stock "1", and its sale flag must be
        /// neither "3" nor "2". The first problem found sets err and returns false.
        /// </summary>
        private bool ValidateForCombineSta(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err)
        {
            //(新增)业务单据中捆绑商品要求明细货号不能绑定成分商品

            //得到商品结果集的基本信息
            List<string> itemNos = details.Select(c => c.item_no).ToList();
            // r and r0 are deferred queries, so the bundled items are read in a single query at
            // ToList.
            var r = (from i in _rep.t_bd_item_info
                     where itemNos.Contains(i.item_no)
                     select i);

            var r0 = (from i in r
                      where i.combine_sta == "1"
                      select i);
            var itemList = r0.ToList();
            if (itemList != null && itemList.Count() > 0)
            {
                // This setting call is made once, before the loop, and only when the sheet holds
                // at least one bundled item.
                _poSetSrv.UseMainSupply(); //使用订货系统设置
                //取出捆绑明细商品
                foreach (var item in itemList)
                {
                    //联查捆绑明细表和商品信息表,过滤出明细商品,以及成分商品的详细信息
                    var q = (from c in _rep.t_bd_item_combsplit
                             join i in _rep.t_bd_item_info
                             on c.item_no equals i.item_no
                             where c.comb_item_no == item.item_no
                             select new PODetailInfo
                             {
                                 combsplit = i,
                                 item_qty = (decimal)(c.item_qty == null ? 0 : c.item_qty),
                                 sale_flag = _rep.t_pc_branch_price.Where(b => b.item_no == i.item_no && b.branch_no == master.branch_no.Substring(0, 4))
                                                                    .Select(b => b.sale_flag).FirstOrDefault()
                             });
                    var detailList = q.ToList();
                    if (detailList != null && detailList.Count > 0)
                    {
                        for (int i = 0; i < detailList.Count; i++)
                        {
                            if (detailList[i].item_qty == 0)
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]数量不能为0!", item.item_no, detailList[i].combsplit.item_no);
                                return false;
                            }
                            if (!detailList[i].combsplit.status.Equals("1"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不允许采购!", item.item_no, detailList[i].combsplit.item_no);
                                return false;
                            }
                            if (!detailList[i].combsplit.item_stock.Equals("1"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不管理库存!", item.item_no, detailList[i].combsplit.item_no);
                                return false;
                            }
                            // Branches whose code begins with "0000" use the item's own sale_flag.
                            // Other branches use the branch price flag, and a missing one counts
                            // as "0", which passes.
                            string saleFlag = "0";//设置为默认值
                            if (master.branch_no.Substring(0, 4) == "0000")
                            {
                                saleFlag = detailList[i].combsplit.sale_flag;
                            }
                            else
                            {
                                saleFlag= detailList[i].sale_flag == null ? "0" : detailList[i].sale_flag;
                               
                            }
                            if (saleFlag.Equals("3"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]是停购商品!", item.item_no, detailList[i].combsplit.item_no);
                                return false;
                            }
                            if (saleFlag.Equals("2"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]是淘汰商品!", item.item_no, detailList[i].combsplit.item_no);
                                return false;
                            }
                        }
                    }
                    else
                    {
                        err = string.Format("商品[{0}]是捆绑商品,需要定义成分商品!", item.item_no);
                        return false; //只要有一个捆绑商品不存在。结束循环
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Holds one component row: the component's item record, its branch sale flag, and its
        /// quantity within the bundle.
        /// </summary>
        private class PODetailInfo
        {
            public t_bd_item_info combsplit;
            public string sale_flag;
            public decimal item_qty;
        }

        /// <summary>
        /// Finds branch price rows with sale_flag "2" for any detail item in branches that share
        /// the sheet branch's first four characters. If any exist, the item numbers are appended to
        /// err as a comma-separated list. Rows are not deduplicated, so an item priced in several
        /// such branches appears once per row.
        /// </summary>
        private bool ValidateIsOrNotOutItems(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err)
        {
            string goodsNo;

            var branchNo = master.branch_no;

            var itemNos = details.Select(c => c.item_no).ToList();

            var p = _rep.t_pc_branch_price.Where(c => c.sale_flag == "2" && c.branch_no.Substring(0, 4) == branchNo.Substring(0, 4) && itemNos.Contains(c.item_no))
                .Select(c => new { item_no = c.item_no })
                .ToList();
            if (p.Count() > 0)
            {
                goodsNo = "";
                foreach (var item in p)
                {
                    goodsNo = goodsNo + item.item_no + ",";
                }
                err = err + "存在淘汰商品（货号：" + goodsNo.TrimEnd(',') + "），不能保存";
                return false;
            }

            return true;
        }

    }
}
