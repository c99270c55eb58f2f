/*
 * Validates a t_sp_sheet_master before a new save, an update save or an approval. All three entry
 * points pass the master through ValidateMaster, which accepts every master. Only the update path
 * then goes on to the base class checks with the added, updated and deleted detail lists. Two
 * private helpers test stock numbers: one checks that a stock number's four-character prefix is
 * listed in a t_pf_sheet_master's branch_list, and the other that a branch exists and is not
 * closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Fim.Contract;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.Domain.Fim.Implement
{
    public class SPValidator : BaseBusinessValidator<t_sp_sheet_master, t_sp_sheet_detail>
    {
        IPOSetting _poSetSrv = new POSetting();
        IBranchService _branchSrv = new BranchService();
        ISupplyService _supSrv = new SupplyService();
        EvmetorRepository _rep = new EvmetorRepository();

        /// <summary>
        /// Returns true as soon as the master passes; the details are not examined here.
        /// </summary>
        public override bool ValidateBeforeNewSave(t_sp_sheet_master master, IList<t_sp_sheet_detail> details, ref string err, FocusHelper focus)
        {
            if (!this.ValidateMaster(master, ref err))
            {
                return false;
            }
            return true;
        }

        public override bool ValidateBeforeApprove(t_sp_sheet_master master, IList<t_sp_sheet_detail> details, ref string err, FocusHelper focus)
        {
            if (!this.ValidateMaster(master, ref err))
            {
                return false;
            }
            return true;
        }

        public override bool ValidateBeforeUpdateSave(
            t_sp_sheet_master master,
            IList<t_sp_sheet_detail> details,
            IList<t_sp_sheet_detail> addedDetails,
            IList<t_sp_sheet_detail> updatedDetails,
            IList<t_sp_sheet_detail> deletedDetails,
            ref string err, FocusHelper focus)
        {
            if (!this.ValidateMaster(master, ref err))
            {
                return false;
            }
            return base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
        }

        /// <summary>
        /// Accepts any master, null included, without reading it, so the gate in each caller above
        /// always passes.
        /// </summary>
        public override bool ValidateMaster(t_sp_sheet_master model, ref string msg)
        {
            return true;
        }


        /// <summary>
        /// 检查机构范围  是不是属于促销进价单
        /// </summary>
        /// <param name="voucher_no"></param>
        /// <param name="stockNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckBranchByPF(string voucher_no, string stockNo, ref string msg)
        {
            //促销进价单的机构范围
            var branchList = (from mt in _rep.t_pf_sheet_master where mt.sheet_no == voucher_no select mt.branch_list).FirstOrDefault();
            // If no sheet matches or its branch_list is null, the list becomes an empty string,
            // whose split yields one empty entry, so no stock number matches. Entries are compared
            // as written, so spaces after the commas would stop a match.
            var ArrBranchNo = (branchList??"").Split(',');
            // Only the first four characters are compared, so stockNo must be at least four long
            // or Substring throws. Example: branch_list "0001,0002" with stockNo "000105" gives
            // prefix "0001", which is listed, so the method returns true.
            if (ArrBranchNo.Contains(stockNo.Substring(0, 4)))
            {
                return true;
            }
            msg = string.Format("机构【{0}】不属于促销进价单{1}!", stockNo.Trim(), voucher_no.Trim());
            return false;
        }

        private bool CheckStock(string stockNo, ref string msg)
        {
            // Null, empty and all-blank stock numbers fail here before any lookup.
            if (string.IsNullOrEmpty(stockNo?.Trim()))
            {
                msg = "机构为空!";
                return false;
            }

            // The trimmed number and the argument 4 go to the branch service; a null result means
            // no branch was found.
            var s = _branchSrv.GetOnlyBranch(stockNo.Trim(), 4);
            if (s == null)
            {
                msg = string.Format("机构【{0}】不存在!", stockNo.Trim());
                return false;
            }
            // A branch that is found but closed fails, and the message shows the record's
            // branch_no, not the text passed in.
            if (_branchSrv.CheckIsClose(s))
            {
                msg = string.Format("机构【{0}】已关闭，禁止发生业务!", s.branch_no);
                return false;
            }
            return true;
        }


    }
}
