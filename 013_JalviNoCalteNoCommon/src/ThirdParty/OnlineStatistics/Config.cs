/*
 * Statistics settings: the login endpoint is built from the server base, and the key and product
 * code go into each report.
 */
namespace JalviNo.CalteNo.Common.ThirdParty.OnlineStatistics
{
    static class Config
    {
        public static readonly string ServerUrl = "http://stats.example";
        public static readonly string ApiLoginStatistics = ServerUrl + "/kc/online/index.ashx";
        public static readonly string AppKey = "YOUR_APP_KEY";
        public static readonly string ProductCode = "eShop考拉6";
    }
}
