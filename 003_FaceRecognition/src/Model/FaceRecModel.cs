/*
 * Defines the recognition mode, device type and result status enums used by the face functions.
 */
namespace FaceRecognition.Model
{
    /// <summary>
	/// 硬件对用的识别模式
	/// </summary>
	public enum ModelType
    {
        /// <summary>
        /// NONE and None share 0, so both name one value.
        /// </summary>
        NONE = 0, None = 0, ReadSense = 1, Reconova = 2, FormData = 3//FormData 用作非json格式传参
    }

    /// <summary>
    /// FaceSetting.DeviceType 
    /// </summary>
    public enum DeviceType
    {
        dianji = 0, qiangji = 1, cx = 2, shuangmuxunluo = 3
    }

    public enum FuncResultStatus
    {
        Fail = 0, Success = 1
    }
}
