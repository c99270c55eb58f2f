/*
 * Validates a t_fm_charge_master sheet before a new save, an update save and approval. Saves run
 * the public CheckSupply on the master and then CheckStock, stopping at the first failure.
 * Approval runs only the string overload of CheckSupply, which has no authorization step. Unless
 * oper_id is 1001, the save checks add two authorization rules. First, the sheet's branch_flag
 * must equal the supplier's branch_grant. Second, the sheet's branch and the operator's branch,
 * read straight from t_bd_branch_info through EvmetorRepository, must resolve to the same
 * organization code.
 */
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Fim.Contract;
using JalviNo.CalteNo.Domain.Fim.Implement;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalviNo.CalteNo.Domain.Fim.Implement
{
    public class FGValidator : BaseSheetValidator<t_fm_charge_master, t_fm_charge_detail>, IFGValidator
    {
        ISupplyService _supSrv = new SupplyService();
        IBranchService _branchSrv = new BranchService();
        EvmetorRepository _rep = new EvmetorRepository();

        public override bool ValidateBeforeNewSave(t_fm_charge_master master, IList<t_fm_charge_detail> details, ref string err, FocusHelper focus)
        {
            // Supplier errors are reported before branch errors, and err holds only the first
            // failure.
            if (!CheckSupply(master, ref err))
            {
                return false;
            }
            if (!CheckStock(master, ref err))
            {
                return false;
            }
            return true;
        }

        public override bool ValidateBeforeUpdateSave(t_fm_charge_master master, IList<t_fm_charge_detail> details, IList<t_fm_charge_detail> addedDetails, IList<t_fm_charge_detail> updatedDetails, IList<t_fm_charge_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            if (!CheckSupply(master, ref err))
            {
                return false;
            }
            if (!CheckStock(master, ref err))
            {
                return false;
            }
            return true;
        }

        //验证【审核】时的数据合法性 -- FocusHelper focus【被触发的聚焦IDataComponent组件,需要显示提示信息】
        public override bool ValidateBeforeApprove(t_fm_charge_master master, IList<t_fm_charge_detail> details, ref string err, FocusHelper focus)
        {
            // Approval checks only that the supplier exists and is not frozen. Branch grants and
            // branches are not rechecked here.
            if (!CheckSupply(master.supcust_no, ref err))
            {
                return false;
            }
            return true;
        }

        private bool CheckSupply(string supplyNo, ref string msg)
        {
            if (string.IsNullOrEmpty(supplyNo?.Trim()))
            {
                msg = "供应商编号为空!";
                return false;
            }
            t_bd_supcust_info supInfo = _supSrv.GetSupply(supplyNo.Trim());
            if (supInfo == null)
            {
                msg = string.Format("供应商[{0}]不存在!", supplyNo.Trim());
                return false;
            }
            // Here the freeze test is CheckIsFrozenCapital, the same test the public overload
            // uses.
            if (_supSrv.CheckIsFrozenCapital(supInfo))
            {
                msg = string.Format("供应商[{0}]已被冻结账款，禁止发生任何业务！", supplyNo.Trim());
                return false;
            }
            return true;
        }

        /// <summary>
        /// This matches the private overload and then adds the supplier authorization rule, so
        /// saves are stricter than approval.
        /// </summary>
        public bool CheckSupply(t_fm_charge_master master, ref string msg)
        {
            string supplyNo = master.supcust_no;
            if (string.IsNullOrEmpty(supplyNo?.Trim()))
            {
                msg = "供应商编号为空!";
                return false;
            }
            t_bd_supcust_info supInfo = _supSrv.GetSupply(supplyNo.Trim());
            if (supInfo == null)
            {
                msg = string.Format("供应商[{0}]不存在!", supplyNo.Trim());
                return false;
            }
            if (_supSrv.CheckIsFrozenCapital(supInfo))
            {
                msg = string.Format("供应商[{0}]已被冻结账款，禁止发生任何业务！", supplyNo.Trim());
                return false;
            }
            // The exact string 1001 bypasses the grant comparison. Any other value, including
            // null, is subject to it.
            if (master.oper_id != "1001")
            {//增加供应商授权判断
                string branchFlag = master.branch_flag;
                // The comparison is exact and untrimmed. It reuses the "not exist or invalid"
                // wording, so an unauthorized supplier reads the same as a missing one.
                if (branchFlag != supInfo.branch_grant)
                {
                    msg = string.Format("供应商【{0}】不存在或无效！", supplyNo);
                    return false;
                }
            }
            return true;
        }

        public bool CheckStock(t_fm_charge_master master, ref string msg)
        {
            string stockNo = master.branch_no;

            if (string.IsNullOrEmpty(stockNo?.Trim()))
            {
                msg = "分店编号为空!";
                return false;
            }
            // GetBranchInfo is used here, so the existence and closed checks do not depend on the
            // ALL bypass below.
            t_bd_branch_info stockInfo = _branchSrv.GetBranchInfo(stockNo.Trim());
            if (stockInfo == null)
            {
                msg = string.Format("分店【{0}】不存在!", stockNo.Trim());
                return false;
            }
            if (_branchSrv.CheckIsClose(stockInfo))
            {
                msg = string.Format("分店【{0}】已关闭，禁止发生业务!", stockInfo.branch_no);
                return false;
            }
            if (master.oper_id != "1001")
            {//增加分店授权判断
                var tmp = master.branch_no;
                // The ALL comparison is untrimmed here, unlike the checks above, so padded values
                // go on to the lookup.
                if (tmp != "ALL")
                {
                    // The sheet branch is matched on the first four characters of branch_no. For
                    // example, 0001A is looked up as 0001.
                    var master_branch = _rep.t_bd_branch_info
                        .Where(i => i.branch_no == master.branch_no.Substring(0, 4))
                        .Select(i => new { branch_header = i.branch_header, branch_no = i.branch_no, trade_type = i.trade_type })
                        .FirstOrDefault();
                    var oper_branch= _rep.t_bd_branch_info
                        .Where(i => i.branch_no == master.branch_flag)
                        .Select(i => new { branch_header = i.branch_header, branch_no = i.branch_no, trade_type = i.trade_type })
                        .FirstOrDefault();
                    // Both queries run before either result is tested, and a missing sheet branch
                    // is reported before a missing operator branch.
                    if (master_branch == null)
                    {
                        msg = "无效的制单机构！";                        
                        return false;
                    }
                    // A branch whose trade_type is 1 stands for itself; any other branch stands
                    // for its branch_header. For example, sheet branch 0002 (trade_type 2, header
                    // 0001) and operator branch 0001 (trade_type 1) both resolve to 0001 and pass.
                    string master_code = master_branch.branch_header;
                    if (master_branch.trade_type == "1")
                    {
                        master_code = master_branch.branch_no;
                    }
                    if (oper_branch == null)
                    {
                        msg = string.Format("机构【{0}】不存在或无效！", master.branch_flag);
                        return false;
                    }
                    string oper_code = oper_branch.branch_header;
                    if (oper_branch.trade_type == "1")
                    {
                        oper_code =oper_branch.branch_no;
                    }
                    // Differing codes reject the sheet, and the message names the sheet's
                    // branch_no rather than the operator's branch.
                    if (master_code != oper_code)
                    {
                        msg = string.Format("机构【{0}】不存在或无效！", master.branch_no);
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
