// Stands in for EvmetorPayCore (the mobile-payment client library, not in the repository): PayMain.Main and the
// request/answer types the site fills and reads. Main posts the request as JSON to the payment service whose address
// is the appSetting "EvmetorPayUrl" and reads the service's JSON answer; when no address is set or the service
// cannot be reached, the answer is a failure (code "FAIL") whose msg says why.
using System;
using System.Configuration;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace EvmetorPayCore
{
    /// <summary>A payment request; interface_type names the call (3 query a barcode payment, 6 barcode payment, 8 look up the merchant).</summary>
    public class EvmetorPayInfo
    {
        public int interface_type { get; set; }
        public string evmetor_pay_id { get; set; }
        public string app_name { get; set; }
        public string softdog_id { get; set; }
        public string lock_serial_no { get; set; }
        public string server_ip { get; set; }
        public string evmetor_posid { get; set; }
        public string branch_no { get; set; }
        public string branch_name { get; set; }
        public string evmetor_oper_id { get; set; }
        public string evmetor_oper_name { get; set; }
        public string flow_no { get; set; }
        public int is_web { get; set; }
        public string order_title { get; set; }
        public string total_amount { get; set; }
        public string discountable_amount { get; set; }
        public string undiscountable_amount { get; set; }
        public string auth_code { get; set; }
        public int EnableQueryOrderBtn { get; set; }
        public string OrgTradeTime { get; set; }
        public string out_trade_no { get; set; }
        public string trade_no { get; set; }
        public string pay_way { get; set; }
    }

    /// <summary>The payment service's answer.</summary>
    public class EvmetorPayResult
    {
        /// <summary>1: the call went through; 2: the service refused it.</summary>
        public int tradeflag { get; set; }
        /// <summary>SUCCESS, WAIT_BUYER_PAY or FAIL.</summary>
        public string code { get; set; }
        public string msg { get; set; }
        public string trade_status { get; set; }
        public string out_trade_no { get; set; }
        public string trade_no { get; set; }
        public string mobile_pay_way { get; set; }
        public string merchant_name { get; set; }
    }

    public class PayMain
    {
        public const string UrlSetting = "EvmetorPayUrl";

        public EvmetorPayResult Main(EvmetorPayInfo info)
        {
            string url = ConfigurationManager.AppSettings[UrlSetting];
            if (string.IsNullOrEmpty(url))
                return Fail("支付服务地址未设置(appSettings " + UrlSetting + ")");
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    client.Headers[HttpRequestHeader.ContentType] = "application/json; charset=utf-8";
                    string answer = client.UploadString(url, "POST", JsonConvert.SerializeObject(info));
                    return JsonConvert.DeserializeObject<EvmetorPayResult>(answer) ?? Fail("支付服务无应答");
                }
            }
            catch (Exception ex)
            {
                return Fail(ex.Message);
            }
        }

        private static EvmetorPayResult Fail(string msg)
        {
            return new EvmetorPayResult { tradeflag = 0, code = "FAIL", msg = msg };
        }
    }
}
