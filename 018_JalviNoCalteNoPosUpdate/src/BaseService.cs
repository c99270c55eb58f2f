/*
 * Builds request URLs against a configured server and sends HTTP calls through one shared
 * IHttpService, turning replies into typed objects. Post targets the /api/ endpoints: it adds
 * posId and timetick headers and a timeout, then hands the reply text to Deserialize. Deserialize
 * gives DataTable and DataSet special handling, reading the JSON reply as a base64 string and
 * binary-deserializing it; every other type, and any failure on that path, goes to the JSON
 * serializer. WSGet builds .asmx URLs instead and returns the raw text. ServerAddress and PosId
 * must be set before Post, since its URL and headers read them.
 */
using Newtonsoft.Json;
using PubPosFileUpdate.lib;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace JalviNo.CalteNo.PosUpdate
{
    public class BaseService
    {
        /// <summary>
        /// One IHttpService is reused for every request on this object, so Post and WSGet each set
        /// the content type and timeout themselves before sending.
        /// </summary>
        protected IHttpService service;
        protected IJsonSerializer serizer;

        public string ServerAddress { get; set; }
        public string PosId { get; set; }

        public BaseService()
        {
            this.service = new HttpService();
            this.serizer = new NewtonsoftJsonSerializer();

            this.service.SetContentType("application/json;charset=utf-8 ");
        }

        protected virtual string ControllerName
        {
            get
            {
                return "Pos";
            }
        }

        /// <summary>
        /// Joins pairs as key=value separated by '&amp;' without URL-encoding, so {a:1,b:2} gives
        /// "a=1&amp;b=2"; an empty dictionary gives "" and a null one throws.
        /// </summary>
        protected string MakeParameters(Dictionary<string, string> p)
        {
            if (p.Keys.Count == 0) return "";

            StringBuilder sb = new StringBuilder();

            foreach (var item in p)
            {
                sb.Append(string.Format("{0}={1}&", item.Key, item.Value));
            }

            return sb.ToString().TrimEnd('&');
        }


        /// <summary>
        /// 获取web的api调用url
        /// </summary>
        /// <param name="webPath">路径</param>
        /// <param name="parameters">参数 a=1&b=2</param>
        /// <returns></returns>
        protected string GetWebUrl(string webPath, string parameters = "")
        {
            if (!string.IsNullOrEmpty(parameters))
            {
                // With ServerAddress "srv/", webPath "/x", parameters "a=1" and PosId "7", this
                // gives "srv/api/x?a=1&pid=7"; without parameters the id is sent as posId instead.
                return string.Format("{0}/api/{1}?{2}&pid={3}", ServerAddress.TrimEnd('/'), webPath.TrimStart('/'), parameters, PosId).Trim();
            }
            return string.Format("{0}/api/{1}?posId={2}", ServerAddress.TrimEnd('/'), webPath.TrimStart('/'), PosId).Trim();
        }

        /// <summary>
        /// 获取POS后台
        /// </summary>
        /// <param name="action"></param>
        /// <param name="WsName"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        protected string GetPosWsUrl(string action, string WsName = "PosService", string parameters = "")
        {
            if (!string.IsNullOrEmpty(parameters))
            {
                // With action "GetVer" and the default WsName, this gives
                // "srv/procode/rtm/PosService.asmx/GetVer".
                return string.Format("{0}/procode/rtm/{1}.asmx/{2}?{3}", ServerAddress.TrimEnd('/'), WsName, action, parameters);
            }
            return string.Format("{0}/procode/rtm/{1}.asmx/{2}", ServerAddress.TrimEnd('/'), WsName, action);
        }

       /// <summary>
        /// 网络请求
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="_url"></param>
        /// <param name="postData"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public T Post<T>(string _url, string postData = "", string param = "", int timeout = 30000)
        {
            this.service.SetContentType("application/json;charset=utf-8 ");
            this.service.AddHeader("posId", PosId);
            // Carries the local clock at send time, in .NET ticks.
            this.service.AddHeader("timetick", DateTime.Now.Ticks.ToString());

            //设置超时时间
            this.service.SetTimeOut(timeout);

            string url = this.GetWebUrl(_url, param);

            try
            {
                var rst = this.service.HttpPost(url, postData);

                // An empty reply yields default(T), which is null for reference types.
                if (string.IsNullOrEmpty(rst))
                {
                    return default(T);
                }

                return this.Deserialize<T>(rst);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //支持DataTable返回
        public T Deserialize<T>(string rst)
        {
            try
            {
                // Table types arrive as a JSON string holding base64 text of a binary-formatted
                // object.
                if (typeof(T) == typeof(DataTable) || typeof(T) == typeof(DataSet))
                {
                    //反序列化JSON字符串为C#对象
                    string msg = this.Deserialize<string>(rst);

                    if (string.IsNullOrEmpty(msg))
                    {
                        return default(T);
                    }

                    //将base64编码的内容转换成dataTable
                    byte[] bdata = Convert.FromBase64String(msg);
                    BinaryFormatter bm = new BinaryFormatter();
                    // The formatter resolves types through this binder while deserializing.
                    bm.Binder = new JalviNo.eShop.Pos.ApiServiceClient.DataTypeBinder();

                    using (Stream strem = new MemoryStream(bdata))
                    {
                        var o = bm.Deserialize(strem);
                        // If the stream holds another type, this cast throws and control drops to
                        // the JSON path below.
                        var rr = (T)o;
                        return rr;
                    }
                }
            }

            catch (Exception e)
            {

            }
            //反序列化JSON字符串为C#对象
            var resultItem = this.serizer.Deserialize(rst, typeof(T));
      
            // Reached for every non-table type and whenever the table path throws, so a table
            // request can still end up JSON-deserialized from the same text.
            return (T)resultItem;
        }

        public string WSGet(string action, string wsName = "PosServer", string param = "", int timeout = 60000)
        {
            // Web service calls use form encoding and a 60-second default timeout, unlike Post.
            this.service.SetContentType("application/x-www-form-urlencoded ");

            //设置超时时间
            this.service.SetTimeOut(timeout);

            string url = this.GetPosWsUrl(action, wsName, param);


            try
            {
                var rst = this.service.HttpGet(url);

                if (string.IsNullOrEmpty(rst))
                {
                    return "";
                }
                return rst;
            }
            catch (Exception ex)
            {
                // The new exception names the action and keeps the original message.
                throw new Exception(string.Format("api:{0}请求:{1}", action, ex.Message));
            }
        }
    }
}
