using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace EVMETOR.Common.Tests
{
    /// <summary>
    /// Test stand-in for the cloud member service (an outside HTTP service): an HttpListener
    /// at the address the test project's App.config gives the client (appSettings CloudMemberUrl, a
    /// 127.0.0.1 port of its own per test project), answering each path with a canned JSON reply.
    /// Test classes that start it share the collection "CloudMember", so one runs at a time.
    /// </summary>
    [Xunit.CollectionDefinition("CloudMember")]
    public class CloudMemberCollection { }

    public sealed class CloudMemberStandIn : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Thread _thread;
        public readonly ConcurrentDictionary<string, string> Replies = new ConcurrentDictionary<string, string>();
        public readonly ConcurrentQueue<string> Requested = new ConcurrentQueue<string>();
        public readonly ConcurrentQueue<string> Posted = new ConcurrentQueue<string>();
        public string Url { get; private set; }

        public CloudMemberStandIn()
        {
            Url = Gfunc.GetConfigValue("CloudMemberUrl", null);
            _listener.Prefixes.Add(Url + "/");
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = _listener.GetContext(); }
                catch (Exception) { return; }
                string path = ctx.Request.Url.AbsolutePath;
                Posted.Enqueue(new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd());
                Requested.Enqueue(path);
                string reply;
                if (!Replies.TryGetValue(path, out reply))
                    reply = "{\"returnCode\":1001,\"message\":\"unknown path\"}";
                byte[] body = Encoding.UTF8.GetBytes(reply);
                ctx.Response.ContentType = "application/json";
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            try { _listener.Stop(); _listener.Close(); } catch (ObjectDisposedException) { }
        }
    }
}
