/*
 * Holds the outcome of an operation: a success flag, a message, an untyped data payload and a
 * status code. Most constructors and the static Excute factories derive StatusCode from the
 * success flag, and only the three-argument constructor takes it explicitly. SetExcute,
 * AppendMessage and SetData change the same instance and return it, so calls can be chained.
 */
using System;
using System.Web;

namespace JalviNo.CalteNo.Common
{
    public class ExecuteResult
    {
        public ExecuteResult()
        {
        }

        public ExecuteResult(bool success)
        {
            Success = success;
            // For example, true gives StatusCodeEnum.Success and false gives StatusCodeEnum.Fail.
            StatusCode = success ? StatusCodeEnum.Success : StatusCodeEnum.Fail;
        }

        public ExecuteResult(bool success, string message)
        {
            Success = success;
            Message = message;
            StatusCode = success ? StatusCodeEnum.Success : StatusCodeEnum.Fail;
        }

        public ExecuteResult(bool success, StatusCodeEnum statusCode, string message)
        {
            Success = success;
            Message = message;
            StatusCode = statusCode;
        }

        /// <summary>
        /// The exception's Message becomes the result message, and the result is always a failure
        /// with Fail status.
        /// </summary>
        public ExecuteResult(Exception ex)
        {
            Success = false;
            Message = ex.Message;
            StatusCode = StatusCodeEnum.Fail;
        }

        public static ExecuteResult Excute(bool success)
        {
            // A failure gets a fixed default message, while a success is built with no message, so
            // Message stays null.
            if (!success)
            {
                return new ExecuteResult(success, "您的操作失败,请重试!");
            }
            else
            {
                return new ExecuteResult(true);
            }
        }

        public static ExecuteResult Excute(bool success, string message)
        {
            return new ExecuteResult(success, message);
        }

        public static ExecuteResult Excute(bool success, string code, string message)
        {
            return new ExecuteResult(success, message);
        }

        public static ExecuteResult Excute(Exception ex)
        {
            return new ExecuteResult(ex);
        }

        /// <summary>
        /// 设置执行结果
        /// </summary>
        /// <param name="success"></param>
        /// <returns></returns>
        public ExecuteResult SetExcute(bool success)
        {
            // Only Success changes here; StatusCode keeps whatever value it already had.
            this.Success = success;
            return this;
        }

        /// <summary>
        /// 追加返回结果的错误消息
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public ExecuteResult AppendMessage(string message, bool clearBefore)
        {
            // Clearing first makes the new message replace the old one instead of being added to
            // it.
            if (clearBefore)
            {
                this.Message = string.Empty;
            }
            // A null or empty message changes nothing, except that a clear requested above has
            // already left Message as an empty string.
            if (!string.IsNullOrEmpty(message))
            {
                if (!string.IsNullOrEmpty(Message))
                {
                    // Messages are joined with no separator, so "A" followed by "B" gives "AB".
                    this.Message += message;
                }
                else
                {
                    this.Message = message;
                }
            }
            return this;
        }

        /// <summary>
        /// 设置返回数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ExecuteResult SetData(object data)
        {
            // Any object is accepted, and returning this lets a call such as
            // Excute(true).SetData(x) build a result in one expression.
            this.Data = data;
            return this;
        }



        /// <summary>
        /// 执行结果
        /// </summary>
        public bool Success { get; set; }
        /// <summary>
        /// 错误消息
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// 返回的数据
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// 状态码
        /// </summary>
        public StatusCodeEnum StatusCode { get; set; }

    }
}
