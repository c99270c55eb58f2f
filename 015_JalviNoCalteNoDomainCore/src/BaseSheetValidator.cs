using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Core
{
    /// <summary>
    /// 系统结构验证器基类 
    /// </summary>
    /// <typeparam name="TMaster">主单</typeparam>
    /// <typeparam name="TDetail">明细单</typeparam>
    public class BaseSheetValidator<TMaster, TDetail> : ISheetValidator<TMaster, TDetail>
        where TMaster : BaseSheetMaster
        where TDetail : BaseSheetDetail
    {
        /// <summary>
        /// 新增保存单据时调用
        /// </summary>
        /// <param name="master">单据主体</param>
        /// <param name="details">单据明细</param>
        /// <param name="err">异常信息</param>
        /// <param name="focus">定位控件</param>
        /// <returns>是否允许保存</returns>
        public virtual bool ValidateBeforeNewSave(TMaster master, IList<TDetail> details, ref string err, FocusHelper focus)
        {
            // Default hook: a new sheet passes unless a subclass overrides this to reject it and
            // set err.
            return true;
        }

        /// <summary>
        /// 新增保存单据时调用
        /// </summary>
        /// <param name="master">单据主体</param>
        /// <param name="details">单据明细</param>
        /// <param name="err">异常信息</param>
        /// <param name="focus">定位控件</param>
        /// <param name="detailErrors">单据明细错误信息</param>
        /// <returns>是否允许保存</returns>
        public virtual bool ValidateBeforeNewSave(TMaster master, IList<TDetail> details, ref string err, FocusHelper focus, DetailErrors detailErrors)
        {
            // The overload taking detailErrors forwards to the shorter one and drops detailErrors,
            // so subclasses that only override the short form still run.
            return ValidateBeforeNewSave(master, details, ref err, focus);
        }

        /// <summary>
        /// 修改保存单据时调用
        /// </summary>
        /// <param name="master">单据主体</param>
        /// <param name="details">单据明细</param>
        /// <param name="addedDetails">新增的单据明细</param>
        /// <param name="updatedDetails">修改的单据明细</param>
        /// <param name="deletedDetails">删除的单据明细</param>
        /// <param name="err">异常信息</param>
        /// <param name="focus">定位控件</param>
        /// <returns>是否允许保存</returns>
        public virtual bool ValidateBeforeUpdateSave(TMaster master, IList<TDetail> details, IList<TDetail> addedDetails, IList<TDetail> updatedDetails, IList<TDetail> deletedDetails, ref string err, FocusHelper focus)
        {
            // Default hook for an edited sheet; added, updated and deleted rows are passed apart
            // so a subclass can check only the changed rows.
            return true;
        }

        /// <summary>
        /// 修改保存单据时调用
        /// </summary>
        /// <param name="master">单据主体</param>
        /// <param name="details">单据明细</param>
        /// <param name="addedDetails">新增的单据明细</param>
        /// <param name="updatedDetails">修改的单据明细</param>
        /// <param name="deletedDetails">删除的单据明细</param>
        /// <param name="err">异常信息</param>
        /// <param name="focus">定位控件</param>
        /// <param name="detailErrors">单据明细错误信息</param>
        /// <returns>是否允许保存</returns>
        public virtual bool ValidateBeforeUpdateSave(TMaster master, IList<TDetail> details, IList<TDetail> addedDetails, IList<TDetail> updatedDetails, IList<TDetail> deletedDetails, ref string err, FocusHelper focus, DetailErrors detailErrors)
        {
            // detailErrors is dropped here; a subclass that wants per-row errors must override
            // this overload itself.
            return ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
        }

        /// <summary>
        /// 审核保存单据时调用
        /// </summary>
        /// <param name="master">单据主体</param>
        /// <param name="details">单据明细</param>
        /// <param name="err">异常信息</param>
        /// <param name="focuse">定位控件</param>
        /// <returns>是否允许保存</returns>
        public virtual bool ValidateBeforeApprove(TMaster master, IList<TDetail> details, ref string err, FocusHelper focuse)
        {
            // Default approval hook; it always allows approval.
            return true;
        }

        /// <summary>
        /// 审核保存单据时调用
        /// </summary>
        /// <param name="master">单据主体</param>
        /// <param name="details">单据明细</param>
        /// <param name="err">异常信息</param>
        /// <param name="focuse">定位控件</param>
        /// <param name="detailErrors">单据明细错误信息</param>
        /// <returns>是否允许保存</returns>
        public virtual bool ValidateBeforeApprove(TMaster master, IList<TDetail> details, ref string err, FocusHelper focuse, DetailErrors detailErrors)
        {
            // Forwards to the four-argument form, so an override of either overload takes effect.
            return ValidateBeforeApprove(master, details, ref err, focuse);
        }

        /// <summary>
        /// 保存之前判断单据是否可以修改
        /// </summary>
        /// <param name="master">单据主题</param>
        /// <param name="err">异常信息</param>
        /// <returns>是否允许修改</returns>
        public virtual bool ValidateMaster(TMaster master, ref string err)
        {
            // Default check on whether the master may still be changed before save; it always
            // allows it.
            return true;
        }

        /// <summary>
        /// 删除单据时调用
        /// </summary>
        /// <param name="sheetNo">单据号</param>
        /// <param name="err">异常信息</param>
        /// <returns>是否允许删除单据</returns>
        public virtual bool ValidateBeforeDelete(String sheetNo, ref string err)
        {
            // Deletion is allowed by default; BaseBusinessValidator adds the existence and
            // approval checks.
            return true;
        }
    }
}
