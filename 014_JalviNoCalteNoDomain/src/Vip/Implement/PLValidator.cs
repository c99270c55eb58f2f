/*
 * Validates plus sheets, made of a t_rm_vip_plusmaster with t_rm_vip_plusdetail lines, before new
 * save, update, approval and deletion. Save, update and approve run the master check and then
 * reject any item number that appears on more than one detail line. Update and approve then defer
 * to the BaseBusinessValidator rules, which run only if those earlier checks passed. Deletion
 * reads the header through the inherited repository and refuses missing or approved sheets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Entity;

using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Vip.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;

namespace JalviNo.CalteNo.Domain.Vip.Implement
{
    public class PLValidator : BaseBusinessValidator<t_rm_vip_plusmaster, t_rm_vip_plusdetail>,
        IPLValidator
    {
        #region Configer
        private ISysSettingService _sysSetSrv;
        /// <summary>
        /// Creates the SysSettingService on first access and keeps it for later reads by this
        /// validator.
        /// </summary>
        protected ISysSettingService SysSettingSrv
        {
            get
            {
                if (_sysSetSrv == null)
                    _sysSetSrv = new SysSettingService();
                return _sysSetSrv;
            }

        }
        #endregion
        #region ISheetValidator<t_rm_vip_plusmaster,t_rm_vip_plusdetail> 成员
        /// <summary>
        /// 首次新增
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public override bool ValidateBeforeNewSave(t_rm_vip_plusmaster master, IList<t_rm_vip_plusdetail> details, ref string err, FocusHelper focus)
        {
            //1.验证单据字段
            if (!ValidateMaster(master, ref err))
                return false;
            //2.检查明细商品是否重复
            if (!ValidateDetails(details, ref err))
                return false;
            // New save returns here without the base class checks that update and approve go on to
            // run.
            return true;
        }

        public override bool ValidateBeforeUpdateSave(t_rm_vip_plusmaster master, IList<t_rm_vip_plusdetail> details, IList<t_rm_vip_plusdetail> addedDetails, IList<t_rm_vip_plusdetail> updatedDetails, IList<t_rm_vip_plusdetail> deletedDetails, ref string err, FocusHelper focus)
        {
            //1.验证单据字段
            if (!ValidateMaster(master, ref err))
                return false;
            //2.检查明细商品是否重复
            if (!ValidateDetails(details, ref err))
                return false;
            // The base rules run last, so master and duplicate-item errors take precedence over
            // base messages.
            bool iret = base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
            return iret;
        }

        public override bool ValidateBeforeApprove(t_rm_vip_plusmaster master, IList<t_rm_vip_plusdetail> details, ref string err, FocusHelper focus)
        {
            //1.验证单据字段
            if (!ValidateMaster(master, ref err))
                return false;
            //2.检查明细商品是否重复
            if (!ValidateDetails(details, ref err))
                return false;
            bool iret = base.ValidateBeforeApprove(master, details, ref err, focus);
            return iret;
        }
        /// <summary>
        /// 1.主表检查
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool ValidateMaster(t_rm_vip_plusmaster master, ref string msg)
        {
            StringBuilder errBuilder = new StringBuilder();
            // Fails only if something was appended to the builder; otherwise msg stays unchanged.
            if (errBuilder.Length > 0)
            {
                msg = errBuilder.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// 2.1检查明细商品是否重复
        /// </summary>
        /// <param name="details"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ValidateDetails(IList<t_rm_vip_plusdetail> details, ref string msg)
        {
            //1.明细检查 商品重复
            if (details != null && details.Count > 0)
            {
                // Each line counts its matches across the whole list, so cost grows with the
                // square of the line count; the first line whose item occurs more than once stops
                // the loop. Example: items A, B, A fail at the first A with "A" in msg.
                foreach (var detail in details)
                {
                    // Equality also matches null item numbers, so two lines without an item count
                    // as a duplicate.
                    if (details.Count(x => x.item_no == detail.item_no) > 1)
                    {
                        msg = string.Format("明细商品[{0}]重复", detail.item_no);
                        return false;
                    }
                }
            }
            // A null or empty detail list passes.
            return true;
        }

        public override bool ValidateBeforeDelete(string sheetNo, ref string err)
        {
            // _rep is inherited from BaseBusinessValidator; the sheet is found by sheet_no.
            t_rm_vip_plusmaster header = _rep.t_rm_vip_plusmaster.Where(t => t.sheet_no == sheetNo).FirstOrDefault();
            if (header == null)
            {
                err = "该单据已删除！";
                return false;
            }
            // Only flag "1" blocks deletion here; other values, including "2", are allowed.
            if (header.approve_flag == "1")
            {
                err = "该单据已审核，不可删除！";
                return false;
            }
            return true;
        }
        #endregion

    }
}
