/*
 * Builds calls to the head-office Web API for one POS terminal and moves their data as JSON.
 * ApiService holds the server URL, terminal id, log callback and default timeout. Create hands out
 * an ApiRequest, which copies that timeout at creation. The caller adds query parameters and a
 * body to the request, then calls Result. Result hands everything back to ApiService.Send, which
 * builds the URL, sets the headers and posts. A DataTable or DataSet travels as base64
 * BinaryFormatter bytes wrapped in a JSON string, in both directions, and reading one back goes
 * through DataTypeBinder.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using PubPosFileUpdate.lib;

namespace JalviNo.eShop.Pos.ApiServiceClient
{
    /// <summary>
    /// Client of the head-office Web API for one POS terminal: Create(action, controller) builds a call
    /// to {serverUrl}/api/{controller}/{action}, sent as a JSON POST with the posId and timetick headers.
    /// DataTable and DataSet travel as a base64 BinaryFormatter string inside the JSON, both ways.
    /// </summary>
    public class ApiService
    {
        private readonly string _serverUrl;
        private readonly string _posId;
        private readonly Action<string> _log;
        /// <summary>
        /// 30000 ms, so 30 seconds until SetApiDefaultTimeOut changes it.
        /// </summary>
        private int _defaultTimeOut = 30000;

        public ApiService(string serverUrl, string posId, Action<string> log)
        {
            // A null URL becomes empty, so GetWebUrl yields a relative "/api/..." path instead of
            // throwing.
            _serverUrl = serverUrl ?? string.Empty;
            _posId = posId;
            _log = log;
        }

        /// <summary>
        /// Timeout in milliseconds for the calls created after this, unless a call sets its own.
        /// </summary>
        public void SetApiDefaultTimeOut(int msec)
        {
            _defaultTimeOut = msec;
        }

        public ApiRequest Create(string action, string controller)
        {
            return new ApiRequest(this, controller, action, _defaultTimeOut);
        }

        /// <summary>
        /// A call to the upload controller (sale data, accounts, logs sent up by the POS).
        /// </summary>
        public ApiRequest CreateUpLoadApiService(string action)
        {
            return Create(action, "UpLoad");
        }

        internal string GetWebUrl(string webPath, string parameters)
        {
            // With parameters the terminal id is appended as "pid". Without them it becomes the
            // only query item, named "posId". For server "S/", path "UpLoad/Sale" and parameters
            // "a=1", the URL is "S/api/UpLoad/Sale?a=1&pid=" followed by the id.
            if (!string.IsNullOrEmpty(parameters))
            {
                return string.Format("{0}/api/{1}?{2}&pid={3}", _serverUrl.TrimEnd('/'), webPath.TrimStart('/'), parameters, _posId).Trim();
            }
            return string.Format("{0}/api/{1}?posId={2}", _serverUrl.TrimEnd('/'), webPath.TrimStart('/'), _posId).Trim();
        }

        internal string Send(string webPath, string parameters, string postData, int timeOut)
        {
            // Each send gets its own HttpService, so headers and timeout never carry over between
            // calls.
            IHttpService http = new HttpService();
            http.SetContentType("application/json;charset=utf-8 ");
            http.AddHeader("posId", _posId);
            // timetick is the local clock in ticks, read at send time.
            http.AddHeader("timetick", DateTime.Now.Ticks.ToString());
            http.SetTimeOut(timeOut);
            string url = GetWebUrl(webPath, parameters);
            try
            {
                return http.HttpPost(url, postData);
            }
            catch (Exception ex)
            {
                // The log receives the full URL with its query, while the rethrown exception names
                // only the path and keeps the original as InnerException.
                if (_log != null)
                {
                    _log(string.Format("api:{0}请求:{1}", url, ex.Message));
                }
                throw new Exception(string.Format("api:{0}请求:{1}", webPath, ex.Message), ex);
            }
        }
    }

    /// <summary>
    /// One call being built: query parameters, an optional body, then Result sends it.
    /// </summary>
    public class ApiRequest
    {
        private readonly ApiService _service;
        private readonly string _webPath;
        private readonly StringBuilder _parameters = new StringBuilder();
        private readonly IJsonSerializer _serializer = new NewtonsoftJsonSerializer();
        private string _postData = string.Empty;
        private int _timeOut;

        internal ApiRequest(ApiService service, string controller, string action, int timeOut)
        {
            _service = service;
            // The URL path is "controller/action", for example "UpLoad/Sale" when built from
            // CreateUpLoadApiService("Sale").
            _webPath = controller + "/" + action;
            _timeOut = timeOut;
        }

        public ApiRequest SetTimeout(int msec)
        {
            _timeOut = msec;
            return this;
        }

        public ApiRequest AddPrameter(string name, object value)
        {
            if (_parameters.Length > 0)
            {
                _parameters.Append('&');
            }
            // Only the value is URL-escaped, not the name; a null value becomes an empty string.
            _parameters.Append(name).Append('=').Append(Uri.EscapeDataString(Convert.ToString(value) ?? string.Empty));
            return this;
        }

        public ApiRequest AddPostData<T>(T data)
        {
            object body = data;
            // Each call replaces the previous body. A table or set is first turned into a base64
            // string, which the JSON serializer then writes as a quoted string.
            if (data is DataTable || data is DataSet)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    new BinaryFormatter().Serialize(stream, data);
                    body = Convert.ToBase64String(stream.ToArray());
                }
            }
            _postData = _serializer.Serialize(body);
            return this;
        }

        public void Result()
        {
            _service.Send(_webPath, _parameters.ToString(), _postData, _timeOut);
        }

        public T Result<T>()
        {
            string rst = _service.Send(_webPath, _parameters.ToString(), _postData, _timeOut);
            // An empty response gives default(T), which is null for reference types and zero or
            // false for value types.
            if (string.IsNullOrEmpty(rst))
            {
                return default(T);
            }
            if (typeof(T) == typeof(DataTable) || typeof(T) == typeof(DataSet))
            {
                // The response is expected to be a JSON string holding base64, mirroring
                // AddPostData; an empty string again gives default(T).
                string msg = (string)_serializer.Deserialize(rst, typeof(string));
                if (string.IsNullOrEmpty(msg))
                {
                    return default(T);
                }
                using (Stream stream = new MemoryStream(Convert.FromBase64String(msg)))
                {
                    // The binder limits which types the formatter may create while reading the
                    // server's bytes.
                    return (T)new BinaryFormatter { Binder = new DataTypeBinder() }.Deserialize(stream);
                }
            }
            return (T)_serializer.Deserialize(rst, typeof(T));
        }
    }
}
