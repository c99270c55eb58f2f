// Stands in for the Youzan open-platform SDK (YZOpenSDK, not served here): Auth/Token and YZClient/DefaultYZClient as
// the site calls them. Invoke("youzan.item.create", "3.0.0", "POST", parameters, files) calls
// <base>/youzan.item/3.0.0/create?access_token=<token>; the base address is the appSetting "YouzanOpenUrl" (the
// public open-platform address when it is not set). GET sends the parameters in the query string; POST sends them
// as a form, multipart when files (form field, local path) are given. The answer is the service's JSON text.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

namespace YZOpenSDK
{
    public abstract class Auth
    {
        /// <summary>The query parameters that authorise a call.</summary>
        internal abstract string QueryString { get; }
    }

    /// <summary>An OAuth access token.</summary>
    public class Token : Auth
    {
        private readonly string _token;

        public Token(string token)
        {
            _token = token;
        }

        internal override string QueryString { get { return "access_token=" + HttpUtility.UrlEncode(_token ?? ""); } }
    }

    public interface YZClient
    {
        string Invoke(string apiName, string version, string method, Dictionary<string, object> apiParams, List<KeyValuePair<string, string>> files);
    }

    public class DefaultYZClient : YZClient
    {
        public const string UrlSetting = "YouzanOpenUrl";
        private const string PublicUrl = "https://open.youzan.com/api/oauthentry";

        private readonly Auth _auth;

        public DefaultYZClient(Auth auth)
        {
            _auth = auth;
        }

        public string Invoke(string apiName, string version, string method, Dictionary<string, object> apiParams, List<KeyValuePair<string, string>> files)
        {
            int dot = apiName.LastIndexOf('.');
            string baseUrl = (ConfigurationManager.AppSettings[UrlSetting] ?? PublicUrl).TrimEnd('/');
            string url = baseUrl + "/" + apiName.Substring(0, dot) + "/" + version + "/" + apiName.Substring(dot + 1) + "?" + _auth.QueryString;
            string form = string.Join("&", (apiParams ?? new Dictionary<string, object>())
                .Select(p => HttpUtility.UrlEncode(p.Key) + "=" + HttpUtility.UrlEncode(Convert.ToString(p.Value))));

            HttpWebRequest request;
            if (string.Equals(method, "GET", StringComparison.OrdinalIgnoreCase))
            {
                request = (HttpWebRequest)WebRequest.Create(form.Length == 0 ? url : url + "&" + form);
                request.Method = "GET";
            }
            else
            {
                request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                byte[] body;
                if (files != null && files.Count > 0)
                {
                    string boundary = "----yz" + Guid.NewGuid().ToString("N");
                    request.ContentType = "multipart/form-data; boundary=" + boundary;
                    body = Multipart(boundary, apiParams, files);
                }
                else
                {
                    request.ContentType = "application/x-www-form-urlencoded; charset=utf-8";
                    body = Encoding.UTF8.GetBytes(form);
                }
                using (Stream s = request.GetRequestStream())
                    s.Write(body, 0, body.Length);
            }
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return reader.ReadToEnd();
        }

        private static byte[] Multipart(string boundary, Dictionary<string, object> apiParams, List<KeyValuePair<string, string>> files)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                Action<string> write = text => { byte[] b = Encoding.UTF8.GetBytes(text); ms.Write(b, 0, b.Length); };
                foreach (KeyValuePair<string, object> p in apiParams ?? new Dictionary<string, object>())
                    write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + p.Key + "\"\r\n\r\n" + Convert.ToString(p.Value) + "\r\n");
                foreach (KeyValuePair<string, string> f in files)
                {
                    write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"; filename=\"" + Path.GetFileName(f.Value) +
                          "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                    byte[] data = File.ReadAllBytes(f.Value);
                    ms.Write(data, 0, data.Length);
                    write("\r\n");
                }
                write("--" + boundary + "--\r\n");
                return ms.ToArray();
            }
        }
    }
}
