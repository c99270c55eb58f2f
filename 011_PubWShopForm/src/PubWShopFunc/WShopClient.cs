using System;
using System.Configuration;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace PubWShopFunc
{
    /// <summary>
    /// 微商城接口客户端：请求以 JSON POST 到 {wshop_url}{接口}，应答为 {success, message, data}。
    /// 服务地址取 app.config 的 appSettings "wshop_url"。
    /// </summary>
    public class WShopClient
    {
        /// <summary>
        /// 微商城服务地址（以 / 结尾）
        /// </summary>
        public static string ServiceUrl = ConfigurationManager.AppSettings["wshop_url"];

        public GetExpressCompanyResponse GetExpressCompany(GetExpressCompanyRequest request)
        {
            return Post<GetExpressCompanyResponse>("express/company", request);
        }

        public GetDeliveryStaffResponse GetDeliveryStaff(GetDeliveryStaffRequest request)
        {
            return Post<GetDeliveryStaffResponse>("delivery/staff", request);
        }

        public UpdateOrderDeliverResponse UpdateOrderDeliver(UpdateOrderDeliverRequest request)
        {
            return Post<UpdateOrderDeliverResponse>("order/deliver", request);
        }

        private T Post<T>(string action, object request) where T : WShopResponse, new()
        {
            try
            {
                using (var client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";
                    var json = client.UploadString(ServiceUrl.TrimEnd('/') + "/" + action, JsonConvert.SerializeObject(request));
                    return JsonConvert.DeserializeObject<T>(json) ?? new T { success = false, message = "微商城没有返回数据" };
                }
            }
            catch (Exception ex)
            {
                return new T { success = false, message = "连接微商城失败：" + ex.Message };
            }
        }
    }
}
