using System;
using System.Globalization;
using System.Web.Http;
using Newtonsoft.Json;
using EVMETOR.ISHOP4.WEBSERVICE;

namespace JalviNo.CalteNo.WebApi.Rtm
{
    /// <summary>
    /// POS REST 控制器基类: the POS back-office BLL and the reading of the posted body.
    /// </summary>
    public class POSControllerBase : ApiController
    {
        protected PosServiceBll bll = new PosServiceBll();

        /// <summary>
        /// 读取请求体: the body is the JSON form of T.
        /// </summary>
        protected T GetPostData<T>()
        {
            string body = Request.Content.ReadAsStringAsync().Result;
            return JsonConvert.DeserializeObject<T>(body);
        }

        /// <summary>
        /// 日期参数: the POS sends yyyy-MM-dd HH:mm:ss; other forms are read as the culture reads them.
        /// </summary>
        protected DateTime ParseDateTime(string value)
        {
            DateTime result;
            if (DateTime.TryParseExact(value, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                return result;
            }
            return DateTime.Parse(value);
        }
    }
}
