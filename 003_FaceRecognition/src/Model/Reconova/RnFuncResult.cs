namespace FaceRecognition.Model.Reconova
{
    /// <summary>
    /// 自定义用于方法返回的结果类
    /// </summary>
    internal class RnFuncResult<T>
    {
        /// <summary>
        /// 返回的数据
        /// </summary>
        T _data = default(T);
        /// <summary>
        /// success and message hold the platform's text values as returned, not parsed.
        /// </summary>
        internal T data
        {
            get { return _data; }
            set { _data = value; }
        }
        /// <summary>
        /// 是否成功标识
        /// </summary>
        internal string success { get; set; }
        /// <summary>
        /// 信息
        /// </summary>
        internal string message { get; set; }
    }
}
