using System;
using System.IO;
using System.Net;
using System.Text;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The till's SOAP service over HTTP: the site as 021_JalviNo/run-site.sh starts it (stand-in database, fastcgi-mono-server4
    /// and nginx), from a copy of the built site root whose web.config names the stand-in's port.
    /// </summary>
    public class PosServiceHttpTests
    {
        /// <summary>
        /// PosService.asmx lists its web methods, and a SOAP 1.1 call of GetVipTypeInfo answers the member level of the
        /// CalteNo database.
        /// </summary>
        [Fact]
        public void PosServiceAnswersASoapCallFromTheDatabase()
        {
            using (var site = new RunningSite())
            {
                string url = site.Url + "ProCode/Rtm/PosService.asmx";
                string page;
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    page = client.DownloadString(url);
                }
                Assert.Contains("op=GetVipTypeInfo", page);
                Assert.Contains("op=LockRegisterV2", page);

                string envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                    + "<GetVipTypeInfo xmlns=\"http://webservice.example/\"><strNo>02</strNo></GetVipTypeInfo></soap:Body></soap:Envelope>";
                string answer;
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    client.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                    client.Headers["SOAPAction"] = "\"http://webservice.example/GetVipTypeInfo\"";
                    answer = client.UploadString(url, envelope);
                }
                Assert.Contains("<GetVipTypeInfoResult>", answer);
                Assert.Contains("<type_name>金卡会员</type_name>", answer);
            }
        }
    }
}
