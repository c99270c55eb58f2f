/*
 * Posts the customer fields as a query string to the login statistics endpoint. The result is true
 * only when the reply is exactly ok.
 */
using JalviNo.CalteNo.Common.ThirdParty.OnlineStatistics;
using JalviNo.CalteNo.Common.ThirdParty.OnlineStatistics.Entities;

namespace JalviNo.CalteNo.Common.ThirdParty.OnlineStatistics
{
    public class Business : IBusiness
    {
        public bool LoginStatistics(CustomerProductInfo t)
        {
            return HttpHelper.Post(Config.ApiLoginStatistics + "?" + t.ToString(),null,60 * 1000).Equals("ok");
        }
    }
}
