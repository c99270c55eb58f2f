// Stand-in for the head-office server's till Web API, which is not in the repo: the calls the
// POS updater (018) makes through ApiService (api/Pos/GetPosFileLists, GetPosVersionByFramework,
// GetPosTempFileLists) and the download of the update package from {server}/POS/{file}, and the
// calls of the transfer program (020): api/Pos/TestConnection, GetDBSystemValue and api/UpLoad/...
// It serves one folder (--root): POS/*.zip is the update package, version.txt the server's POS
// version (yyyyMMdd; the package is answered only to a till with an older version or forcing the
// upgrade), PosTempUpdate.zip an optional temporary patch, settings.txt the head-office settings
// GetDBSystemValue reads ("systemId=value" lines; a setting not there answers the caller's default).
// Each upload is kept as UpLoad/<action>/<n>.json (its body, or its query when it has none) and
// answered true once kept; an upload with nothing readable is refused (false). The other queries of
// 020 are answered from upload.txt ("name=value" lines, as settings.txt): UploadMaxDays,
// GetSqlVersion and GetUpdateVersionNum by their name, GetBranchName by "GetBranchName.<branchNo>",
// GetSubShopid (the head-office shop id of each posted openid) by "GetSubShopid.<openid>"; a query
// not there answers empty (0, no shop ids).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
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
            { "/api/UpLoad/GetSqlVersion", string.Empty },
            { "/api/UpLoad/GetUpdateVersionNum", 0 },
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
                // The one zip under POS/, when version.txt is newer than the till's currentVersion or
                // the till forces the upgrade; else no package.
                string zip = Directory.Exists(posDir) ? Directory.GetFiles(posDir, "*.zip").OrderBy(f => f).FirstOrDefault() : null;
                int current, server;
                int.TryParse(context.Request.QueryString["currentVersion"], out current);
                int.TryParse(ServerVersion(), out server);
                bool forced = string.Equals(context.Request.QueryString["isforcedUpgrade"], "true", StringComparison.OrdinalIgnoreCase);
                Json(context.Response, zip == null || !(forced || server > current) ? string.Empty : Path.GetFileName(zip));
                return;
            }
            else if (path.Equals("/api/Pos/GetPosVersionByFramework", StringComparison.OrdinalIgnoreCase))
            {
                Json(context.Response, ServerVersion());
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
                Json(context.Response, Lookup("settings.txt", context.Request.QueryString["systemId"]) ?? context.Request.QueryString["strSystemValue"] ?? string.Empty);
                return;
            }
            else if (path.Equals("/api/UpLoad/GetBranchName", StringComparison.OrdinalIgnoreCase))
            {
                Json(context.Response, Lookup("upload.txt", "GetBranchName." + context.Request.QueryString["branchNo"]) ?? string.Empty);
                return;
            }
            else if (path.Equals("/api/UpLoad/GetSubShopid", StringComparison.OrdinalIgnoreCase))
            {
                // a DataTable (shopid, openid) goes back as ApiService sends one: Base64 of its binary form
                var shops = new DataTable("shops");
                shops.Columns.Add("shopid");
                shops.Columns.Add("openid");
                foreach (string openId in JsonConvert.DeserializeObject<List<string>>(body) ?? new List<string>())
                {
                    string shopId = Lookup("upload.txt", "GetSubShopid." + openId);
                    if (shopId != null)
                    {
                        shops.Rows.Add(shopId, openId);
                    }
                }
                using (var stream = new MemoryStream())
                {
                    new BinaryFormatter().Serialize(stream, shops);
                    Json(context.Response, Convert.ToBase64String(stream.ToArray()));
                }
                return;
            }
            else if (Uploads.Contains(path))
            {
                string data = body.Length > 0 ? body : context.Request.Url.Query.TrimStart('?');
                string kept = Keep(path, data, body.Length > 0);
                Json(context.Response, kept != null && File.ReadAllText(kept) == data);
                return;
            }
            else if (Replies.ContainsKey(path))
            {
                string value = Lookup("upload.txt", Path.GetFileName(path));
                Json(context.Response, value == null ? Replies[path] : Replies[path] is int ? int.Parse(value) : (object)value);
                return;
            }
            context.Response.StatusCode = 404;
            Write(context.Response, new byte[0]);
        }

        private static readonly HashSet<string> Uploads = new HashSet<string>(new[] { "UploadSaleData", "UploadSaleData2",
            "UploadPosAccount", "UploadPosFuncOper", "UpdateLotteryLoss", "UpgradeHistoryUploadSuccess", "InsertMailMsg",
            "UploadCavResolve", "UploadCavData" }.Select(a => "/api/UpLoad/" + a), StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Writes one upload under UpLoad/<action>/ and gives the file, or null when there is nothing
        /// readable to keep (no body and no query, or a body that is not JSON).
        /// </summary>
        private string Keep(string path, string data, bool isJson)
        {
            if (data.Length == 0) return null;
            if (isJson)
            {
                try { Newtonsoft.Json.Linq.JToken.Parse(data); }
                catch (JsonException) { return null; }
            }
            string dir = Path.Combine(_root, "UpLoad", Path.GetFileName(path));
            lock (Uploads)
            {
                Directory.CreateDirectory(dir);
                string file = Path.Combine(dir, (Directory.GetFiles(dir).Length + 1).ToString("D6") + ".json");
                File.WriteAllText(file, data);
                return file;
            }
        }

        /// <summary>The value of the "key=value" line of a file of the root folder; null when there is none.</summary>
        private string Lookup(string file, string key)
        {
            string path = Path.Combine(_root, file);
            string prefix = key + "=";
            string line = File.Exists(path) ? File.ReadAllLines(path).FirstOrDefault(l => l.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)) : null;
            return line == null ? null : line.Substring(prefix.Length);
        }

        private string ServerVersion()
        {
            string version = Path.Combine(_root, "version.txt");
            return File.Exists(version) ? File.ReadAllText(version).Trim() : string.Empty;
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
