namespace JalviNo.CalteNo.Application.Core
{
    /// <summary>
    /// 操作状态
    /// </summary>
    public enum StateCode
    {
        Fail = 0,
        Success = 1
    }

    public static class StateCodeExtensions
    {
        public static bool ToBool(this StateCode code)
        {
            return code == StateCode.Success;
        }
    }

    /// <summary>
    /// 操作结果 of a save or delete: the state and the message shown to the user either way.
    /// </summary>
    public class Result
    {
        public StateCode StateCode { get; set; }

        public string Message { get; set; }

        public static Result Success(string message)
        {
            return new Result { StateCode = StateCode.Success, Message = message };
        }

        public static Result Fail(string message)
        {
            return new Result { StateCode = StateCode.Fail, Message = message };
        }
    }
}
