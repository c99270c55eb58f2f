/*
 * Synchronous HTTP helpers built on HttpWebRequest. PostJson sends a raw string as a JSON body,
 * Post form-encodes a dictionary through CreatePostParam, and Get appends a query string to the
 * URL. The two POST methods write the UTF-8 body before asking for the response, and all three
 * read the whole response as UTF-8 text. The POST methods return an empty string on any exception,
 * including the WebException that GetResponse raises for error status codes, while Get lets
 * exceptions reach its caller. POST timeouts are in milliseconds and Get's is in seconds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace JalviNo.CalteNo.Common
{
    public static class HttpHelper
    {
        /// <summary>
        /// Json提交
        /// </summary>
        public static string PostJson(string url, string content, int timeout = 1000 * 30)
        {
            HttpWebRequest request = null;
            HttpWebResponse response = null;
            Stream newStream = null;
            Stream responseStream = null;
            try
            {
                //转成网络流  
                byte[] buf = System.Text.Encoding.UTF8.GetBytes(content);
                //创建网络请求  
                request = WebRequest.Create(url) as HttpWebRequest;
                //配置参数   
                request.Method = "POST";
                // ContentLength is the UTF-8 byte count, which is larger than content.Length for
                // non-ASCII text.
                request.ContentLength = buf.Length;
                request.ContentType = "application/json";

                //开始请求
                newStream = request.GetRequestStreamAsync().GetAwaiter().GetResult();
                // The request stream comes from blocking on the async call with GetResult, so the
                // method still runs synchronously on the calling thread.
                newStream.Write(buf, 0, buf.Length);
                newStream.Close();

                // The default 1000 * 30 is 30 000 ms.
                request.Timeout = timeout;
                request.Headers.Set("Pragma", "no-cache"); //缓存原因
                response = request.GetResponse() as HttpWebResponse;
                responseStream = response.GetResponseStream();
                using (StreamReader sr = new StreamReader(responseStream, Encoding.UTF8))
                {
                    string msg = sr.ReadToEnd();
                    return msg;
                }
            }
            catch (Exception)
            {
                // A successful but empty response also returns an empty string, so callers cannot
                // tell it apart from a failure.
                return string.Empty;
            }
            finally
            {
                // Whichever way the try exits, finally closes what was opened, and the null checks
                // cover a failure before a stream or response existed.
                if (responseStream != null) responseStream.Close();
                if (newStream != null) newStream.Close();
                if (response != null) response.Close();
            }
        }

        /// <summary>
        /// 提交远程Http请求并返回响应结果
        /// </summary>
        public static string Post(string url, Dictionary<string, object> data, int timeout = 1000 * 60)
        {
            HttpWebRequest request = null;
            HttpWebResponse response = null;
            Stream newStream = null;
            Stream responseStream = null;
            try
            {
                //转成网络流  
                byte[] buf = System.Text.Encoding.UTF8.GetBytes(CreatePostParam(data));
                //创建网络请求  
                request = WebRequest.Create(url) as HttpWebRequest;
                //配置参数   
                request.Method = "POST";
                request.ContentLength = buf.Length;
                // Form encoding matches the key=value&key=value string built by CreatePostParam.
                request.ContentType = "application/x-www-form-urlencoded";

                //开始请求
                newStream = request.GetRequestStream();
                newStream.Write(buf, 0, buf.Length);
                newStream.Close();

                // The default 1000 * 60 is 60 000 ms, twice PostJson's default.
                request.Timeout = timeout;
                request.Headers.Set("Pragma", "no-cache"); //缓存原因
                response = request.GetResponse() as HttpWebResponse;
                responseStream = response.GetResponseStream();
                using (StreamReader sr = new StreamReader(responseStream, Encoding.UTF8))
                {
                    string msg = sr.ReadToEnd();
                    return msg;
                }
            }
            catch
            {
                return string.Empty;
            }
            finally
            {
                if (responseStream != null) responseStream.Close();
                if (newStream != null) newStream.Close();
                if (response != null) response.Close();
            }
        }

        /// <summary>
        /// 组建Post请求字符串
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static string CreatePostParam(Dictionary<string, object> data)
        {
            // A null or empty dictionary yields an empty body, sent with ContentLength 0.
            if (data == null || data.Count <= 0) return string.Empty;
            var list = new List<string>();
            foreach (var item in data)
            {
                // Pairs are URL-encoded and joined: {a:1, b:"x"} becomes "a=1&b=x". A null value throws,
                // and Post turns that into an empty string.
                list.Add(string.Format("{0}={1}", WebUtility.UrlEncode(item.Key), WebUtility.UrlEncode(item.Value.ToString())));
            }
            return string.Join("&", list);
        }

        /// <summary>
        /// GET请求，请求头Content-type为application/json
        /// </summary>
        public static string Get(string url, string query, int timeOut = 30)
        {
            // The "?" is always added, so an empty query gives "url?". query is used exactly as
            // given, so any encoding must already be applied.
            HttpWebRequest request = WebRequest.Create(url + "?" + query) as HttpWebRequest;
            //配置参数 
            request.Method = "GET";
            request.ContentType = "application/json";
            // timeOut is in seconds, so the default 30 becomes 30 000 ms.
            request.Timeout = timeOut * 1000;
            request.Headers.Set("Pragma", "no-cache"); //缓存原因

            // The using blocks dispose the reader, stream and response even when reading throws.
            // Failures here, such as an error status from GetResponse, are not caught.
            using (var response = request.GetResponse() as HttpWebResponse)
            using (var responseStream = response.GetResponseStream())
            using (StreamReader sr = new StreamReader(responseStream, Encoding.UTF8))
            {
                string msg = sr.ReadToEnd(); ;
                return msg;
            }
        }
    }
}
