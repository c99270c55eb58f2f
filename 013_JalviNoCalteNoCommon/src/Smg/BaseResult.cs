/*
 * A plain result envelope: a success flag, a payload of any type and a message.
 */
namespace JalviNo.CalteNo.Common.Smg
{
    /// <summary>
    /// 基本返回信息
    /// </summary>
    public class BaseResult
    {
        public bool success { get; set; }

        public object data { get; set; }

        public string message { get; set; }
       
    }
}
