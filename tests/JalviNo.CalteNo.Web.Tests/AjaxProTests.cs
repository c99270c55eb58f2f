using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using Enterprise.Tests.Shared;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The AjaxPro stand-in (stubs/AjaxPro) as the site serves it: the site's web.config maps ajaxpro/*.ashx to its
    /// handler, and a control's [AjaxMethod] is called over HTTP with JSON arguments, its answer coming back as JSON.
    /// </summary>
    public sealed class AjaxProTests : IDisposable
    {
        private readonly SqlServerStandIn _server = SqlServerStandIn.Start();
        private readonly HostedSite _site;

        public AjaxProTests()
        {
            _site = new HostedSite(HostedSite.SiteWebConfig(_server));
        }

        public void Dispose()
        {
            _site.Dispose();
            _server.Dispose();
        }

        /// <summary>
        /// The item class picker (Controls_UCBaseCode): Enter in its code box calls SelectNoWin through AjaxPro, which
        /// finds the typed class in t_bd_item_cls and answers the script that fills the code and name boxes.
        /// </summary>
        [Fact]
        public void ClassPickerLooksUpTheTypedClassThroughTheAjaxProHandler()
        {
            var args = new JObject
            {
                ["strNo"] = "0101", ["txtNoID"] = "ctl00_ucItemCls_txtNO", ["txtNameID"] = "ctl00_ucItemCls_txtName", ["btnID"] = "",
                ["ucBaseType"] = "ItemClass", ["pageName"] = "Search", ["hidbuttonid"] = ""
            };
            var headers = new Dictionary<string, string>
            {
                { "Content-Type", "application/json; charset=utf-8" },
                { "X-AjaxPro-Method", "SelectNoWin" },
                { "Cookie", HostedSite.LoginCookies("111") }
            };
            HostedSite.Answer answer = _site.Send("POST", "ajaxpro/Controls_UCBaseCode,JalviNo.CalteNo.Web.ashx", headers, args.ToString());

            Assert.True(answer.Status == 200, answer.Text);
            string script = JToken.Parse(answer.Text).Value<string>();
            Assert.StartsWith("document.all['ctl00_ucItemCls_txtNO'].value='0101'; document.all['ctl00_ucItemCls_txtName'].value='饮料';", script);
        }
    }

    /// <summary>
    /// A site root in its own ASP.NET application domain (bin/ = the test's assemblies), served request by request
    /// through HttpRuntime.ProcessRequest, as the web server hands HTTP requests to ASP.NET: the handler comes from
    /// web.config, the session from the session state module.
    /// </summary>
    public sealed class HostedSite : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "hostedsite-" + Guid.NewGuid().ToString("N"));
        private readonly Host _host;

        /// <summary>The site's own web.config (021's site root: its settings, session state, the AjaxPro handler and the
        /// session module), with the connection string issESHOP5 (Base64, as the site keeps it) at the given stand-in.</summary>
        public static string SiteWebConfig(SqlServerStandIn server)
        {
            string config = File.ReadAllText(Path.Combine(SqlServerStandIn.RepoRoot(), "021_JalviNo", "src", "JalviNo", "CalteNo", "Web", "web.config"));
            string connection = Convert.ToBase64String(Encoding.ASCII.GetBytes(server.ConnectionString("CalteNo")));
            return Regex.Replace(config, "(<add name=\"issESHOP5\" connectionString=\")[^\"]*", "${1}" + connection);
        }

        /// <summary>The login cookies the site writes, for store 0000's operator 1001 with the given price rights.</summary>
        public static string LoginCookies(string priceRight)
        {
            return "TimeOut=" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") +
                   "; SessionVar=OperId=1001&OperName=admin&LoginBranchNo=0000&TradeType=0&RightDiscountRate=1&PriceRight=" + priceRight;
        }

        public HostedSite(string webConfig)
        {
            Directory.CreateDirectory(Path.Combine(_root, "bin"));
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                File.Copy(file, Path.Combine(_root, "bin", Path.GetFileName(file)));
            File.WriteAllText(Path.Combine(_root, "web.config"), webConfig);
            _host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", _root);
        }

        public Answer Send(string verb, string path, Dictionary<string, string> headers, string body)
        {
            return _host.Send(verb, path, headers ?? new Dictionary<string, string>(), body ?? "");
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(_root, true);
            }
            catch (IOException)
            {
            }
        }

        [Serializable]
        public sealed class Answer
        {
            public int Status;
            public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            public byte[] Body;

            public string Text { get { return Encoding.UTF8.GetString(Body); } }
        }

        public sealed class Host : MarshalByRefObject
        {
            public Answer Send(string verb, string path, Dictionary<string, string> headers, string body)
            {
                var request = new Request(verb, path, headers, Encoding.UTF8.GetBytes(body));
                HttpRuntime.ProcessRequest(request);
                if (!request.Done.WaitOne(TimeSpan.FromSeconds(60)))
                    throw new TimeoutException(verb + " " + path);
                request.Answer.Body = request.Output.ToArray();
                return request.Answer;
            }

            public override object InitializeLifetimeService()
            {
                return null;
            }
        }

        /// <summary>One HTTP request as the web server hands it to ASP.NET, and the answer it gets.</summary>
        private sealed class Request : SimpleWorkerRequest
        {
            private readonly string _verb;
            private readonly string _path;
            private readonly Dictionary<string, string> _headers;
            private readonly byte[] _body;
            public readonly MemoryStream Output = new MemoryStream();
            public readonly Answer Answer = new Answer();
            public readonly ManualResetEvent Done = new ManualResetEvent(false);

            public Request(string verb, string path, Dictionary<string, string> headers, byte[] body)
                : base("", "", new StringWriter())
            {
                _path = "/" + path;
                _verb = verb;
                _headers = new Dictionary<string, string>(headers, StringComparer.OrdinalIgnoreCase);
                _headers["Content-Length"] = body.Length.ToString();
                _body = body;
            }

            public override string GetHttpVerbName() { return _verb; }
            public override string GetUriPath() { return _path; }
            public override string GetFilePath() { return _path; }
            public override string GetPathInfo() { return ""; }
            public override string GetQueryString() { return ""; }
            public override string GetRawUrl() { return _path; }

            public override string GetFilePathTranslated()
            {
                return Path.Combine(HttpRuntime.AppDomainAppPath, _path.Substring(1).Replace('/', Path.DirectorySeparatorChar));
            }

            public override string GetKnownRequestHeader(int index)
            {
                string value;
                return _headers.TryGetValue(GetKnownRequestHeaderName(index), out value) ? value : null;
            }

            public override string GetUnknownRequestHeader(string name)
            {
                string value;
                return _headers.TryGetValue(name, out value) ? value : null;
            }

            public override string[][] GetUnknownRequestHeaders()
            {
                var list = new List<string[]>();
                foreach (var h in _headers)
                    if (GetKnownRequestHeaderIndex(h.Key) < 0)
                        list.Add(new[] { h.Key, h.Value });
                return list.ToArray();
            }

            public override byte[] GetPreloadedEntityBody() { return _body; }
            public override int GetPreloadedEntityBodyLength() { return _body.Length; }
            public override int GetTotalEntityBodyLength() { return _body.Length; }
            public override bool IsEntireEntityBodyIsPreloaded() { return true; }
            public override void SendStatus(int statusCode, string statusDescription) { Answer.Status = statusCode; }
            public override void SendKnownResponseHeader(int index, string value) { Answer.Headers[GetKnownResponseHeaderName(index)] = value; }
            public override void SendUnknownResponseHeader(string name, string value) { Answer.Headers[name] = value; }
            public override void SendResponseFromMemory(byte[] data, int length) { Output.Write(data, 0, length); }
            public override void EndOfRequest() { Done.Set(); }
        }
    }
}
