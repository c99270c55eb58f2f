/*
 * Web API authorization filter that asks AccessAuthorization whether the value-added feature is
 * accessible and, when it is not, sets a 401 Unauthorized response so the action does not run.
 */
using JalviNo.CalteNo.Common;
using System.Net;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace JalviNo.CalteNo.Domain.Vip.Implement
{
    /// <summary>
    ///会员增值功能过滤器
    /// </summary>
    public class VipMarketingAccessFilter : AuthorizationFilterAttribute
    {
        public override void OnAuthorization(HttpActionContext actionContext)
        {
            var chkObj = new AccessAuthorization();
            if (!chkObj.IsAccessible())
            {
                actionContext.Response=actionContext.Request.CreateErrorResponse(HttpStatusCode.Unauthorized, "请注册增值功能19后再访问！");
            }
        }
    }
}
