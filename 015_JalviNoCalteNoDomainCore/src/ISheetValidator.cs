using System.Collections.Generic;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Core
{
    /// <summary>
    /// Base validation contract for sheet documents. Each method returns false to block the step
    /// and reports why through err; focus lets the check point the UI at the failing field.
    /// </summary>
    public interface ISheetValidator<TMaster, TDetail> where TMaster : BaseSheetMaster
                                                       where TDetail : BaseSheetDetail
    {
        /// <summary>
        /// 新建保存前验证
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        bool ValidateBeforeNewSave(TMaster master, IList<TDetail> details, ref string err, FocusHelper focus);

        /// <summary>
        /// 新建保存前验证（包含明细错误阵列）
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        bool ValidateBeforeNewSave(TMaster master, IList<TDetail> details, ref string err, FocusHelper focus, DetailErrors detailErrors);

        /// <summary>
        /// 保存前操作
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="addedDetails"></param>
        /// <param name="updatedDetails"></param>
        /// <param name="deletedDetails"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        bool ValidateBeforeUpdateSave(TMaster master, IList<TDetail> details, IList<TDetail> addedDetails, IList<TDetail> updatedDetails,
            IList<TDetail> deletedDetails, ref string err, FocusHelper focus);

        /// <summary>
        /// 保存前操作（带明细错误阵列）
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="addedDetails"></param>
        /// <param name="updatedDetails"></param>
        /// <param name="deletedDetails"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        bool ValidateBeforeUpdateSave(TMaster master, IList<TDetail> details, IList<TDetail> addedDetails, IList<TDetail> updatedDetails,
            IList<TDetail> deletedDetails, ref string err, FocusHelper focus, DetailErrors detailErrors);

        /// <summary>
        /// 预审核前操作
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        bool ValidateBeforeApprove(TMaster master, IList<TDetail> details, ref string err, FocusHelper focus);

        /// <summary>
        /// 预审核前操作（带明细错误阵列）
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        bool ValidateBeforeApprove(TMaster master, IList<TDetail> details, ref string err, FocusHelper focus,DetailErrors detailErrors);

        /// <summary>
        /// 单据删除前对业务信息进行操作
        /// </summary>
        /// <param name="sheetNo"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        bool ValidateBeforeDelete(string sheetNo, ref string err);

        /// <summary>
        /// 主体信息验证
        /// </summary>
        /// <param name="master"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        bool ValidateMaster(TMaster master, ref string err);
    }
}
