using System.Collections.Generic;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Entity.Weixin;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JalviNo.CalteNo.Transfer.BLL.Weixin
{
    /// <summary>
    /// The WeChat store (3.0) lottery service the till reports won draws to; its address is the
    /// local setting wsd_url.
    /// </summary>
    public static class WeChatStoreHelper
    {
        /// <summary>
        /// A till is joined to a 3.0 WeChat store when its wx_shopid setting holds the store's id.
        /// </summary>
        public static bool IsWxShop3(string shopId)
        {
            return !string.IsNullOrWhiteSpace(shopId);
        }

        /// <summary>
        /// Posts the store's won draws, AES-encrypted with the store's private key and offset, and
        /// reports whether the service took them. orderNo gets the order numbers sent
        /// (comma-separated). isTest ("true"/"false") tells the service the till runs against its
        /// test member codes.
        /// </summary>
        public static bool UpdateAwardNumberV3(List<AwardInfo> orders, string shopId, string key, string offset, string url, string isTest, ref string orderNo)
        {
            List<string> orderNos = orders.ConvertAll(e => e.orderNo);
            orderNo = string.Join(",", orderNos);
            JObject body = new JObject
            {
                ["shopId"] = shopId,
                ["isTest"] = isTest == "true",
                ["data"] = WShopEncryptHelper.EncodeAES(JsonConvert.SerializeObject(orders), key, offset)
            };
            string result = HttpHelper.PostJson(url, body.ToString(Formatting.None));
            if (string.IsNullOrEmpty(result))
            {
                return false;
            }
            JObject reply = JObject.Parse(result);
            return reply.Value<bool?>("success") == true;
        }
    }
}
