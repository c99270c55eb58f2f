using System.Collections.Generic;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Core
{
    /// <summary>
    /// Default validator for communication sheets; every hook returns true until a subclass
    /// overrides it.
    /// </summary>
    public class CommunicationValidator<TMaster, TDetail> : ICommunicationValidator<TMaster, TDetail> 
        where TMaster : CommunicationMaster
        where TDetail : CommunicationDetail
    { 
        #region 保存

        /// <summary>
        /// 新增保存单据时调用
        /// </summary>
        /// <param name="master">单据主体</param>
        /// <param name="details">单据明细</param>
        /// <param name="err">异常信息</param>
        /// <param name="focus">定位控件</param>
        /// <returns>是否允许保存</returns>
        public virtual bool ValidateBeforeNewSave(TMaster master, IList<TDetail> details, ref string err, FocusHelper focus) {
            // Allows every new sheet by default.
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
        /// <returns>是否允许保存</returns>
        public virtual bool ValidateBeforeUpdateSave(TMaster master, IList<TDetail> details, IList<TDetail> addedDetails, IList<TDetail> updatedDetails, IList<TDetail> deletedDetails, ref string err, FocusHelper focus) {
            // Allows every edit by default.
            return true;
        }

        /// <summary>
        /// 审核保存单据时调用
        /// </summary>
        /// <param name="master">单据主体</param>
        /// <param name="details">单据明细</param>
        /// <param name="err">异常信息</param>
        /// <param name="focus">定位控件</param>
        /// <returns>是否允许保存</returns>
        public virtual bool ValidateBeforeApprove(TMaster master, IList<TDetail> details, ref string err, FocusHelper focus) {
            // Allows every approval by default.
            return true;
        }

        /// <summary>
        /// 删除单据时调用
        /// </summary>
        /// <param name="sheetNo">单据号</param>
        /// <param name="err">异常信息</param>
        /// <returns>是否允许删除单据</returns>
        public virtual bool ValidateBeforeDelete(string sheetNo, ref string err) {
            // Allows deletion by default, with no approval check unlike BaseBusinessValidator.
            return true;
        }

        /// <summary>
        /// 保存之前判断单据是否可以修改
        /// </summary>
        /// <param name="master">单据主题</param>
        /// <param name="err">异常信息</param>
        /// <returns>是否允许修改</returns>
        public virtual bool ValidateMaster(TMaster master, ref string err) { 
            return true;
        }

        /// <summary>
        /// 停用单据前调用
        /// </summary>
        /// <param name="master">主单</param>
        /// <param name="details">明细</param>
        /// <param name="err">异常信息</param>
        /// <returns>单据是否允许停用</returns>
        public virtual bool ValidateBeforeStop(TMaster master, IList<TDetail> details, ref string err) { 
            // Hook run before a sheet is stopped; allows it by default.
            return true;
        }
        #endregion 保存

        #region 批量录入明细

        /// <summary>
        /// 批量录入明细之前的业务验证 
        /// </summary>
        /// <param name="param">参数</param>
        /// <param name="err">错误信息</param>
        /// <returns>true=通过 false=拒绝</returns>
        public virtual bool ValidateBeforeBatchInputDetails(Dictionary<string, object> param, ref string err) {
            // Allows batch entry of details by default.
            return true;
        }
        #endregion 批量录入明细
    }
}
