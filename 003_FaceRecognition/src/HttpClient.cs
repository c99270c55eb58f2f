/*
 * Wraps JSON conversion, MD5 hex hashing, blocking HTTP calls through HttpWebRequest, image
 * download and conversion between DateTime and Unix-epoch counts. SendData and SendData2 open a
 * new connection for each call, set the method, content type and extra headers, write an optional
 * UTF-8 body and return the whole response as a string. Neither catches exceptions, so network and
 * HTTP errors reach the caller. All members are static and keep no state apart from the shared
 * serializer settings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using FaceRecognition.Common;
using System.Security.Cryptography;
using System.Net;
using System.IO;
using FaceRecognition.Model;
using Newtonsoft.Json;
using FaceRecognition.Model.ReadSense;

namespace FaceRecognition
{
    internal class HttpClient
    {
        /// <summary>
        /// With the Microsoft date format, DateTime values are written as \/Date(milliseconds)\/
        /// strings instead of ISO 8601; the same settings object is reused for reading.
        /// </summary>
        private static JsonSerializerSettings timeFormat = new JsonSerializerSettings
        {
            DateFormatHandling = DateFormatHandling.MicrosoftDateFormat
        };
        /// <summary>
        /// A null value returns null rather than the JSON text "null".
        /// </summary>
        internal static string SerializeObject(object value)
        {
            string json = null;
            if (null != value)
            {
                json = JsonConvert.SerializeObject(value, timeFormat);
            }
            return json;
        }
        internal static T DeserializeObject<T>(string param)
        {
            return JsonConvert.DeserializeObject<T>(param, timeFormat);
        }

        //MD5加密成16进制
        internal static string GetMD5(string param)
        {
            // Hashes the UTF-8 bytes of param. The 16-byte digest becomes a 32-character uppercase
            // hex string with two digits per byte, so 0x0A gives "0A".
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] palindata = Encoding.UTF8.GetBytes(param);
            palindata = md5.ComputeHash(palindata);
            md5.Clear();
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < palindata.Length; i++)
            {
                stringBuilder.Append(palindata[i].ToString("X2"));
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Makes a blocking request. Timeout limits connecting and waiting for the response, and
        /// ReadWriteTimeout limits each stream read or write, both in milliseconds. The finally
        /// block closes the response even when reading throws.
        /// </summary>
        internal static string SendData(ModelType modelType, string uri, string data, Dictionary<string, string> headerData,
            bool isPOST = true, int timeout = 30000, int readWriteTimeout = 60000)
        {
            string receivedStr = string.Empty;
            HttpWebResponse response = null;
            try
            {
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(uri);
                request.Timeout = timeout;
                request.ReadWriteTimeout = readWriteTimeout;
                // Setting KeepAlive to false closes the connection after each call instead of
                // reusing it.
                request.KeepAlive = false;
                if (isPOST)
                {
                    request.Method = "POST";
                }
                else
                {
                    request.Method = "GET";
                }
                // Reconova and FormData keep their own content types; all others send JSON.
                if (modelType == ModelType.Reconova)
                {
                    request.ContentType = "application/x-www-form-urlencoded";
                    request.Accept = "application/json";
                }
                else if (modelType == ModelType.FormData)
                {
                    request.ContentType = " multipart/form-data";
                    request.Accept = "application/json";
                }
                else
                {
                    request.ContentType = "application/json";
                    request.Accept = "application/json";
                }
                // Keys already present, such as the Content-Type and Accept set above, are
                // skipped, so headerData cannot replace them.
                if (null != headerData && headerData.Count > 0)
                {
                    foreach (KeyValuePair<string, string> keyValue in headerData)
                    {
                        if (request.Headers.GetValues(keyValue.Key) == null)
                        {
                            request.Headers.Add(keyValue.Key, keyValue.Value);
                        }
                    }
                }

                // A null or empty data sends no body and never calls GetRequestStream; a GET with
                // non-empty data throws here, because GET cannot carry a body.
                if (!string.IsNullOrEmpty(data))
                {
                    var dataBytes = Encoding.UTF8.GetBytes(data);
                    DateTime startDT = DateTime.Now;
                    using (var postStream = request.GetRequestStream())
                    {
                        postStream.Write(dataBytes, 0, dataBytes.Length);
                    }
                }

                // GetResponse throws WebException for error status codes, so only successful
                // responses are read here.
                response = request.GetResponse() as HttpWebResponse;
                using (var receivedStream = response.GetResponseStream())
                {
                    // StreamReader decodes the body as UTF-8 unless it starts with a byte-order
                    // mark; the charset in the response header is not used.
                    using (var streamReader = new StreamReader(receivedStream))
                    {
                        receivedStr = streamReader.ReadToEnd();
                    }
                }
            }
            finally
            {
                if (null != response)
                {
                    try
                    {
                        response.Close();
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return receivedStr;
        }

        /// <summary>
        /// Follows the same request steps, timeouts, header rule and body handling as SendData, but
        /// selects the content type in its own way.
        /// </summary>
        internal static string SendData2(ModelType modelType, string uri, string data, Dictionary<string, string> headerData,
            bool isPOST = true, int timeout = 30000, int readWriteTimeout = 60000)
        {
            string receivedStr = string.Empty;
            HttpWebResponse response = null;
            try
            {
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(uri);
                request.Timeout = timeout;
                request.ReadWriteTimeout = readWriteTimeout;
                request.KeepAlive = false;
                if (isPOST)
                {
                    request.Method = "POST";
                }
                else
                {
                    request.Method = "GET";
                }
                if (modelType == ModelType.Reconova)
                {
                    request.ContentType = "application/x-www-form-urlencoded";
                }
                if (modelType == ModelType.FormData)
                {
                    request.ContentType = " multipart/form-data";
                    request.Accept = "application/json";
                }
                else
                {
                    request.ContentType = "application/json";
                    request.Accept = "application/json";
                }
                if (null != headerData && headerData.Count > 0)
                {
                    foreach (KeyValuePair<string, string> keyValue in headerData)
                    {
                        if (request.Headers.GetValues(keyValue.Key) == null)
                        {
                            request.Headers.Add(keyValue.Key, keyValue.Value);
                        }
                    }
                }

                if (!string.IsNullOrEmpty(data))
                {
                    var dataBytes = Encoding.UTF8.GetBytes(data);
                    DateTime startDT = DateTime.Now;
                    using (var postStream = request.GetRequestStream())
                    {
                        postStream.Write(dataBytes, 0, dataBytes.Length);
                    }
                }

                response = request.GetResponse() as HttpWebResponse;
                using (var receivedStream = response.GetResponseStream())
                {
                    using (var streamReader = new StreamReader(receivedStream))
                    {
                        receivedStr = streamReader.ReadToEnd();
                    }
                }
            }
            finally
            {
                if (null != response)
                {
                    try
                    {
                        response.Close();
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return receivedStr;
        }

        /// <summary>
        /// Downloads the body of a GET request into memory and decodes it as an image; request
        /// errors, HTTP errors and bodies that are not a valid image throw to the caller.
        /// </summary>
        internal static System.Drawing.Image DownloadPic(string uri,
         int timeout = 30000, int readWriteTimeout = 60000)
        {
            MemoryStream picStream = new MemoryStream();

            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(uri);
            request.Timeout = timeout;
            request.ReadWriteTimeout = readWriteTimeout;
            request.KeepAlive = false;
            request.Method = "GET";
            request.ContentType = "application/json;";
            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            {
                using (var receivedStream = response.GetResponseStream())
                {
                    // Copies the body in 1 KB chunks until Read returns 0. A read may return fewer
                    // bytes than requested, so only n bytes are written each time; for example, a
                    // 2500-byte body may arrive as 1024, 1024 and 452.
                    byte[] buffer = new byte[1024];
                    int n = 0;
                    do
                    {
                        n = receivedStream.Read(buffer, 0, buffer.Length);
                        if (n > 0)
                        {
                            picStream.Write(buffer, 0, n);
                        }
                    }
                    while (n > 0);
                }
            }
            // Rewinds the stream after writing, because Image.FromStream reads from the current
            // position.
            picStream.Position = 0;
            // The memory stream is not disposed; GDI+ needs the source stream to stay open for as
            // long as the image is used.
            return System.Drawing.Image.FromStream(picStream);
        }

        /// <summary>
        /// Counts from the Unix epoch shifted to local wall time, so dateTime is treated as local
        /// time. Dividing by UNIXPrecision gives seconds: a dateTime 90 seconds past that point
        /// gives 900,000,000 ticks / 10,000,000 = 90, and integer division drops any remainder.
        /// </summary>
        internal static long DateTimeToUNIX(DateTime dateTime, long precision)
        {
            return (dateTime.Ticks - TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).Ticks) / precision;
        }
        /// <summary>
        /// Inverse of DateTimeToUNIX when the same precision is used: 90 with UNIXPrecision adds
        /// 900,000,000 ticks, which is 90 seconds, to the local epoch.
        /// </summary>
        internal static DateTime UNIXToDateTime(long param, long precision)
        {
            return TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddTicks(param * precision);
        }
        /// <summary>
        /// Number of ticks per second (one tick is 100 ns), used to convert between DateTime ticks
        /// and Unix seconds.
        /// </summary>
        internal static long UNIXPrecision
        {
            get
            {
                return 10000000;
            }
        }
    }
}
