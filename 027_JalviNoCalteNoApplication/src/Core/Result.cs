namespace JalviNo.CalteNo.Application.Core
{
    /// <summary>
    /// 操作结果: IsSuccess stays true until an error is set.
    /// </summary>
    public partial class Result<T>
    {
        public Result()
        {
            IsSuccess = true;
        }

        public T Data { get; set; }

        public bool IsSuccess { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// 系统错误: the call failed; message is the text shown to the caller.
        /// </summary>
        public void SetSysError(string message)
        {
            IsSuccess = false;
            Message = message;
        }
    }
}
