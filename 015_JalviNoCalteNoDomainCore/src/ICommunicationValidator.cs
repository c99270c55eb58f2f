using System.Collections.Generic;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Core
{
    /// <summary>
    /// Same steps as ISheetValidator but for communication documents, and it adds stop and batch
    /// detail capture, which sheet validators only get through IBusinessValidator.
    /// </summary>
    public interface ICommunicationValidator<TMaster, TDetail> where TMaster : CommunicationMaster
                                                               where TDetail : CommunicationDetail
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
        /// 预审核前操作
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        bool ValidateBeforeApprove(TMaster master, IList<TDetail> details, ref string err, FocusHelper focus);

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

        /// <summary>
        /// 单据终止时对业务信息进行操作
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        bool ValidateBeforeStop(TMaster master, IList<TDetail> details, ref string err);

        /// <summary>
        /// 单据采集明细前对业务信息进行操作
        /// </summary>
        /// <param name="param"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        bool ValidateBeforeBatchInputDetails(Dictionary<string, object> param, ref string err);
    }
}
