using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests.Shared
{
    /// <summary>
    /// POSTs JSON through a Web API server configured with the site's route (api/{controller}/{action}), as the
    /// site's requests reach 022's controllers; call inside CalteNoSite.Run.
    /// </summary>
    public static class WebApiRoute
    {
        public static HttpResponseMessage Post(string url, string body)
        {
            // the controllers' assembly, which the default resolver finds among the loaded ones
            System.Reflection.Assembly.Load("JalviNo.CalteNo.WebApi");
            var config = new HttpConfiguration();
            config.Routes.MapHttpRoute("DefaultApi", "api/{controller}/{action}");
            config.IncludeErrorDetailPolicy = IncludeErrorDetailPolicy.Always;
            using (var server = new HttpServer(config))
            using (var invoker = new HttpMessageInvoker(server))
            {
                var request = new HttpRequestMessage(HttpMethod.Post, "http://localhost/" + url)
                {
                    Content = new StringContent(body, Encoding.UTF8, "application/json")
                };
                // the request's session and login cookies stay the current context's for the next call
                var context = HttpContext.Current;
                var response = invoker.SendAsync(request, System.Threading.CancellationToken.None).Result;
                HttpContext.Current = context;
                return response;
            }
        }

        /// <summary>The answer's JSON; fails unless the answer is 200.</summary>
        public static JObject PostJson(string url, string body)
        {
            var response = Post(url, body);
            string text = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.StatusCode == HttpStatusCode.OK, response.StatusCode + " " + text);
            return JObject.Parse(text);
        }
    }
}
