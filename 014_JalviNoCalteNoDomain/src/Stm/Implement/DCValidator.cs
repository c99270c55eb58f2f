/*
 * Checks a stock sheet and its detail lines before new save, update save and approve, and checks
 * the warehouse before batch entry of details. Each entry path runs the same chain: header checks
 * (warehouse and handler), a discontinued-item lookup in branch prices, bundle component checks,
 * and the zero-stock check only when db_no is "-", then hands off to the base validator. The chain
 * stops at the first failing step. Warehouse permission combines the branch service with login
 * context from Gvar. The item checks query the repository directly through LINQ.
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
using System.Text;

namespace JalviNo.CalteNo.Domain.Stm.Implement
{
    /// <summary>
    /// 直送校验
    /// </summary>
    public partial class DCValidator : BaseBusinessValidator<t_im_sheet_master, t_im_sheet_detail>, IDCValidator
    {
        /// <summary>
        /// Services and the repository are created with each validator instance and shared by all
        /// checks below.
        /// </summary>
        private ISupplyService _supSrv = new SupplyService();
        private IOperService _operSrv = new OperService();
        private IBranchService _branchSrv = new BranchService();
        private IPOSetting _poSetSrv = new POSetting();
        private EvmetorRepository _rep = new EvmetorRepository();

        #region 保存、审核校验
        /// <summary>
        /// The overloads without DetailErrors pass a fresh instance, so they still run the full
        /// chain; any per-line errors collected in it are not returned to the caller.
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
        /// Each step returns false on its first failure and leaves its message in err. Only
        /// ValidateIsOrNotOutItems appends to err instead of assigning it. The base validator runs
        /// only after every step here has passed.
        /// </summary>
        public override bool ValidateBeforeNewSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus, DetailErrors detailErrors)
        {
            //单头校验
            if (!ValidateMaster(master, ref err))
                return false;
            //淘汰商品校验
            if (!ValidateIsOrNotOutItems(master, details, ref err))
                return false;
            //捆绑商品
            if (!ValidateForCombineSta(master, details, ref err))
                return false;
            //零库存
            if (master.db_no == "-" && !ValidateWhenStockZero(master, details, ref err, detailErrors))
                return false;
            return base.ValidateBeforeNewSave(master, details, ref err, focus);
        }

        /// <summary>
        /// The item checks scan the full details list. The added, updated and deleted lists are
        /// used only by the base validator.
        /// </summary>
        public override bool ValidateBeforeUpdateSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, IList<t_im_sheet_detail> addedDetails, IList<t_im_sheet_detail> updatedDetails, IList<t_im_sheet_detail> deletedDetails, ref string err, FocusHelper focus, DetailErrors detailErrors)
        {
            //单头校验
            if (!ValidateMaster(master, ref err))
                return false;
            //淘汰商品校验
            if (!ValidateIsOrNotOutItems(master, details, ref err))
                return false;
            //捆绑商品
            if (!ValidateForCombineSta(master, details, ref err))
                return false;
            //零库存
            if (master.db_no == "-" && !ValidateWhenStockZero(master, details, ref err, detailErrors))
                return false;
            return base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
        }

        /// <summary>
        /// Approve repeats the save chain, so a sheet saved earlier is checked again against
        /// current branch, operator and price data.
        /// </summary>
        public override bool ValidateBeforeApprove(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus, DetailErrors detailErrors)
        {
            if (!ValidateMaster(master, ref err))
                return false;
            //淘汰商品校验
            if (!ValidateIsOrNotOutItems(master, details, ref err))
                return false;
            //捆绑商品
            if (!ValidateForCombineSta(master, details, ref err))
                return false;
            //零库存
            if (master.db_no == "-" && !ValidateWhenStockZero(master, details, ref err, detailErrors))
                return false;
            return base.ValidateBeforeApprove(master, details, ref err, focus);
        }

        #endregion

        #region 单头校验

        /// <summary>
        /// Unlike the chain above, this collects the warehouse and handler failures together, one
        /// message per line. fieldMsg is shared, but it is appended only after a check that set it
        /// on failure. For example, an empty warehouse and a stopped handler give two lines.
        /// </summary>
        public override bool ValidateMaster(t_im_sheet_master model, ref string msg)
        {
            var msgBuilder = new StringBuilder();
            string fieldMsg = "";
            if (!CheckStock(model, ref fieldMsg))
                msgBuilder.AppendLine(fieldMsg);
            if (!CheckOrderMan(model.order_man, ref fieldMsg))
                msgBuilder.AppendLine(fieldMsg);

            if (msgBuilder.Length > 0)
            {
                msg = msgBuilder.ToString();
                return false;
            }
            else
                return true;
        }

        #endregion

        #region 批量录入校验

        /// <summary>
        /// The branch number comes from the "branchNo" key, and a missing key gives "". The dynamic
        /// conversion to string binds at run time, so a value that is not a string fails there. The
        /// warehouse check runs before the base batch check.
        /// </summary>
        public override bool ValidateBeforeBatchInputDetails(Dictionary<string, object> param, ref string err)
        {
            string branchNo = (dynamic)(param.ContainsKey("branchNo") ? param["branchNo"] : "");
            if (!checkBranchStock(branchNo, ref err))
                return false;

            if (!base.ValidateBeforeBatchInputDetails(param, ref err))
                return false;
            return true;
        }

        #endregion

        /// <summary>
        /// 校验仓库
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool checkBranchStock(string branchNo, ref string msg)
        {
            // Lookup and the not-found message use the trimmed number. The permission messages
            // further down use the value as passed.
            var branch = _branchSrv.GetBranch(branchNo.Trim());
            if (branch==null)
            {
                msg = $"仓库【{branchNo.Trim()}】不存在!";
                return false;
            }

            // Closed warehouses and sample warehouses are rejected before any permission test.
            if (_branchSrv.CheckIsClose(branch))
            {
                msg = $"仓库【{branch.branch_no}】已关闭，禁止发生业务!";
                return false;
            }

            if (_branchSrv.CheckIsSampleBranch(branch))
            {
                msg = $"仓库【{branch.branch_no}】是试用品仓库，禁止发生业务!";
                return false;
            }

            // The login context decides which of the permission rules below applies.
            var loginBranchNo = Gvar.LoginBranchNo;
            bool isAreaOper = Gvar.IsAreaOper;
            var cBranchAearNo = Gvar.CBranchAearNo;

            // Only branches with trade_type "5" pass. Other types get the same message as an
            // unknown or forbidden warehouse, so callers cannot tell these cases apart.
            if (branch.trade_type != "5")
            {
                msg = $"仓库【{branchNo}】不存在或没有权限！";
                return false;
            }
            // An area operator with an area number needs the trimmed branch class number to start
            // with it. The length test guards the Substring call. For example, area "01" accepts
            // class "0102", but class "0" fails the length test.
            if (isAreaOper && !string.IsNullOrEmpty(cBranchAearNo))
            {
                if (branch.branch_clsno.Trim().Length < cBranchAearNo.Trim().Length || branch.branch_clsno.Trim().Substring(0, cBranchAearNo.Trim().Length) != cBranchAearNo.Trim())
                {
                    msg = $"仓库【{branchNo}】不存在或没有权限！";
                    return false;
                }
            }
            else if (loginBranchNo.Substring(0, 4) != "0000")
            {
                var sameBrancGrid = branchNo.StartsWith(loginBranchNo.Substring(0, 4));
                if (!sameBrancGrid)
                {
                    msg = $"仓库【{branchNo}】不存在或没有权限！";
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 仓库
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckStock(t_im_sheet_master master, ref string msg)
        {
            // The empty test comes first because checkBranchStock trims branchNo without a null
            // check.
            var branchNo = master.branch_no;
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
        /// 经手人
        /// </summary>
        /// <param name="manNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckOrderMan(string manNo, ref string msg)
        {
            // The handler is optional, so a null or blank value passes without a lookup.
            if (string.IsNullOrEmpty(manNo?.Trim()))
            {
                return true;
            }
            var man = _operSrv.GetOperator(manNo.Trim());
            if (man == null)
            {
                msg = $"经手人【{manNo.Trim()}】不存在!";
                return false;
            }

            if (_operSrv.CheckIsBlockUp(man))
            {
                msg = $"经手人【{manNo.Trim()}】已停用！";
                return false;
            }
            return true;
        }

        /// <summary>
        /// 付款日期
        /// </summary>
        /// <param name="date"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckPayDate(DateTime date, ref string msg)
        {
            // Only calendar dates are compared, so today passes and yesterday fails, whatever the
            // time of day.
            DateTime aDate = date.Date;
            if (aDate.CompareTo(DateTime.Now.Date) < 0)
            {
                msg = "付款日期不能早于当前日期！";
                return false;
            }

            return true;
        }


        #region 捆绑商品

        private bool ValidateForCombineSta(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err)
        {
            // One query finds which detail items are bundles (combine_sta "1"). Each bundle found
            // is then checked through its components.
            var itemNos = details.Select(c => c.item_no).ToList();
            var combItems = _rep.t_bd_item_info.Where(r => itemNos.Contains(r.item_no)).Where(i => i.combine_sta == "1").Select(i => new { i.item_no }).ToList();
            if (combItems != null && combItems.Count() > 0)
            {
                // The main-supplier setting is read once, before the loop, and applies to every
                // component.
                bool isMainSupply = _poSetSrv.UseMainSupply();//是否使用主供应商
                foreach (var item in combItems)
                {
                    // Each component row is joined to its own item info. A null quantity becomes
                    // 0. sale_flag is taken from the first branch price row whose branch_no shares
                    // the sheet branch's four-character prefix, and is null when there is none.
                    var infos = _rep.t_bd_item_combsplit.Join(_rep.t_bd_item_info, c => c.item_no, i => i.item_no, (c, i) => new { c, i })
                        .Where(r => r.c.comb_item_no == item.item_no).Select(m => new PODetailInfo() { combsplit = m.i, item_qty = m.c.item_qty == null ? 0 : m.c.item_qty.Value,
                            sale_flag = _rep.t_pc_branch_price.Where(b => b.item_no == m.i.item_no && b.branch_no.Substring(0, 4) == master.branch_no.Substring(0, 4)).Select(b => b.sale_flag).FirstOrDefault()
                        }).ToList();//捆绑商品数量
                    if (infos != null && infos.Count > 0)
                    {
                        // The checks run in order for each component: quantity, purchasable status
                        // "1", stock-managed "1", main supplier, then sale flag. The first failure
                        // ends the whole validation.
                        for (int i = 0; i < infos.Count; i++)
                        {
                            if (infos[i].item_qty == 0)
                            {
                                err = $"捆绑商品[{item.item_no}]的成分商品[{infos[i].combsplit.item_no}]数量不能为0!"; ;
                                return false;
                            }
                            if (!infos[i].combsplit.status.Equals("1"))
                            {
                                err = $"捆绑商品[{item.item_no}]的成分商品[{infos[i].combsplit.item_no}]不允许采购!"; ;
                                return false;
                            }
                            if (!infos[i].combsplit.item_stock.Equals("1"))
                            {
                                err = $"捆绑商品[{item.item_no}]的成分商品[{infos[i].combsplit.item_no}]不管理库存!"; ;
                                return false;
                            }
                            // The component's main_supcust must equal the trimmed sheet supplier
                            // exactly. This check runs only when the main-supplier setting is on.
                            if (isMainSupply && !string.Equals(infos[i].combsplit.main_supcust, master.supcust_no.Trim()))
                            {
                                err = $"捆绑商品[{item.item_no}]的成分商品[{infos[i].combsplit.item_no}]的主供应商与选择的供应商不一致!"; ;
                                return false;
                            }
                            string saleFlag = "0";
                            // A sheet whose branch has a "0000" prefix uses the item-level
                            // sale_flag. Other branches use the branch price flag, and a missing
                            // price row counts as "0". By the messages, "3" marks stopped purchase
                            // and "2" marks discontinued.
                            if (master.branch_no.Substring(0, 4) == "0000")
                                saleFlag = infos[i].combsplit.sale_flag;
                            else
                                saleFlag = infos[i].sale_flag ?? "0";
                            if (saleFlag.Equals("3"))
                            {
                                err = $"捆绑商品[{item.item_no}]的成分商品[{infos[i].combsplit.item_no}]是停购商品!"; ;
                                return false;
                            }
                            if (saleFlag.Equals("2"))
                            {
                                err = $"捆绑商品[{item.item_no}]的成分商品[{infos[i].combsplit.item_no}]是淘汰商品!"; ;
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // A bundle with no component rows is rejected, so every bundle must define
                        // its parts.
                        err = $"商品[{item.item_no}]是捆绑商品,需要定义成分商品!"; ;
                        return false;
                    }
                }
            }
            return true;
        }

        #endregion

        #region 淘汰商品
        /// <summary>
        /// 校验是否存在淘汰商品
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        private bool ValidateIsOrNotOutItems(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err)
        {
            // An item counts as discontinued when any branch price row with sale_flag "2" shares
            // the sheet branch's four-character prefix.
            var itemNos = details.Select(c => c.item_no).ToList();
            var discontinueds=_rep.t_pc_branch_price.Where(c => c.sale_flag == "2" && c.branch_no.Substring(0, 4) == master.branch_no.Substring(0, 4) && itemNos.Contains(c.item_no)).Select(c => new
            {
                item_no = c.item_no
            }).ToList();
            if (discontinueds != null && discontinueds.Count > 0)
            {
                // Builds a comma list, so items A and B give "A,B". An item with several matching
                // price rows appears once per row.
                string goods = "";//淘汰商品
                foreach (var item in discontinueds)
                {
                    goods += item.item_no + ",";
                }

                // The message is appended, so any text already in err stays in front of it.
                err += "存在淘汰商品（货号："+ goods.TrimEnd(',')+ "），不能保存";
                
                return false;
            }

            return true;
        }
        #endregion

        /// <summary>
        /// Holds a projection of each bundle component: its item info, the branch-level sale flag
        /// and the component quantity.
        /// </summary>
        private class PODetailInfo
        {
            public t_bd_item_info combsplit;
            public string sale_flag;
            public decimal item_qty;
        }
    }
}
