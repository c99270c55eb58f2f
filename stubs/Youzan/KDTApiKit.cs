// Stands in for the Youzan (koudaitong) API kit, KDTApiKit, which the site compiled from source into its YZApi
// namespace: compiled into JalviNo.CalteNo.Web (021's csproj links this file), beside the result types in
// 021_JalviNo/src/YZApi/YouzanController.cs that getResult returns.
// get/post call <base>?method=<api>&app_id=..&timestamp=..&format=json&v=1.0&sign_method=md5&sign=.. with the
// api's parameters, signed md5(secret + the sorted name/value pairs + secret); the base address is the appSetting
// "YouzanKdtUrl" (the public API address when it is not set). post sends a form, multipart when files are given.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace YZApi
{
    public class KDTApiKit
    {
        public const string UrlSetting = "YouzanKdtUrl";
        private const string PublicUrl = "https://open.koudaitong.com/api/entry";

        private readonly string _appId;
        private readonly string _appSecret;

        /// <summary>A kit used only to read answers (getResult).</summary>
        public KDTApiKit()
        {
        }

        public KDTApiKit(string appId, string appSecret)
        {
            _appId = appId;
            _appSecret = appSecret;
        }

        public string get(string method, Dictionary<string, string> parames)
        {
            string url = BaseUrl + "?" + Query(Signed(method, parames));
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            return Read(request);
        }

        /// <summary>Posts the api's parameters; each value of files (a path or a list of paths) is sent as a file under fileKey.</summary>
        public string post(string method, Dictionary<string, string> parames, Dictionary<string, object> files, string fileKey)
        {
            Dictionary<string, string> all = Signed(method, parames);
            List<string> paths = new List<string>();
            if (files != null)
                foreach (object v in files.Values)
                    if (v is string) paths.Add((string)v);
                    else if (v is IEnumerable) paths.AddRange(((IEnumerable)v).Cast<object>().Select(Convert.ToString));

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(BaseUrl);
            request.Method = "POST";
            byte[] body;
            if (paths.Count == 0)
            {
                request.ContentType = "application/x-www-form-urlencoded; charset=utf-8";
                body = Encoding.UTF8.GetBytes(Query(all));
            }
            else
            {
                string boundary = "----kdt" + Guid.NewGuid().ToString("N");
                request.ContentType = "multipart/form-data; boundary=" + boundary;
                using (MemoryStream ms = new MemoryStream())
                {
                    Action<string> write = text => { byte[] b = Encoding.UTF8.GetBytes(text); ms.Write(b, 0, b.Length); };
                    foreach (KeyValuePair<string, string> p in all)
                        write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + p.Key + "\"\r\n\r\n" + p.Value + "\r\n");
                    foreach (string path in paths)
                    {
                        write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fileKey + "\"; filename=\"" +
                              Path.GetFileName(path) + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                        byte[] data = File.ReadAllBytes(path);
                        ms.Write(data, 0, data.Length);
                        write("\r\n");
                    }
                    write("--" + boundary + "--\r\n");
                    body = ms.ToArray();
                }
            }
            using (Stream s = request.GetRequestStream())
                s.Write(body, 0, body.Length);
            return Read(request);
        }

        /// <summary>Reads an answer: {"response": ...} gives OK with the response object; {"error_response": {code, msg}}
        /// gives Error with the error's text, which is also appended with the action to ~/log/youzan.log.</summary>
        public kdtResult getResult(string response, HttpServerUtility server, string action)
        {
            kdtResult result = new kdtResult();
            JObject answer;
            try
            {
                answer = JObject.Parse(response);
            }
            catch (JsonException)
            {
                answer = null;
            }
            if (answer != null && answer["error_response"] != null)
            {
                errorresponse error = answer.ToObject<kdterrorResult>().error_response;
                string text = error.getCodeName();
                if (string.IsNullOrEmpty(text)) text = error.code + ":" + error.msg;
                result.retType = ResultType.Error;
                result.response = text;
                Log(server, action + " " + text);
            }
            else if (answer != null && answer["response"] != null)
            {
                result.retType = ResultType.OK;
                result.response = answer["response"];
            }
            else
            {
                result.retType = ResultType.Error;
                result.response = "有赞接口应答无法识别:" + response;
                Log(server, action + " " + result.response);
            }
            return result;
        }

        private static string BaseUrl
        {
            get { return ConfigurationManager.AppSettings[UrlSetting] ?? PublicUrl; }
        }

        private Dictionary<string, string> Signed(string method, Dictionary<string, string> parames)
        {
            Dictionary<string, string> all = new Dictionary<string, string>(parames ?? new Dictionary<string, string>());
            all["app_id"] = _appId;
            all["method"] = method;
            all["timestamp"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            all["format"] = "json";
            all["v"] = "1.0";
            all["sign_method"] = "md5";
            StringBuilder plain = new StringBuilder(_appSecret);
            foreach (KeyValuePair<string, string> p in all.OrderBy(p => p.Key, StringComparer.Ordinal))
                plain.Append(p.Key).Append(p.Value);
            plain.Append(_appSecret);
            using (MD5 md5 = MD5.Create())
                all["sign"] = string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(plain.ToString())).Select(b => b.ToString("x2")));
            return all;
        }

        private static string Query(Dictionary<string, string> values)
        {
            return string.Join("&", values.Select(p => HttpUtility.UrlEncode(p.Key) + "=" + HttpUtility.UrlEncode(p.Value ?? "")));
        }

        private static string Read(HttpWebRequest request)
        {
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return reader.ReadToEnd();
        }

        private static void Log(HttpServerUtility server, string line)
        {
            if (server == null) return;
            string path = server.MapPath("~/log/youzan.log");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.AppendAllText(path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + line + Environment.NewLine, Encoding.UTF8);
        }
    }
}
