/*
 * Validates distribution-in sheets (a master row plus detail lines) before they are saved as new,
 * saved as an update, or approved, and builds a readable message for the first check that fails.
 * Each entry point runs the same master checks first: the sending branch, the receiving warehouse
 * and the receiver. It then delegates the source-voucher check to DIValidator and, when the
 * distribution setting for receiving by sheet is on, matches the lines against the source sheet.
 * Approval adds a stock-ceiling check against per-branch targets, while saves add an item check.
 * Only when every step passes does the base validator get the final say.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.DCM.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Domain.Core.Error;

namespace JalviNo.CalteNo.Domain.DCM.Implement
{
    /// <summary>
    /// 配送体系通知单验证器
    /// </summary>
    public class DIValidatorForPos : BaseBusinessValidator<t_im_sheet_master, t_im_sheet_detail>, IDIValidator
    {
        #region Private Fields

        /// <summary>
        /// Service objects are created once per validator instance by field initializers and reused
        /// by every check it runs.
        /// </summary>
        private ISupplyService _supSrv = new SupplyService();
        private IOperService _operSrv = new OperService();
        private IBranchService _branchSrv = new BranchService();
        private IPOSetting _poSetSrv = new POSetting();
        private IDISetting _diSetSrv = new DISetting();
        private IDOSetting _doSetSrv = new DOSetting();

        #endregion

        #region IValidator<t_im_sheet_master,t_im_sheet_detail> 成员

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, so err holds only that
        /// check's message; the base validator runs only when all of them pass.
        /// </summary>
        public override bool ValidateBeforeNewSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus = null)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            if (!ValidateVoucherNo(master, details, ref err))
            {
                return false;
            }

            // The barcode match against the source sheet runs only when TransInBySheet() is on;
            // otherwise lines are not compared with the source voucher at all.
            if (_diSetSrv.TransInBySheet() && !ValidateItemBarcode(master, details, ref err))
            {
                return false;
            }

            // IsHaveInvalidItemNo returns true when it finds a problem, which is why its result is
            // not negated like the other checks.
            if (IsHaveInvalidItemNo(master, details, ref err))
            {
                return false;
            }

            return base.ValidateBeforeNewSave(master, details, ref err, focus);
        }

        /// <summary>
        /// Uses the same sequence as a new save, but applies it to the full detail list; the added,
        /// updated and deleted lists only reach the base validator.
        /// </summary>
        public override bool ValidateBeforeUpdateSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, IList<t_im_sheet_detail> addedDetails, IList<t_im_sheet_detail> updatedDetails, IList<t_im_sheet_detail> deletedDetails, ref string err, FocusHelper focus = null)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            if (!ValidateVoucherNo(master, details, ref err))
            {
                return false;
            }

            if (_diSetSrv.TransInBySheet() && !ValidateItemBarcode(master, details, ref err))
            {
                return false;
            }

            if (IsHaveInvalidItemNo(master, details, ref err))
            {
                return false;
            }

            return base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
        }

        /// <summary>
        /// Approval adds the stock-ceiling check against the receiving warehouse but does not
        /// repeat the invalid-item check done at save time.
        /// </summary>
        public override bool ValidateBeforeApprove(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus = null)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            if(!ValidateVoucherNo(master, details, ref err))
            {
                return false;
            }

            if (!ValidateStockTarget(details, master.d_branch_no, ref err))
            {
                return false;
            }

            if (_diSetSrv.TransInBySheet() && !ValidateItemBarcode(master, details, ref err))
            {
                return false;
            }

            return base.ValidateBeforeApprove(master, details, ref err, focus);
        }

        #endregion

        /// <summary>
        /// 按单收货验证
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        protected virtual bool ValidateItemBarcode(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err)
        {
            // A null voucher number, or one made only of spaces, is treated as missing.
            string voucherNo = (master.voucher_no ?? "").Trim();
            // A missing source voucher fails immediately with a message, because lines cannot be
            // matched without a source sheet.
            if (!string.IsNullOrEmpty(voucherNo))
            {
                // Inner join: a detail line is kept only if its item has an item-info row with
                // stock_type "P", so lines for other stock types are never compared with the
                // source sheet.
                var items = from d in details
                            from i in
                                (from k in _rep.t_bd_item_info
                                 where k.item_no == d.item_no && k.stock_type == "P"
                                 select k)
                            select new { d = d, i = i };

                //left join 上调出站点 按单支持
                var v = from a in items
                        join t in
                            (from k in _rep.t_im_sheet_detail
                             where k.sheet_no == voucherNo
                             select k)
                        on new { itemNo = a.d.item_no.Trim(), barcode = string.IsNullOrEmpty(a.d.item_barcode) ? "" : a.d.item_barcode.Trim() }
                        equals new { itemNo = t.item_no.Trim(), barcode = string.IsNullOrEmpty(t.item_barcode) ? "" : t.item_barcode.Trim() } into left
                        from k in left.DefaultIfEmpty()
                        where k == null
                        select a.d;
                // Materialising here runs the join; each returned line has no source-sheet line
                // with the same trimmed item number and barcode. For example, a line for item A
                // with barcode " B1 " matches a source line A/"B1", while A/"B2" does not and is
                // reported.
                var f = v.ToList<t_im_sheet_detail>();
                StringBuilder errNosb = new StringBuilder();
                foreach (t_im_sheet_detail _d in f)
                {
                    // Each unmatched line becomes one text line with its item number and, when
                    // present, its trimmed barcode.
                    errNosb.Append(string.Format("商品[{0}]", _d.item_no));

                    if (!string.IsNullOrEmpty(_d.item_barcode))
                    {
                        errNosb.Append(string.Format("批次[{0}]", _d.item_barcode.Trim()));
                    }
                    errNosb.Append("\r\n");
                }
                // The leading explanation and the trailing voucher number are added only after at
                // least one unmatched line has been listed, so a fully matching sheet produces no
                // message.
                if (errNosb.Length > 0)
                {
                    errNosb.Insert(0, "【配送设置】中启用直调收货必须按单收货，检测到");
                    errNosb.Append(string.Format("与出库单单[{0}]的批次信息不一致，请处理！", voucherNo.Trim()));
                    err = errNosb.ToString();
                    return false;
                }
                return true;
            }
            else
            {
                err = "无法获取原单号！";
                return false;
            }
        }

        /// <summary>
        /// 直调原单校验
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool ValidateVoucherNo(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err)
        {
            // A new DIValidator is created on each call and does all of the work, including
            // setting err.
            return new DIValidator().ValidateVoucherNo(master, details, ref err);
        }

        /// <summary>
        /// 检验单头
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public override bool ValidateMaster(t_im_sheet_master model, ref string msg)
        {

            // Both checks always run, even after the first one fails, so msg can carry two lines.
            // This lets the user see every problem with the master at once.
            StringBuilder errorSb = new StringBuilder();
            string err = "";
            //检验配送站点
            if (!CheckStock(model, ref err))
            {
                errorSb.AppendLine(err);
            }

            // The receiver is optional; CheckOrderMan passes an empty or blank order_man without
            // any lookup.
            if (!CheckOrderMan(model.order_man, ref err))
            {
                errorSb.AppendLine(err);
            }

            if (errorSb.Length > 0)
            {
                msg = errorSb.ToString();
                return false;
            }

            return true;
        }

        /// <summary>
        /// 上传单据明细检验
        /// </summary>
        /// <param name="param"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public override bool ValidateBeforeBatchInputDetails(System.Collections.Generic.Dictionary<string, object> param, ref string err)
        {
            //中心分店编号
            string branchNo = param.ContainsKey("dBranchNo") ? (dynamic)param["dBranchNo"] : "";
            //登陆分店编号
            string posBranchNo = param.ContainsKey("branchNo") ? (dynamic)param["branchNo"] : "";

            // Only the base check decides the result; the two branch numbers read above do not
            // take part in it.
            if (!base.ValidateBeforeBatchInputDetails(param, ref err))
            {
                return false;
            }
         
            return true;
        }

        /// <summary>
        /// 目标库存校验
        /// </summary>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool ValidateStockTarget(IList<t_im_sheet_detail> details, string branchNo, ref string err)
        {
            //0 不控制,1 按意愿量上限控制 2 按促销量上限控制
            int i = _diSetSrv.StockageBoundIn();
            // A setting of 0 skips the check. Any positive value compares the summed quantity plus
            // current stock with each item's maximum.
            if (i > 0)
            {
                // Detail lines are grouped by item, so repeated lines for one item are summed
                // together. The left join keeps items that have no stock row at the branch.
                var items =
                  from p in details
                  group p by p.item_no into d
                  join s in
                      (from m in _rep.t_im_branch_stock
                       where m.branch_no == branchNo.Trim()
                       select m
                           ) on d.Key equals s.item_no into left
                  from l in left.DefaultIfEmpty()
                  select new { d = d, l = l };


                // Items without a stock-target row are skipped, and a missing stock row or null
                // quantity counts as 0. For example, stock 40 plus lines of 30 and 20 gives 90,
                // which exceeds a max_qty of 80, so the item is listed.
                var results =
                from a in items
                join t in
                    (from target in _rep.t_im_stock_target
                     where target.branch_no == branchNo
                     select target
                     ) on a.d.Key equals t.item_no into left1
                from l1 in left1.DefaultIfEmpty()
                where (l1 != null) && ((a.l == null ? 0 : (a.l.stock_qty ?? 0)) + a.d.Sum(p => p.real_qty ?? 0) > (l1.max_qty ?? 0))
                select
                new { a.d.Key };
                StringBuilder sb = new StringBuilder();
                bool b = true;
                foreach (var a in results)
                {
                    b = false;
                    sb.Append(a.Key + ",");
                }
                if (!b)
                {
                    sb.Insert(0, "商品[");
                    // Drops the trailing comma, so "A,B," becomes the list inside the brackets.
                    sb.Remove(sb.Length - 1, 1);
                    sb.Append("]超出库存上限控制，请处理！");
                    err = sb.ToString();
                    //重要：意愿量上限控制 = 1
                    return i == 1;
                }
            }
            return true;
        }

        #region 私有方法

        /// <summary>
        /// 检验配送站点
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckStock(t_im_sheet_master master, ref string msg)
        {
            //--调入分店为当前分店；
            //--发出分店（总-总，总-加盟商，加盟商-总，省-省，加盟商-加盟商）
            string fromBranchNo = master.branch_no, toBranchNo = master.d_branch_no;
            // The sending branch number must be present and, once trimmed, no longer than four
            // characters. The receiving warehouse number is then compared against it.
            if (string.IsNullOrWhiteSpace(fromBranchNo))
            {
                msg = "发货分店编号为空!";
                return false;
            }
            if (fromBranchNo.Trim().Length > 4)
            {
                msg = "发货分店不对!";
                return false;
            }
            if (string.IsNullOrWhiteSpace(toBranchNo))
            {
                msg = "调入仓库编号为空!";
                return false;
            }
            // The first four characters of the warehouse number identify its branch. For example,
            // sending branch "0101" and warehouse "010102" are rejected as the same branch.
            if (toBranchNo.Trim().Length >= 4 && toBranchNo.Trim().Substring(0, 4) == fromBranchNo.Trim())
            {
                msg = "发货分店和调入仓库所在分店不能相同!";
                return false;
            }
            // Both the sending branch and the receiving warehouse's owning branch must exist, be
            // open and not be sample branches before any relationship rules run.
            t_bd_branch_info fromBranch = _branchSrv.GetOnlyBranch(fromBranchNo.Trim(), 4);
            if (fromBranch == null)
            {
                msg = string.Format("发货分店【{0}】不存在!", fromBranchNo.Trim());
                return false;
            }
            if (_branchSrv.CheckIsClose(fromBranch))
            {
                msg = string.Format("发货分店【{0}】已关闭，禁止发生业务!", fromBranch.branch_no);
                return false;
            }

            if (_branchSrv.CheckIsSampleBranch(fromBranch))
            {
                msg = string.Format("发货分店【{0}】是试用品分店，禁止发生业务!", fromBranch.branch_no);
                return false;
            }

            // The warehouse is looked up twice: by its full number (toBranch) and through
            // GetOnlyBranch with 4 (toBranchInfo). The rules below use one or the other.
            t_bd_branch_info toBranch = _branchSrv.GetBranch(toBranchNo.Trim());
            if (toBranch == null)
            {
                msg = string.Format("调入仓库【{0}】不存在!", toBranchNo.Trim());
                return false;
            }

            t_bd_branch_info toBranchInfo = _branchSrv.GetOnlyBranch(toBranchNo.Trim(), 4);
            if (toBranchInfo == null)
            {
                msg = string.Format("调入仓库【{0}】所在分店不存在!", toBranchNo.Trim());
                return false;
            }
            // When TransferInChainStores() is true, the two checks that block trade type "8" on
            // both sides are skipped.
            bool isChainStores = _doSetSrv.TransferInChainStores();//转仓库提供加盟商之间调货 .2014.7.11


            if (fromBranch.trade_type == "8" && toBranchInfo != null && fromBranch.trade_type == toBranchInfo.trade_type && (!isChainStores))
            {
                msg = "加盟店之间不能进行调货!";
                return false;
            }
            if (fromBranch.trade_type == toBranch.trade_type && fromBranch.trade_type == "8" && (!isChainStores))
            {
                msg = "加盟店之间不能进行调货!";
                return false;
            }

            if (_branchSrv.CheckIsClose(toBranch))
            {
                msg = string.Format("调入仓库【{0}】所在分店已关闭，禁止发生业务!", toBranch.branch_no);
                return false;
            }

            if (_branchSrv.CheckIsSampleBranch(toBranch))
            {
                msg = string.Format("调入仓库【{0}】所在分店是试用品分店，禁止发生业务!", toBranch.branch_no);
                return false;
            }

            // A sending branch of trade type "1" may only send to a warehouse whose header is
            // "0000" with trade type "0" or "2", or to a warehouse whose header is the sending
            // branch itself.
            if (fromBranch.trade_type == "1")
            {
                if (toBranchInfo.branch_header == "0000" && toBranchInfo.trade_type != "0" && toBranchInfo.trade_type != "2")
                {
                    msg = "调入仓库只能为总部、配送中心或该加盟总部/加盟商下属门店!";
                    return false;
                }
                else if (toBranchInfo.branch_header != "0000" && toBranchInfo.branch_header.Trim() != fromBranch.branch_no.Trim())
                {//调入仓库只能为该加盟总部/加盟商下属门店不能为非该属加盟总部/加盟商下属门店
                    msg = "调入仓库只能为总部、配送中心或该加盟总部/加盟商下属门店!";
                    return false;
                }
            }

            // Called for its side effects only; its return value is not used by any rule below.
            _doSetSrv.DcmInOut();

            // These two rules reject pairs where exactly one side has header "0000", unless the
            // relevant side has trade type "1".
            if (toBranchInfo.trade_type != "1" && toBranchInfo.branch_header == "0000" && fromBranch.branch_header.Trim() != "0000")
            {
                msg = string.Format("仓库【{0}】属于总部或下属店【{1}】，不允许与加盟总部/加盟商下属店【{2}】发生业务！", toBranchNo, toBranchInfo.branch_no, fromBranch.branch_no);
                return false;
            }
            if (toBranchInfo.branch_header.Trim() != "0000" && fromBranch.trade_type != "1" && fromBranch.branch_header.Trim() == "0000")
            {
                msg = string.Format("仓库【{0}】属于加盟总部/加盟商下属店【{1}】，不允许与总部或下属店【{2}】发生业务！", toBranchNo, toBranchInfo.branch_no, fromBranch.branch_no);
                return false;
            }

            // Two different branches that both have trade type "1" may not trade with each other.
            if (toBranchInfo.trade_type == "1" && toBranchInfo.trade_type == fromBranch.trade_type && toBranchInfo.branch_no.Trim() != fromBranch.branch_no.Trim())
            {
                msg = string.Format("仓库【{0}】属于加盟总部/加盟商【{1}】，不允许与加盟总部/加盟商【{2}】发生业务！", toBranchNo, toBranchInfo.branch_no, fromBranch.branch_no);
                return false;
            }

            // && binds tighter than ||, so this is two alternatives. The first is a warehouse of
            // type "1" with a "0000"-headed sender of type "3" or "8"; the second is the reverse
            // pairing. The message is chosen by which side is type "1".
            if (toBranchInfo.trade_type == "1" && (fromBranch.trade_type == "3" || fromBranch.trade_type == "8") && fromBranch.branch_header.Trim() == "0000" || fromBranch.trade_type == "1" && (toBranchInfo.trade_type == "3" || toBranchInfo.trade_type == "8") && toBranchInfo.branch_header.Trim() == "0000")
            {
                msg = toBranchInfo.trade_type == "1" ? string.Format("仓库【{0}】属于加盟总部/加盟商【{1}】，不允许与总部下属店【{2}】发生业务！", toBranchNo, toBranchInfo.branch_no, fromBranch.branch_no) : string.Format("仓库【{0}】属于总部下属店【{1}】，不允许与加盟总部/加盟商【{2}】发生业务！", toBranchNo, toBranchInfo.branch_no, fromBranch.branch_no);
                return false;
            }

            // Rejects two branches whose trade types are found in the text "3,8" when their
            // headers differ and neither header is "0000".
            if ("3,8".IndexOf(toBranchInfo.trade_type, 0) != -1 && "3,8".IndexOf(fromBranch.trade_type, 0) != -1 && toBranchInfo.branch_header.Trim() != fromBranch.branch_header.Trim() && toBranchInfo.branch_header.Trim() != "0000" && fromBranch.branch_header.Trim() != "0000")
            {
                msg = string.Format("仓库【{0}】属于加盟总部/加盟商【{1}】，不允许与加盟总部/加盟商【{2}】下属店【{3}】发生业务！", toBranchNo, toBranchInfo.branch_header, fromBranch.branch_header, fromBranchNo);
                return false;
            }
            // A type "3"/"8" warehouse with a non-"0000" header only accepts a type "1" sender
            // that is its own header.
            if (toBranchInfo.trade_type == "3" || toBranchInfo.trade_type == "8")
            {
                if (toBranchInfo.branch_header.Trim() != fromBranch.branch_no.Trim() && toBranchInfo.branch_header.Trim() != "0000" && fromBranch.trade_type == "1")
                {
                    msg = string.Format("仓库【{0}】属于加盟总部/加盟商【{1}】，不允许与加盟总部/加盟商【{2}】发生业务！", toBranchNo, toBranchInfo.branch_header, fromBranch.branch_no);
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// 收货人检验
        /// </summary>
        /// <param name="manNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckOrderMan(string manNo, ref string msg)
        {
            #region 逻辑
            if (string.IsNullOrWhiteSpace(manNo))
            {
                return true;
            }
            // A non-blank receiver must exist as an operator and must not be blocked up; the
            // number is trimmed before lookup and in messages.
            t_sys_operator oper = _operSrv.GetOperator(manNo.Trim());
            if (oper == null)
            {
                msg = string.Format("收货人【{0}】不存在!", manNo.Trim());
                return false;
            }
            if (_operSrv.CheckIsBlockUp(oper))
            {
                msg = string.Format("收货人【{0}】已停用！", manNo.Trim());
                return false;
            }
            #endregion
            return true;
        }



        /// <summary>
        /// 校验商品
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <param name="focus"></param>
        /// <returns></returns>
        private bool IsHaveInvalidItemNo(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus = null)
        {
            // Sheets that carry a source voucher skip this check and report no invalid items,
            // since ValidateItemBarcode covers them when enabled.
            if (!string.IsNullOrEmpty(master.voucher_no))//验证按单入库入库单前，以下判断不成立
            {
                return false;
            }
            // The check runs first with branch_flag and then with branch_no; a true result from
            // either stops the save, and err is left as CheckValidateItemNo set it.
            if (CheckValidateItemNo(master.branch_flag, details, ref err, focus))
            {
                return true;
            }
            if (CheckValidateItemNo(master.branch_no, details, ref err, focus))
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
