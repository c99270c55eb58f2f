using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using JalviNo.CalteNo.Domain.Vip.Implement;

namespace JalviNo.CalteNo.WebApi
{
    /// <summary>
    /// 增值功能授权过滤器: the action runs only when the value-added function ValueAdded
    /// (t_sys_system key vafunc_N) is registered and the licence service confirms it; otherwise
    /// the request is answered 401, as VipMarketingAccessFilter does for function 19.
    /// </summary>
    public class ValueAddedActionFilterAttribute : ActionFilterAttribute
    {
        public string ValueAdded { get; set; }

        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            string funcNo = ValueAdded.Replace("vafunc_", "");
            bool accessible = new AccessAuthorization().IsAccessible(new KeyValuePair<string, string>(ValueAdded, funcNo));
            if (!accessible)
            {
                actionContext.Response = actionContext.Request.CreateErrorResponse(HttpStatusCode.Unauthorized, "请注册增值功能" + funcNo + "后再访问！");
            }
        }
    }
}
