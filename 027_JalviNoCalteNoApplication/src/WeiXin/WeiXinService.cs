using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.WeiXin
{
    /// <summary>
    /// 微信登录: the operator a WeChat scan names.
    /// </summary>
    public class WeiXinService
    {
        public t_sys_operator GetOperatorById(string id)
        {
            return new OperService().GetOperator(id ?? string.Empty);
        }
    }

    /// <summary>
    /// 微信扫码验证结果: State true with the operator id in Data.
    /// </summary>
    public class WeiXinResultDTO
    {
        public bool State { get; set; }
        public object Data { get; set; }
    }
}
