/*
 * Checks rebate sheets before they are saved new, saved as an update, approved or stopped. The
 * save and approve paths run the same two checks in order, and the first failure stops the path
 * and leaves its message in err: CheckBranch tests the branch on the master, and CheckDetails
 * tests the detail rates and looks up the codes in the repository. Only when both pass does the
 * base validator run its own checks. ValidateBeforeStop stands apart and works from the stored
 * copy of the sheet. Both fields are created with each validator instance.
 */
namespace JalviNo.CalteNo.Domain.Fim.Implement
{
    using Bas.Contract;
    using Bas.Implement;
    using Contract;
    using Core;
    using Entity;
    using Infrastructure.Repositories;
    using GlobalContext = JalviNo.CalteNo.PublicComponent.GlobalContext;
    using System.Collections.Generic;
    using System;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// 返利单据验证器
    /// </summary>
    public class GFValidator : FimBaseSheetValidator<t_fm_rebate_master, t_fm_rebate_detail>, IGFValidator
    {
        /// <summary>
        /// 门店服务
        /// </summary>
        private IBranchService _branchSrv = new BranchService();

        /// <summary>
        /// 仓储
        /// </summary>
        protected EvmetorRepository _rep = new EvmetorRepository();

        /// <summary>
        /// 保存新单据
        /// </summary>
        /// <param name="master">主单信息</param>
        /// <param name="details">明细信息</param>
        /// <param name="err">消息</param>
        /// <param name="focus">焦点</param>
        /// <returns>是否成功</returns>
        public override bool ValidateBeforeNewSave(t_fm_rebate_master master, IList<t_fm_rebate_detail> details, ref string err, FocusHelper focus)
        {
            // CheckBranch sets err through out, so on success err is string.Empty when
            // CheckDetails and the base check run.
            if (!this.CheckBranch(master.branch_no, out err))
            {
                return false;
            }

            // Detail checks come after the branch check, so a sheet with both a bad branch and bad
            // details reports only the branch message.
            if (!this.CheckDetails(master, details, ref err))
            {
                return false;
            }

            // The base checks run only when both checks in this class have passed, and their
            // result is returned unchanged.
            bool result = base.ValidateBeforeNewSave(master, details, ref err, focus);
            return result;
        }

        /// <summary>
        /// 更新保存单据
        /// </summary>
        /// <param name="master">主单信息</param>
        /// <param name="details">明细信息</param>
        /// <param name="addedDetails">新增明细</param>
        /// <param name="updatedDetails">修改明细</param>
        /// <param name="deletedDetails">删除的明细</param>
        /// <param name="err">返回消息</param>
        /// <param name="focus">焦点</param>
        /// <returns>是否成功</returns>
        public override bool ValidateBeforeUpdateSave(t_fm_rebate_master master, IList<t_fm_rebate_detail> details, IList<t_fm_rebate_detail> addedDetails, IList<t_fm_rebate_detail> updatedDetails, IList<t_fm_rebate_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            // This is the same order as the new-save path: branch first, then details, then the
            // base update checks with the added, updated and deleted lists.
            if (!this.CheckBranch(master.branch_no, out err))
            {
                return false;
            }

            if (!this.CheckDetails(master, details, ref err))
            {
                return false;
            }

            bool result = base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
            return result;
        }

        /// <summary>
        /// 审核验证
        /// </summary>
        /// <param name="master">主表数据</param>
        /// <param name="details">明细数据</param>
        /// <param name="err">返回消息</param>
        /// <param name="focuse">错误跳转焦点的位置</param>
        /// <returns>t-是否审核验证成功，f-否</returns>
        public override bool ValidateBeforeApprove(t_fm_rebate_master master, IList<t_fm_rebate_detail> details, ref string err, FocusHelper focuse)
        {
            // Approval repeats the branch and detail checks on the data it is given, not on the
            // stored sheet.
            if (!this.CheckBranch(master.branch_no, out err))
            {
                return false;
            }

            if (!this.CheckDetails(master, details, ref err))
            {
                return false;
            }

            bool result = base.ValidateBeforeApprove(master, details, ref err, focuse);
            return result;
        }

