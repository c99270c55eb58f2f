/*
 * Runs a small HTTP server on a free loopback port and records what the jobs send to it. A
 * background thread, Serve, handles requests until Dispose closes the listener. A GET request with
 * a "to" query value counts as an SMS and is stored in Sent as a (mobile, content) pair, unless
 * that mobile is in Refused. The body of every POST is stored in Posted under its path. Every
 * request gets an ASCII reply, "0" or "-5".
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

namespace BLL.Tests
{
    /// <summary>
    /// Stands in for the outside HTTP services (the 吉信通 SMS gateway, the monitor service) on 127.0.0.1: answers
    /// every request with "0" (accepted), keeps the SMS sent and the bodies posted. An SMS to a number in Refused is
    /// answered "-5" (the gateway's wrong-number code) and not kept.
    /// </summary>
    public sealed class HttpStandIn : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        public readonly List<KeyValuePair<string, string>> Sent = new List<KeyValuePair<string, string>>();
        public readonly List<KeyValuePair<string, string>> Posted = new List<KeyValuePair<string, string>>();
        public readonly List<string> Refused = new List<string>();
        public string Root { get; private set; }
        public string Url { get; private set; }

        public HttpStandIn()
        {
            // Port 0 makes the system pick a free port. The probe is stopped at once so that
            // HttpListener can bind that same port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Root = "http://127.0.0.1:" + port;
            Url = Root + "/sms?";
            // HttpListener accepts a prefix only if it ends with '/'.
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // A background thread, so a GetContext call that is still waiting cannot keep the test
            // process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                // Closing the listener makes GetContext throw, which ends the loop instead of
                // failing the thread.
                try { ctx = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                // Query values are decoded as GB2312, so Chinese SMS content read back from them
                // matches the expected text.
                var query = HttpUtility.ParseQueryString(ctx.Request.Url.Query, Encoding.GetEncoding("gb2312"));
                string answer = "0";
                // One lock on Sent guards Sent, Posted and Refused here, and TextTo takes the same
                // lock.
                lock (Sent)
                {
                    if (ctx.Request.HttpMethod == "POST")
                        using (var reader = new System.IO.StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                            Posted.Add(new KeyValuePair<string, string>(ctx.Request.Url.AbsolutePath, reader.ReadToEnd()));
                    else if (query["to"] != null && Refused.Contains(query["to"]))
                        answer = "-5";
                    else if (query["to"] != null)
                        Sent.Add(new KeyValuePair<string, string>(query["to"], query["content"]));
                }
                byte[] body = Encoding.ASCII.GetBytes(answer);
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
        }

        /// <summary>
        /// Returns the content of the first SMS to this mobile, or null if it got none.
        /// </summary>
        public string TextTo(string mobile)
        {
            lock (Sent)
                foreach (var s in Sent)
                    if (s.Key == mobile)
                        return s.Value;
            return null;
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
