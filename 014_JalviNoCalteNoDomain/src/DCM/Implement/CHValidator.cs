/*
 * Validates the header of an order sheet (t_im_sheet_master) before it is saved, updated or
 * approved. ValidateMaster runs CheckStock on the warehouse and CheckOrderMan on the order person,
 * and collects each failure message into one string. The three save/approve overrides then run
 * CheckVoucherSheet on any referenced source sheet and finally defer to the base validator,
 * stopping at the first failure. CheckStock's permission rules depend on the logged-in session
 * values in GlobalContext.Gvar and on the DOSetting in/out flag. Source-sheet checks query the
 * repository for other order sheets and for wholesale sales sheets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Linq.Expressions;
using System.Transactions;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.PublicComponent;
using JalviNo.CalteNo.Domain.DCM.Contract;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.Domain.DCM.Implement
{
    /// <summary>
    /// 订货业务校验
    /// </summary>
    public class CHValidator : BaseBusinessValidator<t_im_sheet_master, t_im_sheet_detail>, ICHValidator
    {
        /// <summary>
        /// Collaborators are created once per validator instance; CheckStock uses _branchSrv and
        /// _doSetSrv, CheckOrderMan uses _operSrv, and CheckVoucherSheet queries _rep.
        /// </summary>
        ISupplyService _supSrv = new SupplyService();
        IOperService _operSrv = new OperService();
        IBranchService _branchSrv = new BranchService();
        IPOSetting _poSetSrv = new POSetting();
        IDOSetting _doSetSrv = new DOSetting();
        EvmetorRepository _rep = new EvmetorRepository();

        /// <summary>
        /// 表头数据合法性校验
        /// </summary>
        /// <param name="model">订货单单据</param>
        /// <param name="msg">校验结果，true-校验通过；false-校验不通过，msg保存校验失败原因</param>
        /// <returns></returns>
        public override bool ValidateMaster(t_im_sheet_master model, ref string msg)
        {
            
            // Both checks always run, so a sheet with a bad warehouse and a bad order person
            // reports both lines; msg is only assigned when at least one check fails.
            StringBuilder errMsg = new StringBuilder();
            string tmpMsg = "";
            //1.检查仓库
            {
                // tmpMsg is shared by both checks but is read only right after a check returns
                // false, so a stale value is never appended.
                if (!CheckStock(model, ref tmpMsg))
                {
                    errMsg.AppendLine(tmpMsg);
                }
            }
            //2、检查制单人
            {
                if (!CheckOrderMan(model.order_man, ref tmpMsg))
                {
                    errMsg.AppendLine(tmpMsg);
                }
            }
            if (errMsg.Length > 0)
            {
                msg = errMsg.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks run from cheapest to most specific, returning the first failure: blank code,
        /// unknown warehouse, closed warehouse, sample warehouse, then the login-scope permission
        /// rule.
        /// </summary>
        private bool CheckStock(t_im_sheet_master master, ref string msg)
        {
            string branchNo = master.branch_no;
            //1.仓库编码为空
            if (string.IsNullOrWhiteSpace(branchNo))
            {
                msg = "调出仓库编号为空!";
                return false;
            }
            //2.仓库不存在
            var branch = _branchSrv.GetBranch(branchNo.Trim());
            if (branch == null)
            {
                msg = string.Format("仓库【{0}】不存在!", branchNo.Trim());
                return false;
            }
            //3.仓库已关闭
            if (_branchSrv.CheckIsClose(branch))
            {
                msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", branch.branch_no);
                return false;
            }
            //4.试销品仓库
            if (_branchSrv.CheckIsSampleBranch(branch))
            {
                msg = string.Format("仓库【{0}】是试用品仓库，禁止发生业务!", branch.branch_no);
                return false;
            }
            {
                // These session values decide which warehouses the current operator may use.
                var loginBranchNo = GlobalContext.Gvar.LoginBranchNo;
                var areaOper = GlobalContext.Gvar.IsAreaOper;
                var cbranchAearNo = GlobalContext.Gvar.CBranchAearNo;
                var tradeType = GlobalContext.Gvar.TradeType;
                var branchHeader = GlobalContext.Gvar.BranchHeader;

                bool isInOutTrs = _doSetSrv.DcmInOut();
                //总部跨区订货
                if (areaOper && !string.IsNullOrEmpty(cbranchAearNo))
                {
                    if (branch.branch_clsno.Trim().Substring(0, cbranchAearNo.Trim().Length) != cbranchAearNo)
                    {
                        msg = string.Format("仓库【{0}】不存在或没有权限！", branchNo);
                        return false;
                    }
                }
                else
                {
                    //总部直供,直接判断
                    if (tradeType == "1")
                    {
                        if (branch.branch_header != loginBranchNo)
                        {
                            msg = string.Format("仓库【{0}】不存在或没有权限！", branchNo);
                            return false;
                        }
                    }
                    else//MIS
                    {
                        // The prefix rule is skipped only when the login branch starts with "0000"
                        // and the in/out setting is on; otherwise login "0102A" accepts warehouse
                        // "0102001" and rejects "0305001".
                        if (loginBranchNo.Substring(0, 4) != ("0000") || !isInOutTrs)
                        {
                            if (!(branchNo.StartsWith(loginBranchNo.Substring(0, 4))))
                            {
                                msg = string.Format("仓库【{0}】不存在或没有权限！", branchNo);
                                return false;
                            }
                        }
                    }


                }
            }
            return true;
        }

        /// <summary>
        /// A blank person code counts as valid; a given code must match an existing operator who is
        /// not blocked. Codes are trimmed before lookup and in messages.
        /// </summary>
        private bool CheckOrderMan(string manNo, ref string msg)
        {
            //1.发货人为空，不校验
            if (string.IsNullOrWhiteSpace(manNo))
            {
                return true;
            }
            //2.发货人不存在
            var oper = _operSrv.GetOperator(manNo.Trim());
            if (oper == null)
            {
                msg = string.Format("发货人【{0}】不存在!", manNo.Trim());
                return false;
            }
            //3.发货人无效
            if (_operSrv.CheckIsBlockUp(oper))
            {
                msg = string.Format("发货人【{0}】已停用！", manNo.Trim());
                return false;
            }
            return true;
        }

        /// <summary>
        /// 订货单保存前检验
        /// </summary>
        /// <param name="master">订货单单据对象，即新增后的单据对象</param>
        /// <param name="details">订货单单据对象，即新增后的单据对象</param>
        /// <param name="err">校验结果，true-校验通过；false-校验不通过，err保存失败原因</param>
        /// <param name="focus">主表提示对象，如果校验失败，指定焦点聚焦的控件和msg</param>
        /// <returns></returns>
        public override bool ValidateBeforeNewSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            //1.检查订货单主表
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            //2.原单单号检查
            if (!CheckVoucherSheet(master, ref err))
            {
                return false;
            }
            var result = base.ValidateBeforeNewSave(master, details, ref err, focus);
            return result;
        }

        /// <summary>
        /// 订货单修改保存前检验
        /// </summary>
        /// <param name="master">更改后的订货单单据对象，含订货单列表明细项</param>
        /// <param name="err">校验结果，true-校验通过；false-校验不通过，err保存失败原因</param>
        /// <returns></returns>
        public override bool ValidateBeforeUpdateSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, IList<t_im_sheet_detail> addedDetails, IList<t_im_sheet_detail> updatedDetails, IList<t_im_sheet_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            //1.检查订货单主表
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            //2.原单单号检查
            if (!CheckVoucherSheet(master, ref err))
            {
                return false;
            }
            var result = base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
            return result;
        }

        /// <summary>
        /// 订货审核前检验
        /// </summary>
        /// <param name="master">订货单单据对象，即新增后的单据对象</param>
        /// <param name="err">校验结果，true-校验通过；false-校验不通过，err保存失败原因</param>
        /// <returns></returns>
        public override bool ValidateBeforeApprove(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            //1.检查订货单主表
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            //2.原单单号检查
            if (!CheckVoucherSheet(master, ref err))
            {
                return false;
            }
            var result = base.ValidateBeforeApprove(master, details, ref err, focus);
            return result;
        }

        public override bool ValidateBeforeBatchInputDetails(Dictionary<string, object> param, ref string err)
        {
            string branchNo = param.ContainsKey("branchNo") ? (dynamic)param["branchNo"] : "";
            if (!base.ValidateBeforeBatchInputDetails(param, ref err))
                return false;
            return true;
        }

        /// <summary>
        /// 检查引用单据的状态
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckVoucherSheet(t_im_sheet_master master, ref string msg)
        {
            //1.原单单号
            var voucher_sheet = (master.voucher_no ?? "").Trim();
            if (!string.IsNullOrEmpty(voucher_sheet))
            {
                //原单类型
                var sht_type = voucher_sheet.Substring(0, 2);
                //原单对象
                t_im_sheet_master voucher_master = null;
                t_wm_sheet_master voucher_master_so = null;

                //1.引用的原单是否已经被引用过了
                voucher_master = _rep.t_im_sheet_master.FirstOrDefault(t => t.voucher_no == voucher_sheet && t.sheet_no != master.sheet_no);
                // Only a "DO" source is limited to one referencing sheet; an "SO" source found
                // here is still allowed.
                if (voucher_master != null && sht_type == "DO")
                {
                    msg = "引用的直调出库单已经被引用过了！";
                    return false;
                }

                //2.引用的原单是否已经被删除
                switch (sht_type)
                {
                    case "DO":
                        // voucher_master is reassigned from the duplicate-reference result to the
                        // source sheet itself, which the approval check below reads.
                        voucher_master = _rep.t_im_sheet_master.FirstOrDefault(t => t.sheet_no == voucher_sheet);
                        if (voucher_master == null)
                        {
                            msg = "引用的直调出库单已被删除！";
                            return false;
                        }
                        break;
                    case "SO":
                        voucher_master_so = _rep.t_wm_sheet_master.FirstOrDefault(t => t.sheet_no == voucher_sheet);
                        if (voucher_master_so == null)
                        {
                            msg = "引用的批发销售单已被删除！";
                            return false;
                        }
                        break;
                    default:
                        throw new Exception("单据类型无效，不支持的原单类型。");
                }

                //3.引用的原单是否审核通过
                if (sht_type == "DO" && voucher_master.approve_flag == "1")
                {
                    msg = "引用的直调出库单已经被审核！";
                    return false;
                }
                if (sht_type == "SO" && voucher_master_so.approve_flag == "1")
                {
                    msg = "引用的批发销售单已经被审核！";
                    return false;
                }
            }
            return true;
        }
    }
}
