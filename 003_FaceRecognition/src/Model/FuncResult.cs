namespace FaceRecognition.Model
{
    /// <summary>
    /// 函式處理結果類(FuncResult)
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class FuncResult<T>
    {
        /// <summary>
        /// 函式處理狀態(成功/失败/取消)(FuncResultStatus)
        /// </summary>
        public FuncResultStatus Status { get; set; }

        /// <summary>
        /// 函式處理消息
        /// </summary>
        public string Msg { get; set; }

        /// <summary>
        /// 函式返回泛型數據
        /// </summary>
        public T Data { get; set; }
    }
}
