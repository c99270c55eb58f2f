/*
 * Serves one HTTP request per connection on a background thread. It reads the request line and
 * headers, drains the body, then writes back a status code and a JSON body. Sign-in requests
 * always succeed with a fixed token; every other path goes to Answer, which tests may swap between
 * calls.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace FaceRecognition.Tests
{
    /// <summary>
    /// The face service on 127.0.0.1 for the tests: signs anyone in, and answers every other request
    /// with what Answer gives for its path (without the query), as status code and JSON body.
    /// </summary>
    sealed class FakeFaceService : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, which is read back after Start to build Url.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        public string Url { get; }
        public Func<string, Tuple<int, string>> Answer = path => Tuple.Create(404, "{}");

        public FakeFaceService()
        {
            listener.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (true)
            {
                TcpClient client;
                // Stop in Dispose makes AcceptTcpClient throw, which ends the loop and the thread.
                try { client = listener.AcceptTcpClient(); } catch { return; }
                using (client)
                using (var stream = client.GetStream())
                {
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    // From "GET /v1/company/events?x=1 HTTP/1.1" this takes "/v1/company/events".
                    string path = reader.ReadLine().Split(' ')[1].Split('?')[0];
                    int length = 0;
                    for (string line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine())
                    {
                        if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                            length = int.Parse(line.Substring(15).Trim());
                    }
                    // The body is read and thrown away so the request is consumed before the
                    // answer is written.
                    reader.Read(new char[length], 0, length);
                    var answer = path.EndsWith("admins/sign_in") ? Tuple.Create(200, "{\"id\":\"1\",\"auth_token\":\"t0\"}") : Answer(path);
                    byte[] body = Encoding.UTF8.GetBytes(answer.Item2);
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + answer.Item1 + " X\r\nContent-Type: application/json\r\nContent-Length: "
                        + body.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(body, 0, body.Length);
                }
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
