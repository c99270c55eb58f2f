/*
 * Runs LockOper's licence calls in three settings: no server host at all, a host where nothing
 * listens, and an HttpListener that answers every request with a refusal. LicenseHelperV2Common's
 * static fields carry the database address, name and licence host into every call, so the
 * constructor and Dispose reset them around each test. The third test also reads back the request
 * body the server received, to check how the request is packed.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JalviNo.CalteNo.Common.Tests
{
    /// <summary>
    /// Licence checks without a licence: no server address to be found, no reachable server, and a server that refuses.
    /// The tests of this class share LicenseHelperV2Common's static state, so they run one after the other (one xunit collection).
    /// </summary>
    public class LockOperTests : IDisposable
    {
        public LockOperTests()
        {
            // The request names the database; these stand in for the connection string's parts.
            LicenseHelperV2Common.DB_ADDR = "127.0.0.1";
            LicenseHelperV2Common.DB_NAME = "eshop";
            // Starting with no host makes each test choose one explicitly. A host set by one test
            // cannot leak into the next, because Dispose clears it again.
            SetLicenceHost(null);
        }

        public void Dispose()
        {
            SetLicenceHost(null);
        }

        private static void SetLicenceHost(string host)
        {
            // LockOper reads the server address from appSettings LicenseServerUrl ("http://{0}/license/" in App.config),
            // {0} being this host; null leaves it to be looked up in the database, which these tests do not have.
            LicenseHelperV2Common.DB_HOST = host;
        }

        private static int FreePort()
        {
            // Port 0 asks the system for a free port, which is read and then released, so nothing
            // listens there until a test starts its own listener.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void Every_check_refuses_when_the_licence_server_address_cannot_be_found()
        {
            string msg = "";
            // With no host, each call is expected to fail and, where it returns a message, to fill
            // it. The calls report failure in different ways: a false result, a non-zero return
            // code, a result object with a non-success code and null data, or an exception.
            Assert.False(LockOper.ValueAddedFunV2("19", "REGCODE", "0000", ref msg));
            Assert.False(string.IsNullOrEmpty(msg));

            msg = "";
            Assert.False(LockOper.ValidateCode("27", "REGCODE", "0000", "1001", ref msg));

            var kz = new LockOperResult<bool>();
            Assert.NotEqual(0, LockOper.LockCheckKZMemberIsEnabled("0000", "1001", "REGCODE", ref kz, ref msg));
            Assert.False(kz.Data);

            LockOperResult<LockGrantResultData> grant = null;
            Assert.NotEqual(0, LockOper.GrantInfoSoftV2("1001", "0000", LockOper.GrantInfoSoftIdJalviNo, ref grant, ref msg));
            Assert.NotEqual(LockOperResultCode.Success, grant.Code);
            Assert.Null(grant.Data);

            LockOperResult<LockLoginResultData> login;
            Assert.NotEqual((int)LockOperResultCode.Success, LockOper.RegisterLoginSoft("00-11-22-33-44-55", "1001", "0000", 1, out login, out msg));
            Assert.NotEqual(LockOperResultCode.Success, login.Code);

            Assert.Throws<LicHelperException>(() => LockOper.WebPayDataEncrypt("1001", "0000", 0, "", "F001", Guid.NewGuid().ToString()));
        }

        [Fact]
        public void Checks_refuse_when_the_licence_server_cannot_be_reached()
        {
            // Nothing is bound to this port, so the connection is refused rather than left
            // waiting.
            SetLicenceHost("127.0.0.1:" + FreePort());
            string msg = "";
            Assert.False(LockOper.ValueAddedFunV2("19", "REGCODE", "0000", ref msg));
            Assert.False(LockOper.ForceOutSoftV2("0000", "1001", (int)LockLoginType.Force, "", out msg));
            Assert.False(string.IsNullOrEmpty(msg));
        }

        [Fact]
        public void Checks_send_the_request_and_refuse_with_the_servers_message()
        {
            string host = "127.0.0.1:" + FreePort();
            string prefix = "http://" + host + "/license/";
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            string received = null;
            // Serves requests until Close makes GetContext throw; the caught exceptions end the
            // thread quietly, and received keeps the last body posted.
            var server = new Thread(() =>
            {
                try
                {
                    while (listener.IsListening)
                    {
                        HttpListenerContext ctx = listener.GetContext();
                        using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                        {
                            received = reader.ReadToEnd();
                        }
                        // Code 1 with a message is the refusal this server gives to every request,
                        // whatever was asked.
                        byte[] answer = Encoding.UTF8.GetBytes("{\"Code\":1,\"Message\":\"未注册该功能\",\"Data\":null}");
                        ctx.Response.ContentType = "application/json";
                        ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                        ctx.Response.Close();
                    }
                }
                catch (HttpListenerException) { }
                catch (ObjectDisposedException) { }
                catch (InvalidOperationException) { }
            }) { IsBackground = true };
            server.Start();
            try
            {
                SetLicenceHost(host);

                string msg = "";
                Assert.False(LockOper.ValueAddedFunV2("19", "REGCODE", "0000", ref msg));
                Assert.Equal("未注册该功能", msg);

                // The request is packed in layers. The posted body's Data.Content is a JSON string
                // holding the request, and that request's Data is again a JSON string, here
                // holding key 19.
                JObject body = JObject.Parse(received);
                JObject request = JObject.Parse((string)body["Data"]["Content"]);
                Assert.Equal(LicenseRequestId.iRequestCheckFunValueV2, (int)request["RequId"]);
                Assert.Equal("0000", (string)request["BranchNo"]);
                Assert.Equal("eshop", (string)request["DbName"]);
                Assert.Equal("19", (string)JObject.Parse((string)request["Data"])["key"]);
                Assert.Equal(LicenseHelperV2Common.Db_V, (string)body["Version"]);

                // The call itself succeeded; the refusal is in the result, as PosService reads it.
                LockOperResult<LockLoginResultData> login;
                // Unlike ValueAddedFunV2, which turns the refusal into false, this call returns
                // Success and places Code Failed and the server's message in login.
                Assert.Equal((int)LockOperResultCode.Success, LockOper.RegisterLoginSoft("00-11-22-33-44-55", "1001", "0000", 1, out login, out msg));
                Assert.Equal(LockOperResultCode.Failed, login.Code);
                Assert.Equal("未注册该功能", login.Message);
                Assert.Null(login.Data);
            }
            finally
            {
                // Closing the listener also ends the server thread, through the exception its
                // pending GetContext call throws.
                listener.Close();
            }
        }
    }
}
