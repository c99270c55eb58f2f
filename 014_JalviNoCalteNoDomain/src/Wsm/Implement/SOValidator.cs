/*
 * Validates wholesale sale and return sheets (a master row plus detail lines) before they are
 * saved as new, saved as updates, or approved. Each of the three entry points runs a fixed chain
 * of checks and returns false at the first failure. The reason is left in err, and price failures
 * also add per-item entries to a DetailErrors collection. The save paths run their own checks
 * first and call the base validator last, while approval calls the base validator first. Settings
 * come from the system setting service and lookups from the shared repository, and the warehouse
 * check also reads the logged-in user's branch and area from GlobalContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Wsm.Contract;
using JalviNo.CalteNo.Infrastructure.Repositories;
using System.Data;
using System.Data.SqlClient;
using JalviNo.CalteNo.PublicComponent;
using System.Collections;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Infrastructure;
using JalviNo.CalteNo.Domain.Vip.Implement;

namespace JalviNo.CalteNo.Domain.Wsm.Implement
{
    public partial class SOValidator : BaseBusinessValidator<t_wm_sheet_master, t_wm_sheet_detail>, ISOValidator
    {
        /// <summary>
        /// Collaborators are created once per validator instance and shared by every check.
        /// _sysSetSrv is the only one assigned in the constructor.
        /// </summary>
        private EvmetorRepository _rep = new EvmetorRepository();
        private ICustomerValidator custValid = new CustomerValidator();
        private WM_Valid_Helper validHelp = new WM_Valid_Helper();
        private ISysSettingService _sysSetSrv;
        private IBranchService _branchSrv = new Domain.Bas.Implement.BranchService();

        public SOValidator() : base() {
            _sysSetSrv = new SysSettingService();
        }

        /// <summary>
        /// The three short overrides let callers that do not collect line errors still run the full
        /// checks; the DetailErrors they create is dropped on return.
        /// </summary>
        public override bool ValidateBeforeNewSave(t_wm_sheet_master master, IList<t_wm_sheet_detail> details, ref string err, FocusHelper focus)
        {
            return ValidateBeforeNewSave(master, details, ref err, focus, new DetailErrors());
        }

        public override bool ValidateBeforeUpdateSave(t_wm_sheet_master master, IList<t_wm_sheet_detail> details, IList<t_wm_sheet_detail> addedDetails, IList<t_wm_sheet_detail> updatedDetails, IList<t_wm_sheet_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            return ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus, new DetailErrors());
        }

        public override bool ValidateBeforeApprove(t_wm_sheet_master master, IList<t_wm_sheet_detail> details, ref string err, FocusHelper focus)
        {
            return ValidateBeforeApprove(master, details, ref err, focus, new DetailErrors());
        }

        public override bool ValidateBeforeApprove(t_wm_sheet_master master, IList<t_wm_sheet_detail> details, ref string err, FocusHelper focus, DetailErrors detailErrors)
        {
            // Approval runs the base checks before anything specific to this sheet, the reverse of
            // the order used by the save paths.
            if (!base.ValidateBeforeApprove(master, details, ref err, focus))
            {   
                return false;
            }

            #region 审核前检查付款信息是否正确

            // The payment check below applies only when this setting is exactly "1"; a missing
            // setting falls back to "0" and skips it.
            var supcust_async_vip_str = _sysSetSrv.GetSystemValByVarId("supcust_async_vip", "0", true);//客户资料转会员：0-仅新增，1-新增并同步修改
            bool supcust_async_vip = "1".Equals(supcust_async_vip_str);

            if (supcust_async_vip)
            {
                if (string.IsNullOrWhiteSpace(master.pay_way))
                {
                    err = "付款方式必填！";
                    return false;
                }
                else if (master.pay_way != "CZP")
                {
                    // Any pay_way other than the "CZP" code must exist in the payment info table;
                    // "CZP" is accepted without a lookup.
                    if (!_rep.t_bd_payment_info.Any(p => p.pay_way == master.pay_way))
                    {
                        err = "付款方式无效！";
                        return false;
                    }
                }
            }
            #endregion

            // The referenced-sheet state is checked again at approval, but the voucher-number
            // duplicate check and the warehouse check run only when saving.
            if (!ValidateVoucherSheetState(master, ref err))
            {
                return false;
            }

            //验证客户是否已冻结业务
            if (custValid.ValidFrozenOrder(master.supcust_no))
            {
                err = string.Format("客户[{0}]已冻结业务！", master.supcust_no);
                return false;
            }
            //检查客户信誉额度
            decimal amt = details.Sum(p => p.sub_amt ?? 0M);
            // The amount tested against the credit limit is the sum of all detail sub_amt values
            // with null counted as zero, so lines of 100, null and 50 give 150. Exceeding the
            // limit blocks approval only when ws_promit_lesscredit is "1"; otherwise approval
            // continues.
            if (custValid.ValidOverCredit(master.supcust_no, amt))
            {
                var promit_str = _sysSetSrv.GetSystemValByVarId("ws_promit_lesscredit", "0", true);

                bool isPro = "1".Equals(promit_str);
                if (isPro)
                {
                    err = string.Format("客户[{0}]信誉额度不足！", master.supcust_no);
                    return false;
                }
            }

            //不存在的商品或者淘汰
            if (IsHaveInvalidItemNo(master, details, ref err)) return false;

            // Approval passes false to ValidateWhenStockZero where the save paths pass true, and
            // it uses price rule 2 (approval) instead of 1 (save).
            if (!UnApproveWhenOutOfStock(master, details, ref err, detailErrors)) return false;

            if (!ValidateWhenStockZero(false, master, details, ref err, detailErrors)) return false;

            if (!ValidatePriceAndCost(details, 2, ref err, detailErrors)) return false;

            return true;
        }

        /// <summary>
        /// Runs the customer, member card, header, pay way, voucher number, warehouse and
        /// referenced-sheet checks before any detail-line checks. A null or whitespace-only car_id
        /// skips the member lookup; a non-blank one is trimmed before lookup.
        /// </summary>
        public override bool ValidateBeforeNewSave(t_wm_sheet_master master, IList<t_wm_sheet_detail> details, ref string err, FocusHelper focus, DetailErrors detailErrors)
        {

            if (!custValid.ValidActiveCustom(master.supcust_no))
            {
                err = string.Format("客户[{0}]不存在或无效!", master.supcust_no);
                return false;
            }

            if (master.car_id != null && !string.IsNullOrEmpty(master.car_id.Trim()))
            {
                var v = new VipMemberValidator();
                bool isExisits = v.IsExisits(master.car_id.Trim());
                if (!isExisits)
                {
                    err = string.Format("会员[{0}]不存在或无效！", master.car_id);
                    return false;
                }
            }
            

            if (!validHelp.ValidMasterTitleInfo(master, ref err))
            {
                return false;
            }

            if (!validHelp.ValidPayWay(master, ref err))
            {
                return false;
            }

            if (!ValidateVoucherNo(master, ref err))
            {
                return false;
            }

            if (!CheckStock(master, ref err))
            {
                return false;
            }

            if (!ValidateVoucherSheetState(master, ref err))
            {
                return false;
            }

            //验证套餐组合中是否存在重复商品
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }

            //验证如果单据生成方式为自动，则商品数量行数为1
            if (!ValidateForAutoProcess(master, details, ref err))
            {
                return false;
            }

            if (!CheckPackageRatio(details, ref err))
            {
                return false;
            }

            //不存在的商品或者淘汰
            if (IsHaveInvalidItemNo(master, details, ref err)) return false;

            if (!ValidateWhenStockZero(true, master, details, ref err, detailErrors)) return false;

            //售价是否低于成本价
            if (!ValidatePriceAndCost(details, 1, ref err, detailErrors)) return false;

            // Base validation runs last, so its errors appear only for sheets that pass every
            // check above.
            return base.ValidateBeforeNewSave(master, details, ref err, focus);
        }

        private bool CheckPackageRatio(IList<t_wm_sheet_detail> details, ref string err)
        {
            // Finds the first line whose real quantity is not a whole multiple of its package
            // ratio. For example, 10 with ratio 4 leaves 2 and fails, while 12 passes; lines with
            // ratio 1 are always accepted. Only the first offending line is named in err.
            var firstNotRatioItem = details.FirstOrDefault(p => p.real_qty% p.package_ratio != 0 && p.package_ratio!=1);
            if (firstNotRatioItem != null)
            {
                err = "保存失败，商品"+ firstNotRatioItem.item_no + "的数量【" + firstNotRatioItem.real_qty + "】不是其包装率【" + firstNotRatioItem.package_ratio + "】的倍数！";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the same chain as a new save against the full detail list; the added, updated and
        /// deleted lists are only passed on to the base validator.
        /// </summary>
        public override bool ValidateBeforeUpdateSave(t_wm_sheet_master master, IList<t_wm_sheet_detail> details, IList<t_wm_sheet_detail> addedDetails, IList<t_wm_sheet_detail> updatedDetails, IList<t_wm_sheet_detail> deletedDetails, ref string err, FocusHelper focus, DetailErrors detailErrors)
        {
            if (!custValid.ValidActiveCustom(master.supcust_no))
            {
                err = string.Format("客户[{0}]不存在或无效!", master.supcust_no);
                return false;
            }

            if (master.car_id != null && !string.IsNullOrEmpty(master.car_id.Trim()))
            {
                var v = new VipMemberValidator();
                bool isExisits = v.IsExisits(master.car_id.Trim());
                if (!isExisits)
                {
                    err = string.Format("会员[{0}]不存在或无效！", master.car_id);
                    return false;
                }
            }

            if (!validHelp.ValidMasterTitleInfo(master, ref err))
            {
                return false;
            }

            if (!validHelp.ValidPayWay(master, ref err))
            {
                return false;
            }

            if (!ValidateVoucherNo(master, ref err))
            {
                return false;
            }

            if (!CheckStock(master, ref err))
            {
                return false;
            }

            if (!ValidateVoucherSheetState(master, ref err))
            {
                return false;
            }

            //验证套餐组合中是否存在重复商品
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }

            //验证如果单据生成方式为自动，则商品数量行数为1
            if (!ValidateForAutoProcess(master, details, ref err))
            {
                return false;
            }

            if (!CheckPackageRatio(details, ref err))
            {
                return false;
            }

            //不存在的商品或者淘汰
            if (IsHaveInvalidItemNo(master, details, ref err)) return false;

            if (!ValidateWhenStockZero(true, master, details, ref err, detailErrors)) return false;

            //售价是否低于成本价
            if (!ValidatePriceAndCost(details, 1, ref err, detailErrors)) return false;

            return base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
        }

        /// <summary>
        /// 验证销售单号
        /// </summary>
        public bool ValidateVoucherNo(t_wm_sheet_master master, ref string err)
        {
            ///用户可能修改销售单号，为了防止修改后的单号和其他已存在的单号在数据上产生冲突，必须进行单号验证
            if (!string.IsNullOrEmpty(master.voucher_no))
            {
                // Looks for another sheet, excluding this one by sheet_no, that holds the same
                // trimmed voucher number and is not approved (approve_flag other than "1").
                // Approved sheets do not block reuse, and trimming on both sides makes "V1 " and
                // "V1" collide.
                string attrSheetNo = _rep.t_wm_sheet_master
                                    .Where(t => t.sheet_no != master.sheet_no
                                    && t.voucher_no.Trim() == master.voucher_no.Trim()
                                    && t.approve_flag != "1")
                                    .Select(t => t.sheet_no).FirstOrDefault();

                if (attrSheetNo != null)
                {
                    string sminfo = "";
                    string asminfo = "";
                    // Chooses display names for the message. For SO the referenced document is
                    // named by whether voucher_no contains "SS", and for RI it is a sale sheet;
                    // any other trans_no leaves both names empty.
                    switch (master.trans_no)
                    {
                        case "SO":
                            sminfo = "批发销售单";
                            if (master.voucher_no.Contains("SS"))
                                asminfo = "批发订单";
                            else
                                asminfo = "微店订单";
                            break;
                        case "RI":
                            sminfo = "批发退货单";
                            asminfo = "批发销售单";
                            break;
                    }

                    // Placeholders are out of order: {0} is the referenced document type, {1} this
                    // sheet's type, {2} the voucher number and {3} the sheet that already holds
                    // it.
                    err = string.Format("{0}[{2}]已被其他{1}[{3}]引入，请先审核该单据！", asminfo, sminfo, master.voucher_no, attrSheetNo);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 检查仓库是否有效及权限
        /// </summary>
        public bool CheckStock(t_wm_sheet_master master, ref string err)
        {
            if (string.IsNullOrEmpty(master.branch_no))
            {
                err = "仓库不能为空!";
                return false;
            }

            // Closed branches (IsClose "1") are filtered out in the query, so a closed branch is
            // reported here as missing or invalid.
            var lrs = from t in _rep.t_bd_branch_info
                      where t.branch_no == master.branch_no && t.IsClose != "1"
                      select new
                      {
                          branch_no = t.branch_no,
                          branch_clsno = t.branch_clsno,
                          branch_header = t.branch_header,
                          IsClose = t.IsClose,
                          trade_type = t.trade_type
                      };

            var branch = lrs.FirstOrDefault();

            if (branch == null)
            {
                err = string.Format("仓库[{0}]不存在或无效！", master.branch_no);
                return false;
            }


            // The projection is copied into a branch entity because the branch service checks take
            // t_bd_branch_info; only these five fields are filled.
            t_bd_branch_info branchInfo = new t_bd_branch_info();
            branchInfo.branch_no = branch.branch_no;
            branchInfo.branch_clsno = branch.branch_clsno;
            branchInfo.branch_header = branch.branch_header;
            branchInfo.IsClose = branch.IsClose;
            branchInfo.trade_type = branch.trade_type;

            if (_branchSrv.CheckIsClose(branchInfo))
            {
                err = string.Format("仓库【{0}】已关闭，禁止发生业务!", branch.branch_no);
                return false;
            }

            if (_branchSrv.CheckIsSampleBranch(branchInfo))
            {
                err = string.Format("仓库【{0}】是试用品仓库，禁止发生业务!", branch.branch_no);
                return false;
            }

            string loginBranchNo = GlobalContext.Gvar.LoginBranchNo;

            bool isoper = GlobalContext.Gvar.IsAreaOper;

            string clsno = GlobalContext.Gvar.CBranchAearNo;

            // Area operators with an area number are checked by class prefix; every other user
            // falls to the branch-number check below.
            if (isoper && !string.IsNullOrEmpty(clsno))
            {
                // Area operators may only use warehouses whose class number starts with the
                // operator's area number. For example, area "01" allows class "0103" but not
                // "0203". The comparison is made against the trimmed area value.
                if (branch.branch_clsno.Trim().Length < clsno.Trim().Length
                    || branch.branch_clsno.Trim().Substring(0, clsno.Trim().Length) != clsno.Trim())
                {
                    err = string.Format("仓库【{0}】不存在或没有权限！", branch.branch_no);
                    return false;
                }
            }
            else
            {
                // Non-area users need a branch whose number or header starts with the first four
                // characters of the login branch number. For example, login "00010203" allows
                // branch "0001xx" or any branch whose header starts with "0001". loginBranchNo
                // must have at least four characters, or Substring throws.
                if (!branch.branch_no.StartsWith(loginBranchNo.Substring(0, 4))  //如果是第一级别
                    && !branch.branch_header.StartsWith(loginBranchNo.Substring(0, 4)) //如果是第二级别
                    )
                {
                    err = string.Format("仓库【{0}】不存在或没有权限！", branch.branch_no);
                    return false;
                }
            }

            return true;
        }

        private class C1
        {
            public string sheet_no { get; set; }
            public string item_no { get; set; }
            public string comb_item_no { get; set; }
            public string item_barcode { get; set; }
            public decimal out_qty { get; set; }
            public decimal stock_qty { get; set; }
            public decimal s_qty { get; set; }
            public decimal bs_qty { get; set; }
        }

        #region 销售逻辑验证
        private class PODetailInfo
        {
            public t_bd_item_info combsplit;
            public string sale_flag;
            public decimal item_qty;
        }
        #endregion

        /// <summary>
        /// 验证商品不存在或已淘汰
        /// </summary>
        private bool IsHaveInvalidItemNo(t_wm_sheet_master master, IList<t_wm_sheet_detail> details, ref string err)
        {
            // Returns true when the sheet has a discontinued item, the opposite sense of the other
            // checks. The query reads each requested item's sale flag at the branch given by the
            // first four characters of the sheet's branch number, without taking locks.
            string sqlTxt = @"select i.item_no,info.sale_flag
                                    from t_bd_item_info i with(nolock)
                                    inner join t_pc_branch_price info with(nolock) on info.item_no=i.item_no
                                    where info.branch_no = substring(@branch_no,1,4) and i.item_no in ({0})";
            var batchItemNos = details.Select(c => c.item_no).ToList();

            var sqlPara = new List<SqlParameter>();
            sqlPara.Add(new SqlParameter("@branch_no", master.branch_no));

            var itemParaNames = new List<string>();
            // Each item number gets its own parameter, so two lines give "in
            // (@item_no0,@item_no1)"; a null item number is sent as DBNull.
            for (int idx = 0; idx < batchItemNos.Count; idx++)
            {
                string paraName = "@item_no" + idx;
                itemParaNames.Add(paraName);
                sqlPara.Add(new SqlParameter(paraName, (object)batchItemNos[idx] ?? DBNull.Value));
            }
            // With no details the list becomes '' so the SQL stays valid and returns no rows.
            sqlTxt = string.Format(sqlTxt, itemParaNames.Count > 0 ? string.Join(",", itemParaNames) : "''");

            var lstvalid = this._rep.QueryReadUncommitted<ValidateItem>(sqlTxt, sqlPara.ToArray());
            // A null result is treated as having no invalid items.
            if (lstvalid == null) return false;

            // Only rows with sale_flag "2" fail the check, and all such items are listed together
            // in err, joined by commas.
            if (lstvalid.Any(i => i.sale_flag == "2"))
            {
                var lstItemNo = lstvalid.Where(i => i.sale_flag == "2").Select(e => e.item_no);
                var strItemNo = string.Join(",", lstItemNo.ToArray());
                err = string.Format("商品【{0}】在门店【{1}】已淘汰,禁止发生业务！", strItemNo, master.branch_no);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Row shape for the item query, matching the two columns it selects.
        /// </summary>
        public class ValidateItem
        {
            public string item_no { get; set; }
            public string sale_flag { get; set; }
        }


        public virtual bool ValidatePriceAndCost(IList<t_wm_sheet_detail> details, int opType, ref string err, JalviNo.CalteNo.Entity.DetailErrors detailErrors)
        {
            // The setting is "0" to turn the check off, or four slash-separated flags: the first
            // enables it, the third applies to saving (opType 1) and the fourth to approval
            // (opType 2). For example, "1/0/1/0" checks on save but not on approval; any other
            // shape leaves the check off.
            var sysSets = _sysSetSrv.GetSystemValByVarId(SystemKeyConstants.wm_lowsale_tip, "0", true);//批发价低于成本价提示
            bool tip = false;
            if (sysSets == "0")
            {
                tip = false;
            }
            else
            {
                string[] sets = sysSets.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                if (sets != null && sets.Length == 4 && sets[0] == "1")
                {
                    if (opType == 1 && sets[2] == "1")
                    {
                        tip = true;
                    }
                    else if (opType == 2 && sets[3] == "1")
                    {
                        tip = true;
                    }
                }
            }


            bool isPass = true;
            StringBuilder sb = new StringBuilder();
            sb.Append("款号");
            if (tip)
            {
                // Lines missing either price are skipped. Every line priced below cost is
                // collected, not just the first, and each gets its own detail error keyed by item
                // number.
                foreach (var detail in details)
                {
                    var valid_price = detail.valid_price;
                    var cost_price = detail.cost_price;
                    if (valid_price < cost_price && valid_price != null && cost_price != null)
                    {
                        sb.Append(string.Format("{0},", detail.item_no));

                        detailErrors.AddDetailError(((BaseBusinessDetail)detail).item_no, "批发价低于成本价！");
                        isPass = false;
                    }
                }
            }

            // The message is the prefix, then each failing item number followed by a comma, then a
            // save or approve suffix chosen by opType; any opType other than 1 uses the approve
            // wording.
            if (!isPass)
            {
                if (opType == 1)
                {
                    sb.Append("批发价低于成本价，不允许保存!");
                }
                else
                {
                    sb.Append("批发价低于成本价，不允许审核!");
                }

                err = sb.ToString();
                return false;
            }

            return true;
        }


        public bool ValidateVoucherSheetState(t_wm_sheet_master master, ref string err)
        {
            if (!string.IsNullOrEmpty(master.voucher_no))
            {
                // Checks the referenced document itself rather than other sheets that reference
                // it. A local sheet whose sheet_no equals the trimmed voucher number fails when
                // its order_status is "2" (finished) or "3" (terminated); other statuses pass.
                var attrSheetNo = _rep.t_wm_sheet_master
                                    .Where(t => t.sheet_no == master.voucher_no.Trim())
                                    .Select(t => new
                                    {
                                        order_status = t.order_status,
                                        sheet_no = t.sheet_no
                                    })
                                    .FirstOrDefault();

                if (attrSheetNo != null)
                {
                    if (attrSheetNo.order_status == "2")
                    {
                        err = "您所引用的单据" + attrSheetNo.sheet_no + "已经完成！";
                        return false;
                    }
                    else if (attrSheetNo.order_status == "3")
                    {
                        err = "您所引用的单据" + attrSheetNo.sheet_no + "已经终止！";
                        return false;
                    }
                }
                else
                {
                    // Only when no local sheet matches is the voucher looked up among online mall
                    // orders. It blocks only for ver "2" with IsDownload "1" (already imported) or
                    // "2" (cancelled), and an unknown voucher number passes.
                    var remote = _rep.t_order_bill_weixin
                                        .Where(t => t.sheet_no == master.voucher_no.Trim())
                                        .Select(t => new
                                        {
                                            ver = t.ver,
                                            IsDownload = t.IsDownload,
                                            sheet_no = t.sheet_no
                                        })
                                        .FirstOrDefault();

                    if (remote != null && remote.ver == "2" && !string.IsNullOrWhiteSpace(remote.IsDownload))
                    {
                        #region 如果是微商城订单
                        if (remote.IsDownload == "1")
                        {
                            err = "您所引用的单据" + remote.sheet_no + "已经被引入！";
                            return false;
                        }
                        else if (remote.IsDownload == "2")
                        {
                            err = "您所引用的单据" + remote.sheet_no + "已经取消！";
                            return false;
                        }
                        #endregion
                    }
                }
            }
            return true;
        }
    }
}
