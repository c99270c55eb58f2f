/*
 * Generic base for finance sheet validators that adds a branch permission check on top of
 * BaseSheetValidator. CheckBranch refuses a blank, unknown or closed branch. It then compares the
 * branch with the session held in GlobalContext.Gvar: the login branch, trade type, and area
 * operator flag and area number. Derived validators can call or override it, and the reason for a
 * refusal is returned through err.
 */
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.PublicComponent;
using System;

namespace JalviNo.CalteNo.Domain.Fim.Implement
{
        public class FimBaseSheetValidator<TMaster, TDetail> : BaseSheetValidator<TMaster, TDetail>
            where TMaster : BaseSheetMaster
            where TDetail : BaseSheetDetail
        {
            private IBranchService _branchSrv = new BranchService();

            /// <summary>
            /// Starts with err empty, so a true result always leaves an empty message.
            /// </summary>
            protected virtual bool CheckBranch(string branchNo, out string err)
            {
                err = string.Empty;

                if (string.IsNullOrEmpty(branchNo?.Trim()))
                {
                    err = "分店编号为空!";
                    return false;
                }

                // The lookup gets the untrimmed number with the flag 4, while the not-found
                // message shows the trimmed one.
                t_bd_branch_info branch = _branchSrv.GetOnlyBranch(branchNo, 4);
                if (branch == null)
                {
                    err = string.Format("分店[{0}]不存在!", branchNo.Trim());
                    return false;
                }

                // Only the exact value "1" marks the branch as closed.
                if (branch.IsClose == "1")
                {
                    err = string.Format("分店【{0}】已关闭！", branchNo);
                    return false;
                }

                GlobalVar gl = GlobalContext.Gvar;
                // This path is taken when the session trade type is "1" or the branch's header is
                // not "0000". Only a "0000"-headed branch under another trade type reaches the
                // area and trade-type checks in the else branch.
                if (gl.TradeType == "1" || branch.branch_header != "0000")
                {
                    if (gl.TradeType == "1")
                    {
                        // With trade type "1", the branch must be the login branch itself or have
                        // the login branch as its header.
                        if (branch.branch_header != gl.LoginBranchNo && branch.branch_no != gl.LoginBranchNo)
                        {
                            err = string.Format("分店【{0}】不存在或没有权限！", branch.branch_no);
                            return false;
                        }
                    }
                    else
                    {
                        // Outside head office "0000", a branch whose number does not start with
                        // the login branch number is rejected on this path.
                        if (gl.LoginBranchNo != "0000" && !branch.branch_no.StartsWith(gl.LoginBranchNo))
                        {
                            err = string.Format("分店【{0}】不存在或没有权限！", branch.branch_no);
                            return false;
                        }
                    }
                }
                else
                {
                    // The branch's trade type must occur in this string; a branch with trade type
                    // "2" is found, while "5" is refused.
                    if ("0|2|3|8".IndexOf(branch.trade_type) == -1)
                    {
                        err = string.Format("分店【{0}】不存在或没有权限！", branch.branch_no);
                        return false;
                    }
                    string BranchNo = GlobalContext.Gvar.LoginBranchNo;
                    bool isAreaOper = GlobalContext.Gvar.IsAreaOper;
                    string AreaNo = GlobalContext.Gvar.CBranchAearNo;
                    if (isAreaOper && !string.IsNullOrEmpty(AreaNo))
                    {
                        // Area operators must have a branch class number beginning with their area
                        // number; a class number shorter than that is refused.
                        if (branch.branch_clsno.Trim().Length < AreaNo.Trim().Length || branch.branch_clsno.Trim().Substring(0, AreaNo.Trim().Length) != AreaNo.Trim())
                        {
                            err = string.Format("分店【{0}】不存在或没有权限！", branch.branch_no);
                            return false;
                        }
                    }
                    else if (BranchNo != "0000" && !branch.branch_no.StartsWith(BranchNo.Substring(0, 4)))
                    {
                        err = string.Format("分店【{0}】不存在或没有权限！", branch.branch_no);
                        return false;
                    }
                }

                return true;
            }
        }
    
}
