/*
 * Validates purchase order sheets before they are saved, updated, approved or stopped. Each check
 * returns false and puts a message in the ref error string, and the first failed check ends the
 * method. Each overload that takes DetailErrors ignores it and calls the shorter overload. Save
 * and update first check the supplier with CheckSupply, then check each item's main supplier when
 * the purchase setting asks for it. Approve checks only the supplier, and stop reads the sheet's
 * stored status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Pur.Contract;


namespace JalviNo.CalteNo.Domain.Pur.Implement
{
    /// <summary>
    /// Declares no members of its own; the _rep data context that PFValidator queries is inherited
    /// through this class.
    /// </summary>
    public class PFBusinessValidator<TMaster, TDetail>
    : JalviNo.CalteNo.Domain.Core.BaseBusinessValidator<TMaster, BaseBusinessDetail>
    where TMaster : BaseBusinessMaster
    where TDetail : BaseSheetDetail
    {

    }

    /// <summary>
    /// 采购订单后台业务验证项目
    /// </summary>
    public class PFValidator : PFBusinessValidator<t_pf_sheet_master, t_pf_sheet_detail>, IPFValidator
    {
        
        /// <summary>
        /// Created per validator instance; its UseMainSupply result decides whether save and update
        /// run the main-supplier check.
        /// </summary>
        protected IPOSetting _poSetSrv = new POSetting();

        /// <summary>
        /// Used only by CheckSupply, to look up the supplier and test its joint-venture and frozen
        /// flags.
        /// </summary>
        protected ISupplyService _supSrv = new SupplyService();

        /// <summary>
        /// detailErrors is not filled in; errors are reported only through err.
        /// </summary>
        public bool ValidateBeforeNewSave(t_pf_sheet_master master, IList<t_pf_sheet_detail> details, ref string err, Core.FocusHelper focus, DetailErrors detailErrors)
        {
            return ValidateBeforeNewSave(master, details, ref err, focus);

        }

        public bool ValidateBeforeNewSave(t_pf_sheet_master master, IList<t_pf_sheet_detail> details, ref string err, Core.FocusHelper focus)
        {

            // The supplier check runs first, so ValidateMainSupply only runs when supcust_no is
            // non-empty and its Trim call cannot get a null.
            if (!CheckSupply(master.supcust_no, ref err))
            {
                return false;

            }

            if (_poSetSrv.UseMainSupply())
            {
                if (!ValidateMainSupply(master, details, ref err))// 开启了主供应商设置 检查商品的主供应商是否与当前单据的供应商一致
                {
                    return false;
                }
            }
            return true;
        }

        public bool ValidateBeforeUpdateSave(t_pf_sheet_master master, IList<t_pf_sheet_detail> details, IList<t_pf_sheet_detail> addedDetails, IList<t_pf_sheet_detail> updatedDetails, IList<t_pf_sheet_detail> deletedDetails, ref string err, Core.FocusHelper focus, DetailErrors detailErrors)
        {
            return ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
        }

        /// <summary>
        /// The added, updated and deleted lists are not read; only the full details list is
        /// checked.
        /// </summary>
        public bool ValidateBeforeUpdateSave(t_pf_sheet_master master, IList<t_pf_sheet_detail> details, IList<t_pf_sheet_detail> addedDetails, IList<t_pf_sheet_detail> updatedDetails, IList<t_pf_sheet_detail> deletedDetails, ref string err, Core.FocusHelper focus)
        {

            if (!CheckSupply(master.supcust_no, ref err))
            {
                return false;

            }

            if (_poSetSrv.UseMainSupply())
            {
                if (!ValidateMainSupply(master, details, ref err))// 开启了主供应商设置 检查商品的主供应商是否与当前单据的供应商一致
                {
                    return false;
                }
            }
            return true;
        }


        public bool ValidateBeforeApprove(t_pf_sheet_master master, IList<t_pf_sheet_detail> details, ref string err, Core.FocusHelper focus, DetailErrors detailErrors)
        {
            return ValidateBeforeApprove(master, details, ref err, focus);

        }

        /// <summary>
        /// Approval skips the main-supplier check even when that setting is on.
        /// </summary>
        public bool ValidateBeforeApprove(t_pf_sheet_master master, IList<t_pf_sheet_detail> details, ref string err, Core.FocusHelper focus)
        {
            if (!CheckSupply(master.supcust_no, ref err))
            {
                return false;

            }
            return true;
        }

        #region IStopableValidator 成员

        /// <summary>
        /// Reads the status from the stored sheet, not from the caller's copy, so the sheet's saved
        /// state decides.
        /// </summary>
        public virtual bool ValidateBeforeStop(t_pf_sheet_master master, IList<t_pf_sheet_detail> details, ref string err)
        {

            if (string.IsNullOrEmpty(master.sheet_no))
            {
                err = "单据号为空！";
                return false;
            }

            var result = (from e in _rep.t_pf_sheet_master
                          where e.sheet_no == master.sheet_no
                          select new
                          {
                              e.sheet_no,
                              e.order_status
                          }).FirstOrDefault();
            if (result == null)
            {
                err = "单据已被删除，请刷新！";
                return false;
            }

            // Only statuses "3" and "2" block stopping; any other value, null included, passes.
            if (result.order_status == "3")
            {
                err = "单据已被终止，请重新打开单据！";
                return false;
            }

            if (result.order_status == "2")
            {
                err = "单据已被处理，无法终止！";
                return false;
            }

            return true;
        }

        #endregion
        /// <summary>
        /// Returns true when no item in details has a main supplier different from the sheet's
        /// trimmed supplier number; an empty details list gives no rows and so passes.
        /// </summary>
        private bool ValidateMainSupply(t_pf_sheet_master master, IList<t_pf_sheet_detail> details, ref string err)
        {
            // The item numbers are sent into the query through Contains, so the whole comparison
            // is done in one query.
            var itemNos = details.Select(e => e.item_no).ToList();
            var query = from i in this._rep.t_bd_item_info
                        where itemNos.Contains(i.item_no) &&
                        i.main_supcust != master.supcust_no.Trim()
                        select new { itemNo = i.item_no };
            var result = query.ToList();
            if (result != null && result.Count > 0)
            {
                string str = "";
                foreach (var temp in result)
                {
                    // Builds "A,B," for items A and B; the Trim(',') below turns it into "A,B" for
                    // the message.
                    str += temp.itemNo + ",";
                }
                err = string.Format("商品[{0}]的主供应商与选择的供应商不一致!"
                    , str.Trim(','));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs the checks in a fixed order (empty number, unknown supplier, joint venture,
        /// frozen), and only the first one that fails sets msg. The number is trimmed before the
        /// lookup and in each message.
        /// </summary>
        private bool CheckSupply(string supplyNo, ref string msg)
        {
            if (string.IsNullOrEmpty(supplyNo))
            {
                msg = "供应商编号为空!";
                return false;
            }

            var supply = _supSrv.GetSupply(supplyNo.Trim());
            if (supply == null)
            {
                msg = string.Format("供应商[{0}]不存在!"
                    , supplyNo.Trim());

                return false;
            }

            if (_supSrv.CheckIsJointVenture(supply))
            {
                msg = string.Format("供应商[{0}]属于联营类型，禁止发生采购业务！"
                   , supplyNo.Trim());

                return false;
            }

            if (_supSrv.CheckIsFrozenBussiness(supply))
            {
                msg = string.Format("供应商[{0}]已被冻结业务，禁止发生任何业务！"
                    , supplyNo.Trim());

                return false;
            }
            return true;
        }


    }
}
