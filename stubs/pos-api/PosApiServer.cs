// Stand-in for the head-office server's till Web API, which is not in the repo: the calls the
// POS updater (018) makes through ApiService (api/Pos/GetPosFileLists, GetPosVersionByFramework,
// GetPosTempFileLists) and the download of the update package from {server}/POS/{file}, and the
// calls of the transfer program (020): api/Pos/TestConnection, GetDBSystemValue and api/UpLoad/...
// For 018 it serves one folder: POS/*.zip is the update package, version.txt the server's POS
// version (yyyyMMdd), PosTempUpdate.zip an optional temporary patch. For 020 GetDBSystemValue answers
// the default the caller passes (strSystemValue: the setting is not set at the head office),
// TestConnection and the uploads answer true (taken), the queries answer empty.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace PosApiStandIn
{
    public sealed class PosApiServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _root;
        private readonly Thread _thread;

        private static readonly Dictionary<string, object> Replies = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
        {
            { "/api/Pos/TestConnection", true },
            { "/api/UpLoad/UploadMaxDays", "0" },
            { "/api/UpLoad/UploadSaleData", true },
            { "/api/UpLoad/UploadSaleData2", true },
            { "/api/UpLoad/UploadPosAccount", true },
            { "/api/UpLoad/UploadPosFuncOper", true },
            { "/api/UpLoad/UpdateLotteryLoss", true },
            { "/api/UpLoad/UpgradeHistoryUploadSuccess", true },
            { "/api/UpLoad/GetBranchName", string.Empty },
            { "/api/UpLoad/GetSqlVersion", string.Empty },
            { "/api/UpLoad/GetUpdateVersionNum", 0 },
            { "/api/UpLoad/GetSubShopid", string.Empty },
            { "/api/UpLoad/InsertMailMsg", null },
            { "/api/UpLoad/UploadCavResolve", null },
            { "/api/UpLoad/UploadCavData", null },
        };

        /// <summary>
        /// The body last posted to each path, as received.
        /// </summary>
        public ConcurrentDictionary<string, string> Posted { get; } = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public int Port { get; private set; }

        public string Url { get { return "http://127.0.0.1:" + Port; } }

        /// <summary>
        /// Listens on 127.0.0.1:port and serves root until disposed.
        /// </summary>
        public PosApiServer(int port, string root)
        {
            Port = port;
            _root = root;
            _listener.Prefixes.Add(Url + "/");
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception ex)
                {
                    context.Response.StatusCode = 500;
                    Write(context.Response, Encoding.UTF8.GetBytes(ex.Message));
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.TrimEnd('/');
            string posDir = Path.Combine(_root, "POS");
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            Posted[path] = body;
            Console.WriteLine(path + " " + body.Length);
            if (path.StartsWith("/POS/", StringComparison.OrdinalIgnoreCase))
            {
                string file = Path.Combine(posDir, Path.GetFileName(path));
                if (File.Exists(file))
                {
                    Write(context.Response, File.ReadAllBytes(file));
                    return;
                }
            }
            else if (path.Equals("/api/Pos/GetPosFileLists", StringComparison.OrdinalIgnoreCase))
            {
                // The package for whatever the client holds: the one zip under POS/.
                string zip = Directory.Exists(posDir) ? Directory.GetFiles(posDir, "*.zip").OrderBy(f => f).FirstOrDefault() : null;
                Json(context.Response, zip == null ? string.Empty : Path.GetFileName(zip));
                return;
            }
            else if (path.Equals("/api/Pos/GetPosVersionByFramework", StringComparison.OrdinalIgnoreCase))
            {
                string version = Path.Combine(_root, "version.txt");
                Json(context.Response, File.Exists(version) ? File.ReadAllText(version).Trim() : string.Empty);
                return;
            }
            else if (path.Equals("/api/Pos/GetPosTempFileLists", StringComparison.OrdinalIgnoreCase))
            {
                string temp = Path.Combine(_root, "PosTempUpdate.zip");
                bool hasTemp = File.Exists(temp);
                Json(context.Response, new
                {
                    success = true,
                    message = hasTemp ? Convert.ToBase64String(File.ReadAllBytes(temp)) : string.Empty,
                    ErrorCode = string.Empty,
                    Result = hasTemp ? new List<object> { new { Name = "PosTempUpdate.zip", ServerName = "PosTempUpdate.zip", LastVer = string.Empty, Size = 0 } } : new List<object>()
                });
                return;
            }
            else if (path.Equals("/api/Pos/GetDBSystemValue", StringComparison.OrdinalIgnoreCase))
            {
                Json(context.Response, context.Request.QueryString["strSystemValue"] ?? string.Empty);
                return;
            }
            else if (Replies.ContainsKey(path))
            {
                Json(context.Response, Replies[path]);
                return;
            }
            context.Response.StatusCode = 404;
            Write(context.Response, new byte[0]);
        }

        private static void Json(HttpListenerResponse response, object value)
        {
            response.ContentType = "application/json; charset=utf-8";
            Write(response, Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value)));
        }

        private static void Write(HttpListenerResponse response, byte[] body)
        {
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.OutputStream.Close();
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
