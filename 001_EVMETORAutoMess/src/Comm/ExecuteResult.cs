/*
 * Holds the outcome of an operation: a success flag, a message and an optional untyped data
 * object. The properties have private setters, so they change only through the constructors, the
 * static Excute factories and the fluent setters, which return the same instance so calls can be
 * chained.
 */
using System;

namespace EVMETOR.AutoMess.Comm
{
    /// <summary>
    /// 通用返回值类
    /// </summary>
    public class ExecuteResult
    {
        public ExecuteResult() { }

        public ExecuteResult(bool success)
        {
            this.Success = success;
        }

        public ExecuteResult(bool success, string message)
        {
            this.Success = success;
            this.Message = message;
        }

        /// <summary>
        /// Only the exception's Message is kept; a null ex throws NullReferenceException here.
        /// </summary>
        public ExecuteResult(Exception ex)
        {
            this.Success = false;
            this.Message = ex.Message;
        }

        /// <summary>是否成功</summary>
        public bool Success { get; private set; }

        /// <summary>返回消息</summary>
        public string Message { get; private set; }

        /// <summary>返回的数据，需要时自行处理类型转换</summary>
        public object Data { get; private set; }


        /// <summary>
        /// A failure gets a fixed retry prompt as its message, while a success leaves Message null.
        /// </summary>
        public static ExecuteResult Excute(bool success)
        {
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

        public static ExecuteResult Excute(Exception ex)
        {
            return new ExecuteResult(ex);
        }


        public ExecuteResult SetExcute(bool success)
        {
            this.Success = success;
            return this;
        }




        /// <summary>
        /// Text is concatenated with no separator, so Message "A" followed by AppendMessage("B",
        /// false) gives "AB". A null or empty message changes nothing unless clearBefore first
        /// resets Message to empty.
        /// </summary>
        public ExecuteResult AppendMessage(string message, bool clearBefore)
        {
            if (clearBefore)
            {
                this.Message = string.Empty;
            }
            if (!string.IsNullOrEmpty(message))
            {
                if (!string.IsNullOrEmpty(this.Message))
                {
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
        /// Replaces any earlier Data and returns this instance, so it can follow Excute or
        /// AppendMessage in one chain.
        /// </summary>
        public ExecuteResult SetData(object data)
        {
            this.Data = data;
            return this;
        }


    }
}
