/*
 * Sends one form-encoded POST through HttpWebRequest and returns the whole response body read as
 * UTF-8; the class holds no state, so each call is independent.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace iShopFSMini.Infrastructure
{
    public class HttpHelper
    {
        /// <summary>
        /// POSTs data (UTF-8 form body) with the given extra headers and returns the response text;
        /// a failed request throws.
        /// </summary>
        public static string HttpPost(string url, string data, Dictionary<string, string> headers, int timeout)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            // HttpWebRequest.Timeout is in milliseconds and covers both getting the request stream
            // and getting the response.
            request.Timeout = timeout;
            if (headers != null)
            {
                foreach (KeyValuePair<string, string> header in headers)
                {
                    // Restricted headers such as Content-Type or Content-Length cannot be set
                    // through this indexer; HttpWebRequest throws ArgumentException for them.
                    request.Headers[header.Key] = header.Value;
                }
            }
            byte[] body = Encoding.UTF8.GetBytes(data ?? string.Empty);
            request.ContentLength = body.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            // A non-success status makes GetResponse throw WebException, so an error body never
            // comes back as the return value.
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
