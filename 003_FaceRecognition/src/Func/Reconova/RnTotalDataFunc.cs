using FaceRecognition.Model;

namespace FaceRecognition.Func.Reconova
{
    /// <summary>
    /// 获取平台汇总数据方法(睿生)
    /// </summary>
    internal class RnTotalDataFunc : RnFuncBase<FaceTotalData>
    {
    }
}
