/*
 * Checks price-flow sheets, a master with its detail rows, before a new save, an update save and
 * an approval, and reports the first failure as text through a ref string. A new save checks only
 * that the master's branch may be used. An update save or an approval also needs a sheet number
 * and at least one detail unless the sheet is imported. It then reads the stored master again so
 * that a sheet deleted or approved by someone else is refused, and runs the detail checks
 * CheckDeletedDetails and CheckValidateItemNo. The branch check limits the branch to what the
 * logged-in operator's global context allows.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Domain.Stm.Contract;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.Domain.Stm.Implement
{
    public partial class PCValidator : BaseBusinessValidator<t_pc_price_flow_master, t_pc_price_flow_detail>, IPCValidator
    {
        /// <summary>
        /// Each validator instance creates its own branch service and repository; both are shared
        /// by all the checks below.
        /// </summary>
        IBranchService _cusSrv = new BranchService();
        EvmetorRepository _rep = new EvmetorRepository();
        /// <summary>
        /// Details are not examined on a new save; only the master's branch rules apply.
        /// </summary>
        public override bool ValidateBeforeNewSave(t_pc_price_flow_master master, IList<t_pc_price_flow_detail> details, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err)) return false;
            return true;
        }

        /// <summary>
        /// Steps run in order and stop at the first failure: master branch, sheet number, detail
        /// count, stored sheet state, updated details, then all details.
        /// </summary>
        public override bool ValidateBeforeUpdateSave(t_pc_price_flow_master master, IList<t_pc_price_flow_detail> details,
           IList<t_pc_price_flow_detail> addedDetails,
           IList<t_pc_price_flow_detail> updatedDetails,
           IList<t_pc_price_flow_detail> deletedDetails, 
           ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err)) return false;
            if (string.IsNullOrEmpty(master.sheet_no))
            {
                err = "单据号为空！";
                return false;
            }

            // An import flag of exactly "1" lets an imported sheet have no details; any other
            // value, null included, needs at least one detail row.
            if (string.IsNullOrEmpty(master.import_flag) || master.import_flag != "1")
            {
                if (details.Count <= 0)
                {
                    err = "明细数据不能为空，请输入！";
                    return false;
                }
            }
            // Looks up the sheet by number in the database, so the decision rests on the stored
            // state and not on the copy being edited.
            Expression<Func<t_pc_price_flow_master, bool>> exp = e => e.sheet_no == master.sheet_no;
            var dbSheetNo = _rep.Query<t_pc_price_flow_master, string>(exp, e => e.sheet_no, true).FirstOrDefault();
            if (dbSheetNo == null)
            {
                err = "单据已被删除，请刷新！";
                return false;
            }
            // The stored approval flag is checked, so a sheet approved in another session after it
            // was opened here cannot be saved again.
            if (dbSheetNo.approve_flag == "1")
            {
                err = "单据已被审核，请重新打开单据！";
                return false;
            }
            // Only changed rows are checked against deletion, so an update to a row that is no
            // longer stored is refused before its item numbers are validated.
            if (updatedDetails != null && updatedDetails.Count > 0)
            {
                List<t_pc_price_flow_detail> dbDetail;
                if (!CheckDeletedDetails(master.sheet_no, updatedDetails.ToList(), out dbDetail, ref err, focus))
                    return false;
                //已进行必要校验            
                if (!CheckValidateItemNo(master, updatedDetails, ref err, focus))
                    return false;
            }
            // Item numbers are then checked for every current detail, added and unchanged rows
            // included.
            if (details != null && details.Count > 0)
            {
                if (!CheckValidateItemNo(master, details, ref err, focus))
                    return false;
            }
            return true;
        }

       
        /// <summary>
        /// Approval repeats the update-save checks, but every detail, not just the changed rows, is
        /// checked against deletion.
        /// </summary>
        public override bool ValidateBeforeApprove(t_pc_price_flow_master master, IList<t_pc_price_flow_detail> details,
            ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err)) return false;
            if (string.IsNullOrEmpty(master.sheet_no))
            {
                err = "单据号为空！";
                return false;
            }

            if (string.IsNullOrEmpty(master.import_flag) || master.import_flag != "1")
            {
                if (details.Count <= 0)
                {
                    err = "明细数据不能为空，请输入！";
                    return false;
                }
            }
            //不应该使用缓存，应该查询数据库！
            var existsMst = _rep.t_pc_price_flow_master.Where(e => e.sheet_no == master.sheet_no).Select(e => new { sheet_no = e.sheet_no, approve_flag = e.approve_flag }).FirstOrDefault();
            if (existsMst == null)
            {
                err = "单据已被删除，请刷新！";
                return false;
            }
            if (existsMst.approve_flag == "1")
            {
                err = "单据已被审核，请重新打开单据！";
                return false;
            }
            // Every detail row must still exist in the database before the sheet may be approved.
            if (details != null && details.Count > 0)
            {
                List<t_pc_price_flow_detail> dbDetail;
                if (!CheckDeletedDetails(master.sheet_no, details.ToList(), out dbDetail, ref err, focus))
                    return false;
            }
            //已进行必要校验            
            if (!CheckValidateItemNo(master, details, ref err, focus))
                return false;            
            return true;
        }

        /// <summary>
        /// The branch is checked only when branch_list is empty; a sheet with a branch list skips
        /// the single-branch check. Errors are collected with AppendLine, so a failed message ends
        /// with a line break, e.g. "分店编号为空!" plus a newline.
        /// </summary>
        public override bool ValidateMaster(t_pc_price_flow_master master, ref string msg)
        {
            StringBuilder sb = new StringBuilder();
            string err = "";
            if (string.IsNullOrEmpty(master.branch_list))
            {
                if (!checkCustomer(master.branch_no, ref err))
                {
                    sb.AppendLine(err);
                }
            }
            if (sb.Length > 0)
            {
                msg = sb.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks run in order: the number is present, the branch exists, it is not closed, its
        /// trade type is allowed, and then the operator's scope.
        /// </summary>
        private bool checkCustomer(string branch_no, ref string err)
        {
            // A null branch_no returns the error, as an empty one does.
            if (string.IsNullOrEmpty(branch_no?.Trim()))
            {
                err = "分店编号为空!";
                return false;
            }
            var cur = _cusSrv.GetBranchInfo(branch_no);
            if (cur == null)
            {
                err = string.Format("分店[{0}]不存在!", branch_no.Trim());
                return false;
            }
            if (_cusSrv.CheckIsClose(cur))
            {
                err = string.Format("分店【{0}】已关闭，禁止发生任何业务！", cur.branch_no);
                return false;
            }
            // Trade type is found by substring search in "0|1|2|3|8". For example, "2" is found at
            // index 4 and passes, and "5" gives -1 and is refused.
            if ("0|1|2|3|8".IndexOf(cur.trade_type) == -1)
            {
                err = string.Format("分店【{0}】不存在或没有权限！", cur.branch_no);
                return false;
            }

            var loginBranchNo = PublicComponent.GlobalContext.Gvar.LoginBranchNo;
            var isAreaOper = PublicComponent.GlobalContext.Gvar.IsAreaOper;
            var cBranchAearNo = PublicComponent.GlobalContext.Gvar.CBranchAearNo;
            var branchHeader = PublicComponent.GlobalContext.Gvar.BranchHeader;
            var tradeType = PublicComponent.GlobalContext.Gvar.TradeType;

            // An area operator with an area number may use only branches whose trimmed class
            // number starts with that area number. For example, area "01" allows class "0103" but
            // refuses "0203".
            if (isAreaOper && !string.IsNullOrEmpty(cBranchAearNo))
            {
                // A class number shorter than the area number is refused.
                if (cur.branch_clsno.Trim().Length < cBranchAearNo.Trim().Length || cur.branch_clsno.Trim().Substring(0, cBranchAearNo.Trim().Length) != cBranchAearNo.Trim())
                {
                    err = string.Format("分店【{0}】不存在或没有权限！", cur.branch_no);
                    return false;
                }
            }
            else
            {
                // Login branch "0000" may use any branch that passed the earlier checks.
                if ("0000".Equals(loginBranchNo))
                    return true;

                // Trade type "1" operators may use only branches whose header is the login branch
                // or their own header. Other operators need a branch number that starts with the
                // first four characters of the login branch. For example, login "010203" allows
                // "010255" but not "020101".
                if (("1".Equals(tradeType)))
                {
                    if (cur.branch_header != loginBranchNo && cur.branch_header != branchHeader)
                    {
                        err = string.Format("分店【{0}】不存在或没有权限！", cur.branch_no);
                        return false;
                    }
                }
                else if (!cur.branch_no.StartsWith(loginBranchNo.Substring(0, 4)))
                {
                    err = string.Format("分店【{0}】不存在或没有权限！", cur.branch_no);
                    return false;
                }
            }
            // Reached when the area prefix matches or the header or prefix rule passes.
            return true;
        }
    }
}
