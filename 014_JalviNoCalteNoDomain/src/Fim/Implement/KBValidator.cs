/*
 * Validates t_kb_sheet_master sheets and their details before new save, update save and approve.
 * Every path first runs ValidateMaster, which stops at the first failing check in this order:
 * supplier, branch, supplier match against the t_pf_sheet_master named by voucher_no, then branch
 * membership in that sheet's branch_list. The failing check's text goes into the ref message.
 * After that, new save checks each detail item's main supplier when the PO setting enables it,
 * update save defers to the base validator, and approve returns after the master checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Fim.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Domain.Bas.Implement;

namespace JalviNo.CalteNo.Domain.Fim.Implement
{
    /// <summary>
    /// 扣补单验证器
    /// </summary>
    public class KBValidator : BaseBusinessValidator<t_kb_sheet_master, t_kb_sheet_detail>
    {
        #region 依赖的服务
        /// <summary>
        /// Each validator instance builds its own service and repository objects. The repository is
        /// queried directly by the voucher checks and the main-supplier check.
        /// </summary>
        private IPOSetting _poSetSrv = new POSetting();
        private IBranchService _branchSrv = new BranchService();
        private ISupplyService _supSrv = new SupplyService(); 
        private EvmetorRepository _rep = new EvmetorRepository();
        #endregion

        #region BaseSheetValidator<M,D> 成员

        public override bool ValidateBeforeNewSave(t_kb_sheet_master master, IList<t_kb_sheet_detail> details, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            // The && short-circuits, so item records are queried only when UseMainSupply() returns
            // true; a false setting skips the main-supplier check entirely.
            if (_poSetSrv.UseMainSupply() && !ValidateMainSupply(master, details, ref err))
            {
                return false;
            }

            return true;
        }


        public override bool ValidateBeforeApprove(t_kb_sheet_master master, IList<t_kb_sheet_detail> details, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            return true;
        }

        public override bool ValidateBeforeUpdateSave(t_kb_sheet_master master, IList<t_kb_sheet_detail> details, IList<t_kb_sheet_detail> addedDetails, IList<t_kb_sheet_detail> updatedDetails, IList<t_kb_sheet_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }

            // Runs only after the master has passed, so the base checks never see a master with a
            // missing or blocked supplier or branch.
            bool result = base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);

            return result;
        }

        #endregion

        #region BaseBusinessValidator 成员

        public override bool ValidateMaster(t_kb_sheet_master model, ref string msg)
        {
            //检查供应商编码
            if (!CheckSupply(model.supcust_no, ref msg))
            {
                return false;
            }

            //检查机构编码
            if (!CheckStock(model.branch_no, ref msg))
            {
                return false;
            }

            //检查是否存在进价单中的供应商编码
            if (!CheckSupplyPF(model, ref msg))
            {
                return false;
            }
            // A voucher_no made only of spaces is non-empty for CheckSupplyPF, so it is looked up
            // there; this branch-list check runs only for non-blank numbers.
            if (!string.IsNullOrWhiteSpace(model.voucher_no))
            {
                if (!CheckBranchByPF(model.voucher_no, model.branch_no, ref msg))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region 私有方法
        /// <summary>
        /// 判断机构是否是促销单的机构范围
        /// </summary>
        /// <param name="voucher_no"></param>
        /// <param name="stockNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckBranchByPF(string voucher_no, string stockNo, ref string msg)
        {
            // A missing sheet or a null branch_list becomes "", which splits into a single empty
            // entry, so the four-character branch prefix never matches and the check fails.
            var pfbranch = _rep.t_pf_sheet_master.Where(mt => mt.sheet_no == voucher_no).Select(mt=>mt.branch_list).FirstOrDefault() ?? "";
            var branch_no_arr = pfbranch.Split(',');
            // Only the first four characters of the branch code are compared, exactly and without
            // trimming the list entries. With branch_list "0101,0102", branch "010105" gives
            // "0101" and passes, while a list entry " 0102" would not match "0102".
            if (branch_no_arr.Contains(stockNo.Substring(0, 4)))
            {
                return true;
            }
            msg = "机构【" + stockNo.Trim() + "】不属于促销进价单" + voucher_no.Trim() + "!";
            return false;
        }
        /// <summary>
        /// 判断机构编码，对应的机构是否关闭
        /// </summary>
        /// <param name="stockNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckStock(string stockNo, ref string msg)
        {
            // A null, empty or blank stockNo returns a message.
            if (string.IsNullOrWhiteSpace(stockNo))
            {
                msg = "机构为空!";
                return false;
            }
            var branchEntity = _branchSrv.GetOnlyBranch(stockNo.Trim(), 4);
            if (branchEntity == null)
            {
                msg = string.Format("机构【{0}】不存在!", stockNo.Trim());
                return false;
            }
            // An existing branch is still rejected when the branch service reports it closed; the
            // message uses the stored branch_no rather than the typed code.
            if (_branchSrv.CheckIsClose(branchEntity))
            {
                msg = string.Format("机构【{0}】已关闭，禁止发生业务!", branchEntity.branch_no);
                return false;
            }
            return true;
        }
        /// <summary>
        /// 判断进价单中是否存在该供应商编码
        /// </summary>
        /// <param name="model"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckSupplyPF(t_kb_sheet_master model, ref string msg)
        {
            // IsNullOrEmpty lets a voucher_no of spaces through to the query. If no
            // t_pf_sheet_master has that number, the selected supplier is null, which differs from
            // the already-checked supplier code, so the sheet fails with the mismatch message.
            if (!string.IsNullOrEmpty(model.voucher_no))
            {
                var supcust_no = _rep.t_pf_sheet_master.Where(mt => mt.sheet_no == model.voucher_no).Select(mt => mt.supcust_no).FirstOrDefault();
                // Codes are compared exactly and untrimmed, so "S01 " and "S01" count as different
                // suppliers.
                if (supcust_no != model.supcust_no)
                {
                    msg = string.Format("供应商[{0}]不属于促销进价单{1}!", model.supcust_no, model.voucher_no);
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 检查供应商编号是否存在，业务限制等
        /// </summary>
        /// <param name="supplyNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckSupply(string supplyNo, ref string msg)
        {
            // Null, empty or blank supplier codes get the message.
            if (string.IsNullOrWhiteSpace(supplyNo))
            {
                msg = "供应商编号为空!";
                return false;
            }
            var supplyModel = _supSrv.GetSupply(supplyNo.Trim());
            if (supplyModel == null)
            {
                msg = string.Format("供应商[{0}]不存在!", supplyNo.Trim());
                return false;
            }
            // Joint-venture suppliers are refused before the frozen-business check, so a supplier
            // that is both gets the joint-venture message.
            if (_supSrv.CheckIsJointVenture(supplyModel))
            {
                msg = string.Format("供应商[{0}]属于联营类型，禁止发生采购业务！", supplyNo.Trim());
                return false;
            }
            if (_supSrv.CheckIsFrozenBussiness(supplyModel))
            {
                msg = string.Format("供应商[{0}]已被冻结业务，禁止发生任何业务！", supplyNo.Trim());
                return false;
            }
            return true;
        }

        private bool ValidateMainSupply(t_kb_sheet_master master, IList<t_kb_sheet_detail> details, ref string err)
        {
            var itemNos = details.Select(e => e.item_no).ToList();


            // Selects the item records whose main_supcust differs from the trimmed sheet supplier.
            // The empty-supplier guard makes a blank supplier yield no rows, though ValidateMaster
            // has already rejected blank suppliers on the new-save path.
            var itemModels = from i in _rep.t_bd_item_info
                             where itemNos.Contains(i.item_no) && i.main_supcust != master.supcust_no.Trim() && master.supcust_no.Trim() != ""
                             select new
                             {
                                 It = new
                                 {
                                     itemNo = i.item_no
                                 }
                             };

            var list = itemModels.ToList();

            if (list != null && list.Count > 0)
            {
                var str = "";
                foreach (var item in list)
                {
                    str += item.It.itemNo + ",";
                }
                // Codes are joined with trailing commas and the final comma is trimmed: mismatched
                // items A and B give "A,B," and then "A,B" in the message.
                err = string.Format("商品[{0}]的主供应商与选择的供应商不一致!", str.Trim(new char[] { ',' }));


                return false;
            }
            return true;
        }
        #endregion
    }
}
