/*
 * Summary-data function for the second platform that sends no request and always returns a Fail
 * result with a fixed message, so callers get an ordinary failure rather than an exception.
 */
using FaceRecognition.Model;

namespace FaceRecognition.Func.Reconova
{
    /// <summary>
    /// 获取平台汇总数据方法(睿生)
    /// </summary>
    internal class RnTotalDataFunc : RnFuncBase<FaceTotalData>
    {
        /// <summary>
        /// 平台未提供汇总数据接口, 返回失败结果(同 FuncFactory 的"接口未实现")
        /// </summary>
        internal override FuncResult<FaceTotalData> Func(VipAndSetData param)
        {
            var result = new FuncResult<FaceTotalData>();
            result.Status = FuncResultStatus.Fail;
            result.Msg = "接口未实现";
            return result;
        }
    }
}