        /// <summary>
        /// 检验单据
        /// </summary>
        /// <param name="master">主表数据</param>
        /// <param name="details">明细数据</param>
        /// <param name="err">返回消息</param>
        /// <returns>是否通过</returns>
        private bool CheckDetails(t_fm_rebate_master master, IList<t_fm_rebate_detail> details, ref string err)
        {
            // A null or empty detail list skips every detail check and passes.
            if (details != null && details.Count > 0)
            {
                foreach (var item in details)
                {
                    // Both ends are allowed, so 0 and 100 pass while -1 or 100.5 fail. The first
                    // bad row stops the loop.
                    if (item.rebate_rate < 0 || item.rebate_rate > 100)
                    {
                        err = "返利比例范围必须在0~100之间!";
                        return false;
                    }
                }

                // Rows are grouped by type_no, and each group's codes are checked against a
                // different table. Groups with keys other than "1", "2" and "3" are not checked.
                var subjectGrp = details.GroupBy(x => x.type_no).ToList();
                foreach (var grp in subjectGrp)
                {
                    // Codes are trimmed and uppercased, so the lookups below ignore case.
                    List<string> itemNos = grp.Select(x => x.item_no.Trim().ToUpper()).ToList();

                    if ("1".Equals(grp.Key))
                    {
                        List<string> sysItemNos = this._rep
                            .t_bd_item_info
                            .Where(x => itemNos.Contains(x.item_no.ToUpper()))
                            .Select(x => x.item_no.ToUpper())
                            .ToList();

                        // Except also removes repeated codes, so each missing code is named once.
                        // For example, the codes "a01 " and "B02" with only "A01" stored give the
                        // message 商品编码[B02]不存在!.
                        List<string> errItemNos = itemNos.Except(sysItemNos).ToList();
                        if (errItemNos != null && errItemNos.Count > 0)
                        {
                            StringBuilder sb = new StringBuilder();
                            foreach (var itemNo in errItemNos)
                            {
                                sb.AppendFormat("[{0}]", itemNo);
                            }
                            err = string.Format("商品编码{0}不存在!", sb);
                            // The first group with missing codes stops the check, so codes from
                            // later groups are not reported.
                            return false;
                        }
                    }
                    else if ("2".Equals(grp.Key))
                    {
                        // Type "2" codes are matched against item class numbers, which are trimmed
                        // and uppercased on both sides.
                        List<string> sysItemClsNos = this._rep
                            .t_bd_item_cls
                            .Where(x => itemNos.Contains(x.item_clsno.Trim().ToUpper()))
                            .Select(x => x.item_clsno.Trim().ToUpper())
                            .ToList();

                        List<string> errItemNos = itemNos.Except(sysItemClsNos).ToList();
                        if (errItemNos != null && errItemNos.Count > 0)
                        {
                            StringBuilder sb = new StringBuilder();
                            foreach (var itemNo in errItemNos)
                            {
                                sb.AppendFormat("[{0}]", itemNo);
                            }
                            err = string.Format("类别编码{0}不存在!", sb);
                            return false;
                        }
                    }
                    else if ("3".Equals(grp.Key))
                    {
                        // Type "3" codes are matched against brand codes in the same way.
                        List<string> sysItemClsNos = this._rep
                            .t_bd_item_brand
                            .Where(x => itemNos.Contains(x.item_brand.Trim().ToUpper()))
                            .Select(x => x.item_brand.Trim().ToUpper())
                            .ToList();

                        List<string> errItemNos = itemNos.Except(sysItemClsNos).ToList();
                        if (errItemNos != null && errItemNos.Count > 0)
                        {
                            StringBuilder sb = new StringBuilder();
                            foreach (var itemNo in errItemNos)
                            {
                                sb.AppendFormat("[{0}]", itemNo);
                            }
                            err = string.Format("品牌编码{0}不存在!", sb);
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 验证门店
        /// </summary>
        /// <param name="branchNo">门店编号</param>
        /// <param name="err">返回消息</param>
        /// <returns>是否通过</returns>
        protected override bool CheckBranch(string branchNo, out string err)
        {
            err = string.Empty;

            if (string.IsNullOrWhiteSpace(branchNo))
            {
                err = "分店编号为空!";
                return false;
            }

            // A missing branch gives a "does not exist" message with the trimmed number.
            t_bd_branch_info model = this._branchSrv.GetOnlyBranch(branchNo, 4);
            if (model == null)
            {
                err = string.Format("分店[{0}]不存在!", branchNo.Trim());
                return false;
            }

            // A branch counts as closed only when IsClose is exactly "1".
            if (model.IsClose == "1")
            {
                err = string.Format("分店【{0}】已关闭！", branchNo);
                return false;
            }

            // trade_type must appear inside the string "0|1|2|3|8". For example, "3" passes and
            // "5" fails.
            if ("0|1|2|3|8".IndexOf(model.trade_type) == -1)
            {
                err = string.Format("分店【{0}】不存在或没有权限！", model.branch_no);
                return false;
            }

            string loginBranchNo = GlobalContext.Gvar.LoginBranchNo;
            bool isAreaOper = GlobalContext.Gvar.IsAreaOper;
            string loginAreaNo = GlobalContext.Gvar.CBranchAearNo;
            // A region operator is limited by the branch class prefix, and the store-prefix rule
            // below does not apply to them. For example, with area "01", branch_clsno "0103"
            // passes. A branch_clsno shorter than the area code is refused.
            if (isAreaOper && !string.IsNullOrEmpty(loginAreaNo))
            {
                if (model.branch_clsno.Trim().Length < loginAreaNo.Trim().Length || model.branch_clsno.Trim().Substring(0, loginAreaNo.Trim().Length) != loginAreaNo.Trim())
                {
                    err = string.Format("分店【{0}】不存在或没有权限！", model.branch_no);
                    return false;
                }
            }
            else if (loginBranchNo != "0000" && !(model.branch_no.StartsWith(loginBranchNo.Substring(0, 4)) || model.branch_header == loginBranchNo))
            {
                err = string.Format("分店【{0}】不存在或没有权限！", model.branch_no);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 终止单据前 检查单据
        /// </summary>
        /// <param name="master">主表数据</param>
        /// <param name="details">明细数据</param>
        /// <param name="err">返回消息</param>
        /// <returns>是否可以终止</returns>
        public bool ValidateBeforeStop(t_fm_rebate_master master, IList<t_fm_rebate_detail> details, ref string err)
        {
            // Without a sheet number there is nothing stored to compare against, so the stop is
            // refused.
            if (string.IsNullOrEmpty(master.sheet_no))
            {
                err = "单据号为空！";
                return false;
            }

            // The sheet is read again from the repository, so its status is the stored one and not
            // the caller's copy.
            t_fm_rebate_master curMaster = this._rep.Query<t_fm_rebate_master, object>(e => e.sheet_no == master.sheet_no, e => e.sheet_no, true).FirstOrDefault();
            // No stored row means the sheet was deleted after the caller loaded it.
            if (curMaster == null)
            {
                err = "单据已被删除，请刷新！";
                return false;
            }

            // Status "3" means the sheet has already been stopped and status "2" means it has been
            // processed. Any other status may be stopped.
            if (curMaster.order_status == "3")
            {
                err = "单据已被终止，请重新打开单据！";
                return false;
            }

            if (curMaster.order_status == "2")
            {
                err = "单据已被处理，无法终止！";
                return false;
            }

            return true;
        }
    }
}
