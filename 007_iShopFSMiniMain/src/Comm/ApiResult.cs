/*
 * Response envelope with a success flag, a message and an untyped data payload; ApiResult defaults
 * to success, while FailApiResult defaults to failure and can carry the message.
 */
using System;

namespace iShopFSMini.Main.Comm
{
    public class ApiResult
    {
        public ApiResult()
        {
            this.success = true;
        }

        public bool success { get; set; }
        public string message { get; set; }

        public Object data { get; set; }
    }

    public class FailApiResult : ApiResult
    {
        public FailApiResult()
        {
            this.success = false;
        }

        public FailApiResult(string msg)
        {
            this.success = false;
            this.message = msg;
        }
    }
}
