// Stands in for Aop.Api.Util.WebUtils of the Alipay .NET SDK (not served by NuGet).
// Only the member this repo calls: DoPost(url, textParams, fileParams, headerParams, charset), used by
// FaceMarager.DDD (003_FaceRecognition): a multipart/form-data POST of form fields and files with extra headers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace Aop.Api.Util
{
    /// <summary>
    /// 网络工具类
    /// </summary>
    public class WebUtils
    {
        /// <summary>
        /// 请求超时(毫秒)
        /// </summary>
        public int Timeout { get; set; } = 100000;

        /// <summary>
        /// 以 multipart/form-data 发送表单字段和文件, 返回响应文本(按 charset 解码)
        /// </summary>
        public string DoPost(string url, IDictionary<string, string> textParams, IDictionary<string, FileItem> fileParams,
            IDictionary<string, string> headerParams, string charset)
        {
            Encoding encoding = Encoding.GetEncoding(charset);
            string boundary = "-------------" + DateTime.Now.Ticks.ToString("x");

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";
            req.Timeout = Timeout;
            req.KeepAlive = true;
            req.ContentType = "multipart/form-data;charset=" + charset + ";boundary=" + boundary;
            if (headerParams != null)
            {
                foreach (KeyValuePair<string, string> header in headerParams)
                {
                    req.Headers.Add(header.Key, header.Value);
                }
            }

            using (Stream reqStream = req.GetRequestStream())
            {
                byte[] itemBoundary = encoding.GetBytes("\r\n--" + boundary + "\r\n");
                if (textParams != null)
                {
                    foreach (KeyValuePair<string, string> field in textParams)
                    {
                        Write(reqStream, itemBoundary);
                        Write(reqStream, encoding.GetBytes("Content-Disposition: form-data; name=\"" + field.Key
                            + "\"\r\nContent-Type:text/plain\r\n\r\n" + field.Value));
                    }
                }
                if (fileParams != null)
                {
                    foreach (KeyValuePair<string, FileItem> file in fileParams)
                    {
                        Write(reqStream, itemBoundary);
                        Write(reqStream, encoding.GetBytes("Content-Disposition: form-data; name=\"" + file.Key
                            + "\"; filename=\"" + Path.GetFileName(file.Value.GetFileName()) + "\"\r\nContent-Type:"
                            + file.Value.GetMimeType() + "\r\n\r\n"));
                        Write(reqStream, file.Value.GetContent());
                    }
                }
                Write(reqStream, encoding.GetBytes("\r\n--" + boundary + "--\r\n"));
            }

            using (HttpWebResponse rsp = (HttpWebResponse)req.GetResponse())
            using (StreamReader reader = new StreamReader(rsp.GetResponseStream(), encoding))
            {
                return reader.ReadToEnd();
            }
        }

        private static void Write(Stream stream, byte[] data)
        {
            stream.Write(data, 0, data.Length);
        }
    }
}
