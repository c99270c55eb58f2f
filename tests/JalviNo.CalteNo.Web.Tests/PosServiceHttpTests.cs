using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The till's SOAP service over HTTP: the site as 021_JalviNo/run-site.sh starts it (stand-in database, fastcgi-mono-server4
    /// and nginx), from a copy of the built site root whose web.config names the stand-in's port.
    /// </summary>
    public class PosServiceHttpTests
    {
        /// <summary>
        /// PosService.asmx lists its web methods, and a SOAP 1.1 call of GetVipTypeInfo answers the member level of the
        /// CalteNo database.
        /// </summary>
        [Fact]
        public void PosServiceAnswersASoapCallFromTheDatabase()
        {
            string repo = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(repo, "Enterprise.sln")))
            {
                repo = Path.GetDirectoryName(repo.TrimEnd(Path.DirectorySeparatorChar));
            }
            string site = Path.Combine(Path.GetTempPath(), "posservice-site-" + Guid.NewGuid().ToString("N"));
            Copy(Path.Combine(repo, "021_JalviNo", "src", "JalviNo", "CalteNo", "Web"), site);
            int dbPort = FreePort(), sitePort = FreePort(), fcgiPort = FreePort();
            string config = File.ReadAllText(Path.Combine(site, "web.config"));
            string connection = Convert.ToBase64String(Encoding.ASCII.GetBytes("Data Source=127.0.0.1," + dbPort + ";Initial Catalog=CalteNo;User ID=sa;Password=x"));
            File.WriteAllText(Path.Combine(site, "web.config"), Regex.Replace(config, "(name=\"issESHOP5\" connectionString=\")[^\"]*", "${1}" + connection));

            var start = new ProcessStartInfo("sh", Path.Combine(repo, "021_JalviNo", "run-site.sh")) { UseShellExecute = false, RedirectStandardError = true };
            start.EnvironmentVariables["SITE"] = site;
            start.EnvironmentVariables["DB_PORT"] = dbPort.ToString();
            start.EnvironmentVariables["SITE_PORT"] = sitePort.ToString();
            start.EnvironmentVariables["FCGI_PORT"] = fcgiPort.ToString();
            Process run = Process.Start(start);
            try
            {
                string url = "http://127.0.0.1:" + sitePort + "/ProCode/Rtm/PosService.asmx";
                string page = null;
                for (DateTime until = DateTime.Now.AddMinutes(3); page == null && DateTime.Now < until && !run.HasExited; )
                {
                    try
                    {
                        using (var client = new WebClient { Encoding = Encoding.UTF8 })
                        {
                            page = client.DownloadString(url);
                        }
                    }
                    catch (WebException)
                    {
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                Assert.True(page != null, "the site did not answer: " + (run.HasExited ? run.StandardError.ReadToEnd() : ""));
                Assert.Contains("op=GetVipTypeInfo", page);
                Assert.Contains("op=LockRegisterV2", page);

                string envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                    + "<GetVipTypeInfo xmlns=\"http://webservice.example/\"><strNo>02</strNo></GetVipTypeInfo></soap:Body></soap:Envelope>";
                string answer;
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    client.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                    client.Headers["SOAPAction"] = "\"http://webservice.example/GetVipTypeInfo\"";
                    answer = client.UploadString(url, envelope);
                }
                Assert.Contains("<GetVipTypeInfoResult>", answer);
                Assert.Contains("<type_name>金卡会员</type_name>", answer);
            }
            finally
            {
                if (!run.HasExited)
                {
                    Process.Start("kill", "-TERM " + run.Id).WaitForExit();
                    run.WaitForExit(30000);
                }
                Directory.Delete(site, true);
            }
        }

        internal static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        internal static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            }
            foreach (string dir in Directory.GetDirectories(from))
            {
                if (Path.GetFileName(dir) != "obj")
                {
                    Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
                }
            }
        }
    }
}
