/*
 * Checks a stock work sheet (a master with detail lines) before a new save, an update save or
 * approval, and checks a branch before details are batch-imported. Each of the three paths runs
 * the same chain in order: first the master's branch and handler, then eliminated items in the
 * branch price table, then the components of bundled items, and then, only when db_no is "-", a
 * stock shortfall check. The first failure returns false with its message in err, and the base
 * validator runs only after every check passes. Settings come from the order-setting service, and
 * item, stock and price tables are read through one repository held per validator instance. Stock
 * shortfalls are also recorded per line in the DetailErrors passed in.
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
using static JalviNo.CalteNo.PublicComponent.GlobalContext;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Text;

namespace JalviNo.CalteNo.Domain.Stm.Implement
{
    /// <summary>
    /// 工作单审核验证实现
    /// </summary>
    public class JOValidator : BaseBusinessValidator<t_im_sheet_master, t_im_sheet_detail>, IJOValidator
    {
        #region ctor...
        /// <summary>
        /// 供应商服务
        /// </summary>
        private ISupplyService _supSrv = new SupplyService();
        /// <summary>
        /// 操作员服务
        /// </summary>
        private IOperService _operSrv = new OperService();
        /// <summary>
        /// 仓库服务
        /// </summary>
        private IBranchService _branchSrv = new BranchService();
        /// <summary>
        ///订货设置
        /// </summary>
        private IPOSetting _poSetSrv = new POSetting();
        /// <summary>
        /// 仓储数据仓库
        /// </summary>
        private EvmetorRepository _rep = new EvmetorRepository();
        #endregion

        #region Public Method[ValidateBefore...]
        /// <summary>
        /// 保存前验证
        /// </summary>
        /// <param name="master">单据主表实体</param>
        /// <param name="details">单据明细表列表</param>
        /// <param name="err">异常信息</param>
        /// <param name="focus">定位</param>
        /// <returns>是否通过验证</returns>
        public override bool ValidateBeforeNewSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            // The overloads without a DetailErrors argument pass a fresh, empty collector to the
            // full overload. Any per-line stock errors recorded there therefore never reach the
            // caller; only err and the result do.
            return ValidateBeforeNewSave(master, details, ref err, focus, new DetailErrors());
        }

        /// <summary>
        /// 更新保存前验证
        /// </summary>
        /// <param name="master">单据主表实体</param>
        /// <param name="details">单据明细表列表</param>
        /// <param name="addedDetails">新增明细列表</param>
        /// <param name="updatedDetails">修改明细列表</param>
        /// <param name="deletedDetails">删除明细列表</param>
        /// <param name="err">异常信息</param>
        /// <param name="focus">定位</param>
        /// <returns>是否通过验证</returns>
        public override bool ValidateBeforeUpdateSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, IList<t_im_sheet_detail> addedDetails, IList<t_im_sheet_detail> updatedDetails, IList<t_im_sheet_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            return ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus, new DetailErrors());
        }

        /// <summary>
        /// 审核前验证
        /// </summary>
        /// <param name="master">单据主表实体</param>
        /// <param name="details">单据明细表列表</param>
        /// <param name="err">异常信息</param>
        /// <param name="focus">定位</param>
        /// <returns>是否通过验证</returns>
        public override bool ValidateBeforeApprove(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            return ValidateBeforeApprove(master, details, ref err, focus, new DetailErrors());
        }
        /// <summary>
        /// 保存前验证
        /// </summary>
        /// <param name="master">单据主表实体</param>
        /// <param name="details">单据明细表列表</param>
        /// <param name="err">异常信息</param>
        /// <param name="focus">定位</param>
        /// <param name="detailErrors">明细错误</param>
        /// <returns>是否通过验证</returns>
        public override bool ValidateBeforeNewSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus, DetailErrors detailErrors)
        {
            //验证单据 
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            //验证是否存在淘汰商品（淘汰、停购）
            if (!ValidateIsOrNotOutItems(master, details, ref err))
            {
                return false;
            }
            //验证组合商品供应商是否合法
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }
            // Only a sheet whose db_no is "-" gets the stock check, and any other value, null
            // included, goes straight to the base checks. Because the item checks run first, a
            // sheet with an eliminated item reports that and never reaches the stock queries.
            if (master.db_no == "-")
            {
                //只有出库单才校验库存
                if (!ValidateWhenStockZero(master, details, ref err, detailErrors))
                {
                    return false;
                }
            }
            // The base check runs last and receives focus but not detailErrors.
            return base.ValidateBeforeNewSave(master, details, ref err, focus);
        }

        /// <summary>
        /// 更新保存前验证
        /// </summary>
        /// <param name="master">单据主表实体</param>
        /// <param name="details">单据明细表列表</param>
        /// <param name="addedDetails">新增明细列表</param>
        /// <param name="updatedDetails">修改明细列表</param>
        /// <param name="deletedDetails">删除明细列表</param>
        /// <param name="err">异常信息</param>
        /// <param name="focus">定位</param>
        /// <param name="detailErrors">明细错误</param>
        /// <returns>是否通过验证</returns>
        public override bool ValidateBeforeUpdateSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, IList<t_im_sheet_detail> addedDetails, IList<t_im_sheet_detail> updatedDetails, IList<t_im_sheet_detail> deletedDetails, ref string err, FocusHelper focus, DetailErrors detailErrors)
        {
            //验证单据 
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            //验证是否存在淘汰商品（淘汰、停购）
            if (!ValidateIsOrNotOutItems(master, details, ref err))
            {
                return false;
            }
            //验证组合商品供应商是否合法
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }
            // The stock check here sees the full details list, not only the added or updated
            // lines, so unchanged lines are compared with stock again. Only the base update check
            // receives the three change lists.
            if (master.db_no == "-")
            {
                //只有出库单才校验库存
                if (!ValidateWhenStockZero(master, details, ref err, detailErrors))
                {
                    return false;
                }
            }
            return base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
        }

        /// <summary>
        /// 审核前验证
        /// </summary>
        /// <param name="master">单据主表实体</param>
        /// <param name="details">单据明细表列表</param>
        /// <param name="err">异常信息</param>
        /// <param name="focus">定位</param>
        /// <param name="detailErrors">明细错误</param>
        /// <returns>是否通过验证</returns>
        public override bool ValidateBeforeApprove(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus, DetailErrors detailErrors)
        {
            //验证单据 
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            //验证是否存在淘汰商品（淘汰、停购）
            if (!ValidateIsOrNotOutItems(master, details, ref err))
            {
                return false;
            }
            //验证组合商品供应商是否合法
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }
            if (master.db_no == "-")
            {
                //只有出库单才校验库存
                if (!ValidateWhenStockZero(master, details, ref err, detailErrors))
                {
                    return false;
                }
            }
            return base.ValidateBeforeApprove(master, details, ref err, focus);
        }

        /// <summary>
        /// 校验是否允许负库存出库
        /// </summary>
        /// <param name="master">主表对象</param>
        /// <param name="details">明细表集合</param>
        /// <param name="err">异常消息</param>
        /// <param name="detailErrors">明细错误</param>
        /// <returns>验证结果</returns>
        protected virtual bool ValidateWhenStockZero(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, DetailErrors detailErrors)
        {
            // PromptZero gives the negative-stock mode: "0" skips every query and returns true.
            // Any mode other than "1" or "2" still finds and records shortfalls, but it returns
            // true unless a batch line is short.
            string prompt = _poSetSrv.PromptZero();
            // Lines of the same item (and batch) are added up, so together they are compared
            // with the stock.
            details = details.GroupBy(d => new { d.item_no, d.item_barcode }).Select(g => new t_im_sheet_detail { item_no = g.Key.item_no, item_barcode = g.Key.item_barcode, real_qty = g.Sum(d => d.real_qty) }).ToList();
            // itemNos is taken from the grouped list and is used only by the non-batch query
            // further down.
            var itemNos = details.Select(e => e.item_no).ToList();
            if (prompt != "0")//开启负库存控制
            {
                // With batch control on, an item's stock_type picks the stock table it is compared
                // with: "P" items are compared per batch in t_im_barcode_stock, and all other
                // items per item in t_im_branch_stock.
                bool isItemBatch = _poSetSrv.ItemBatch();
                var error = new StringBuilder();//错误提示
                var converrorTemp = new StringBuilder();//单据配置错误提示信息
                bool errStatus = false;
                //库存不足的错误提示
                if (isItemBatch)//按批号
                {
                    // details is an in-memory list, so this runs one item lookup per grouped line
                    // and drops lines whose item is missing or has stock_type "P".
                    var temp = from d in details
                               from i in _rep.t_bd_item_info.Where(k => k.stock_type != "P" && k.item_no == d.item_no)
                               select new { d, i };

                    // A left join on item number: an item with no stock row in this branch counts
                    // as 0 stock. For example, 5 requested against stock 3 is kept, while 3
                    // against 3 is not. item_barcode is blanked and isPc is false so the rows have
                    // the same shape as the batch query for Union.
                    var join = from a in temp
                               join s in _rep.t_im_branch_stock.Where(t => t.branch_no == master.branch_no) on
                               new { a.d.item_no } equals new { s.item_no } into tempS
                               from s1 in tempS.DefaultIfEmpty()
                               where (a.d.real_qty ?? 0) > (s1 == null ? 0 : s1.stock_qty ?? 0)
                               select new { a.d.item_no, item_barcode = "", isPc = false, real_qty = a.d.real_qty ?? 0, s1_stock_qty = (s1 == null ? 0 : s1.stock_qty ?? 0) };

                    var tempR = from d in details
                                from i in _rep.t_bd_item_info.Where(k => k.stock_type == "P" && k.item_no == d.item_no)
                                select new { d, i };

                    // Batch items match on item number plus batch (item_barcode), and a batch with
                    // no stock row in the branch counts as 0 stock.
                    var joinR = from a in tempR
                                join s in _rep.t_im_barcode_stock.Where(t => t.branch_no == master.branch_no) on
                                new
                                    {
                                        // Both item numbers are trimmed so padded codes still
                                        // match; batch codes are compared as they are.
                                        item_no = a.d.item_no.Trim()
                                        ,
                                        item_barcode = a.d.item_barcode
                                    } equals new
                                    {
                                        item_no = s.item_no.Trim()
                                        ,
                                        item_barcode = s.item_barcode
                                    } into tempS
                                from s1 in tempS.DefaultIfEmpty()
                                where (a.d.real_qty ?? 0) > (s1 == null ? 0 : s1.stock_qty ?? 0)
                                select new
                                {
                                    item_no = a.d.item_no
                                    ,
                                    item_barcode = a.d.item_barcode
                                    ,
                                    isPc = true
                                    ,
                                    real_qty = a.d.real_qty ?? 0
                                    ,
                                    s1_stock_qty = (s1 == null ? 0 : s1.stock_qty ?? 0)
                                };

                    // Union removes rows equal in every field; the two sides can never share a row
                    // because isPc differs.
                    var result = join.Union(joinR);
                    foreach (var r in result)
                    {
                        // A grouped total of 0 or less is never reported, even when stock is
                        // negative and smaller.
                        if (r.real_qty > 0)
                        {
                            error.Append("商品[" + r.item_no + "]");
                            if (r.isPc)
                            {
                                error.Append("批次[" + r.item_barcode + "]");
                                // Each short batch line also goes into converrorTemp, and a
                                // non-empty converrorTemp makes the method return false below,
                                // whatever the prompt mode.
                                converrorTemp.Append("商品[" + r.item_no + "]批次[" + r.item_barcode + "]\r\n");
                            }
                            error.Append("\r\n");
                            // The batch overload of AddDetailError is used for every row; for
                            // non-batch rows the barcode is the empty string set in the first
                            // query.
                            detailErrors.AddDetailError(r.item_no, r.item_barcode, "库存不足！");
                            errStatus = true;
                            continue;
                        }
                    }
                }
                else
                {
                    // Only existing stock rows are fetched, so in this mode an item with no
                    // t_im_branch_stock row in the branch is not in tempDic and is never compared.
                    var tempDic = _rep.t_im_branch_stock.Where(t => t.branch_no == master.branch_no && itemNos.Contains(t.item_no))
                        .Select(s => new { item_no = s.item_no, stock_qty = s.stock_qty }).ToList();

                    foreach (var tempT in tempDic)
                    {
                        // Lines sharing an item number were added up above, so this is their total.
                        var d = details.FirstOrDefault(t => t.item_no == tempT.item_no);
                        // A missing quantity or stock counts as 0, so a total of 10 against stock
                        // 8 is short, and 8 against 8 is not. FirstOrDefault takes the first
                        // grouped entry for the item number, and that entry is the sum for one
                        // item-and-barcode pair.
                        if ((d.real_qty ?? 0) > (tempT.stock_qty ?? 0))
                        {
                            error.Append("商品[" + tempT.item_no + "]");
                            error.Append("\r\n");

                            detailErrors.AddDetailError(tempT.item_no, "库存不足！");
                            errStatus = true;
                            continue;
                        }
                    }
                }
                // This is tested before errStatus, so a batch shortfall returns this settings
                // message in place of the item list, and it fails even in mode "1".
                if (converrorTemp.Length > 0)
                {
                    converrorTemp.Insert(0, "【系统设置】-【单据设置】开启负库存不允许出库,");
                    converrorTemp.Append("不存在,不允许出库！");
                    err = converrorTemp.ToString();
                    return false;
                }
                if (errStatus)//库存不足
                {
                    error.Append("库存不足！");
                    err = error.ToString();

                    // In mode "1", err still holds the shortage list but the method returns true,
                    // so the caller proceeds with the message set.
                    if (prompt == "1")//不允许保存出库
                    {
                        return true;
                    }
                    if (prompt == "2")//不允许审核出库
                    {
                        // In mode "2" with the head-office-only setting at "1", only branches
                        // starting with "0000" are blocked; branch "00010002" returns true with
                        // err set, while "00000001" fails. With any other setting value, every
                        // branch is blocked.
                        if (_poSetSrv.PromptZeroOnlyHQ() == "1")//总部业务控制负库存
                        {
                            // Substring(0, 4) needs a branch number of at least four characters; a
                            // shorter one throws ArgumentOutOfRangeException.
                            if (master.branch_no.Substring(0, 4) == "0000")//是总部的仓库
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
            // Reached when the check is off, nothing is short, or the mode allows the shortfall;
            // err may still hold a shortage message here.
            return true;
        }

        /// <summary>
        /// 验证单据
        /// </summary>
        /// <param name="model">单据实体</param>
        /// <param name="msg">消息</param>
        /// <returns>是否通过</returns>
        public override bool ValidateMaster(t_im_sheet_master model, ref string msg)
        {
            // Both checks always run and their messages are gathered one per line, so a bad branch
            // and a bad handler are reported together. temp is shared, but each failing check sets
            // it before it is read.
            StringBuilder msgs = new StringBuilder();
            string temp = "";
            if (!CheckStock(model, ref temp))
            {
                msgs.AppendLine(temp);
            }
            if (!CheckOrderMan(model.order_man, ref temp))
            {
                msgs.AppendLine(temp);
            }            
            // msg is left unchanged when both checks pass.
            if (msgs.Length > 0)
            {
                msg = msgs.ToString();
                return false;
            }
            return true;
        }


        #endregion

        /// <summary>
        /// 批量导入前的验证（比如单据的：供应商是否停用、业务员或经手人是否已停用，查询的当前单位或者第一个明细的单位不存在或是已停用等都要进行验证 ）
        /// </summary>
        /// <param name="param">参数</param>
        /// <param name="err">异常信息</param>
        /// <returns>是否通过验证</returns>
        public override bool ValidateBeforeBatchInputDetails(Dictionary<string, object> param, ref string err)
        {
            //判断仓库是否可用
            string branchNo = (dynamic)(param.ContainsKey("branchNo") ? param["branchNo"] : "");
            // A missing "branchNo" key becomes the empty string and goes through the same lookup
            // as a sheet's branch. The base batch check runs only once the branch passes.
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

        /// <summary>
        /// 检查仓库
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool checkBranchStock(string branchNo, ref string msg)
        {
            // The number is trimmed for the lookup and the not-found message, but the permission
            // rules below use the untrimmed branchNo for StartsWith and for their messages.
            t_bd_branch_info branch = _branchSrv.GetBranch(branchNo.Trim());
            if (branch == null)
            {
                msg = string.Format("仓库【{0}】不存在!", branchNo.Trim());
                return false;
            }
            // Closed branches and sample branches are refused before any permission rule is
            // applied.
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

            var loginBranch = Gvar.LoginBranchNo;
            var IsAreaOper = Gvar.IsAreaOper;
            var cAreaNo = Gvar.CBranchAearNo;
            // Only trade_type "5" is accepted, and any other value gets the same
            // not-found-or-no-permission message as the permission rules below.
            if (branch.trade_type != "5")
            {
                msg = string.Format("仓库【{0}】不存在或没有权限！", branchNo);
                return false;
            }
            // Area operators with an area number may use only branches whose class number starts
            // with that area number; a shorter branch_clsno is refused.
            if (IsAreaOper && !string.IsNullOrEmpty(cAreaNo))
            {
                // Example: area number "0102" accepts class number "010203" and refuses "0103" or
                // "01". The length test runs first, so Substring never reads past the end of a
                // short class number.
                if (branch.branch_clsno.Trim().Length < cAreaNo.Trim().Length || branch.branch_clsno.Trim().Substring(0, cAreaNo.Trim().Length) != cAreaNo.Trim())
                {
                    msg = string.Format("仓库【{0}】不存在或没有权限！", branchNo);
                    return false;
                }
            }
            else
            {
                // Otherwise the first four characters of the login branch decide: a login starting
                // with "0000" may use any branch, while login "00120001" may use "00120005" but
                // not "00130001". loginBranch needs at least four characters.
                if (loginBranch.Substring(0, 4) != "0000" && !branchNo.StartsWith(loginBranch.Substring(0, 4)))
                {
                    msg = string.Format("仓库【{0}】不存在或没有权限！", branchNo);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 检查库存
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckStock(t_im_sheet_master master, ref string msg)
        {
            string branchNo = master.branch_no;
            // An empty branch number fails without a lookup; a non-empty one goes through the full
            // branch and permission check.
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
        /// 检查经手人
        /// </summary>
        /// <param name="manNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckOrderMan(string manNo, ref string msg)
        {
            // The handler is optional, so a null, empty or blank value passes.
            if (manNo == null || string.IsNullOrEmpty(manNo.Trim())) return true;
            t_sys_operator @operator = _operSrv.GetOperator(manNo.Trim());
            if (@operator == null)
            {
                msg = string.Format("经手人【{0}】不存在!", manNo.Trim());
                return false;
            }
            // An operator who exists but is blocked fails with its own message, distinct from the
            // not-found message.
            if (_operSrv.CheckIsBlockUp(@operator))
            {
                msg = string.Format("经手人【{0}】已停用！", manNo.Trim());
                return false;
            }           
            return true;
        }
        /// <summary>
        /// Only calendar dates are compared, so any time today passes and yesterday fails; msg is
        /// set only on failure.
        /// </summary>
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
        /// 检测组合商品的供应商是否合法
        /// </summary>
        /// <param name="master">主表实体</param>
        /// <param name="details">明细列表</param>
        /// <param name="err">异常信息</param>
        /// <returns></returns>
        private bool ValidateForCombineSta(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err)
        {
            // Only sheet items flagged as bundles (combine_sta "1") are checked here, so a sheet
            // without bundles passes.
            var itemNos = details.Select(c => c.item_no).ToList();
            IQueryable<t_bd_item_info> query = _rep.t_bd_item_info.Where(r => itemNos.Contains(r.item_no)).Where(i => i.combine_sta == "1");
            var items = query.ToList();
            if (items != null && items.Count() > 0)
            {
                foreach (var item in items)
                {
                    // For each bundle, the components are the t_bd_item_combsplit rows whose
                    // comb_item_no is the bundle, each joined to the component's own item row.
                    // sale_flag comes from the component's branch price row for the sheet branch's
                    // first four characters, and is null when there is no such row.
                    var temp = (from c in _rep.t_bd_item_combsplit
                                join i in _rep.t_bd_item_info on c.item_no equals i.item_no
                                select new { c, i }).Where(t => t.c.comb_item_no == item.item_no)
                                .Select(e => new PODetailInfo
                                {
                                    combsplit = e.i,
                                    item_qty = (decimal)(e.c.item_qty == null ? 0 : e.c.item_qty),
                                    sale_flag = _rep.t_pc_branch_price
                                        .Where(b => b.item_no == e.i.item_no && b.branch_no == master.branch_no.Substring(0, 4)).Select(b => b.sale_flag)
                                        .FirstOrDefault()
                                });
                    var details1 = temp.ToList();
                    if (details1 != null && details1.Count > 0)
                    {
                        bool useMainSupply = _poSetSrv.UseMainSupply();
                        for (int i = 0; i < details1.Count; i++)
                        {
                            // Components are checked in order, and the first failing rule ends the
                            // whole check with its message. A null component quantity was turned
                            // into 0 above, so it fails here too.
                            if (details1[i].item_qty == 0)
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]数量不能为0!", item.item_no, details1[i].combsplit.item_no);
                                return false;
                            }
                            // status and item_stock must both be "1"; the messages read them as
                            // "allowed to purchase" and "manages stock".
                            if (!details1[i].combsplit.status.Equals("1"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不允许采购!", item.item_no, details1[i].combsplit.item_no);
                                return false;
                            }
                            if (!details1[i].combsplit.item_stock.Equals("1"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不管理库存!", item.item_no, details1[i].combsplit.item_no);
                                return false;
                            }
                            // The main-supplier match applies only when the UseMainSupply setting
                            // is on. The comparison is exact, and only the sheet's supplier is
                            // trimmed.
                            if (useMainSupply)
                            {
                                if (!string.Equals(details1[i].combsplit.main_supcust, master.supcust_no.Trim()))
                                {
                                    err = string.Format("捆绑商品[{0}]的成分商品[{1}]的主供应商与选择的供应商不一致!", item.item_no, details1[i].combsplit.item_no);
                                    return false;
                                }
                            }
                            string pcatts = "0";
                            // A branch starting with "0000" uses the component's own sale_flag
                            // from its item row. Any other branch uses the branch price flag, and
                            // a missing price row counts as "0", which passes both checks below.
                            if (master.branch_no.Substring(0, 4) == "0000")
                            {
                                pcatts = details1[i].combsplit.sale_flag;
                            }
                            else
                            {
                                pcatts = details1[i].sale_flag == null ? "0" : details1[i].sale_flag;
                            }
                            if (pcatts.Equals("3"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]是停购商品!", item.item_no, details1[i].combsplit.item_no);
                                return false;
                            }
                            if (pcatts.Equals("2"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]是淘汰商品!", item.item_no, details1[i].combsplit.item_no);
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // A bundle with no component rows fails, so every bundle on the sheet must
                        // have its components defined.
                        err = string.Format("商品[{0}]是捆绑商品,需要定义成分商品!", item.item_no);
                        return false;
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// 捆绑商品的成分商品信息
        /// </summary>
        private class PODetailInfo
        {
            /// <summary>
            /// 成分商品
            /// </summary>
            public t_bd_item_info combsplit;
            /// <summary>
            /// 单品状态
            /// </summary>
            public string sale_flag;
            /// <summary>
            /// 成分商品数量
            /// </summary>
            public decimal item_qty;
        }
        /// <summary>
        /// 检查是否有淘汰商品
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        private bool ValidateIsOrNotOutItems(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err)
        {
            // Looks for branch price rows flagged "2" for any sheet item, in every branch whose
            // number shares the sheet branch's first four characters.
            var itemNos = details.Select(c => c.item_no).ToList();
            string branchNo = master.branch_no;
            IQueryable<t_pc_branch_price> query = _rep.t_pc_branch_price.Where(c => c.sale_flag == "2" &&
                c.branch_no.Substring(0, 4) == branchNo.Substring(0, 4) &&
                itemNos.Contains(c.item_no));
            // Count and ToList each run the query. Every matching row adds its item number, so an
            // item flagged in several branches with the same prefix is listed once per row.
            if (query.Count() > 0)
            {
                string outItemNo = "";
                var list = query.ToList<t_pc_branch_price>();
                foreach (var item in list)
                {
                    outItemNo = outItemNo + item.item_no + ",";
                }
                // The message is appended to whatever err already holds. For example, rows for
                // items A and B give "A,B" once the trailing comma is trimmed.
                err = err + "存在淘汰商品（货号：" + outItemNo.TrimEnd(',') + "），不能保存";
                return false;
            }
            return true;
        }
    }
}
