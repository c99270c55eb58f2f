using System.Collections.Generic;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Core
{
    /// <summary>
    /// 验证器接口
    /// </summary>
    public interface IBusinessValidator<TMaster, TDetail> : ISheetValidator<TMaster,TDetail>
        where TMaster : BaseBusinessMaster
        where TDetail : BaseBusinessDetail
    {
        /// <summary>
        /// 单据终止时对业务信息进行操作
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        bool ValidateBeforeStop(TMaster master, IList<TDetail> details,ref string err);

        /// <summary>
        /// 单据采集明细前对业务信息进行操作
        /// </summary>
        /// <param name="param"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        bool ValidateBeforeBatchInputDetails(Dictionary<string, object> param, ref string err);
    }
}
