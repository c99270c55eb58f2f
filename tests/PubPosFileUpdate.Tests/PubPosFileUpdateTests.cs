/*
 * Tests the POS updater's start-up settings, server API client, log writing and string helpers.
 * The Folder initializer uses reflection to point the updater's private static path and log fields
 * at a fresh temp folder. After that, the start-up and log tests write into and read from that
 * folder. InitEnvironment is reached by reflection and its numeric result is checked against the
 * Application.xml present at each step. The API test runs a local server on a free port, points
 * RetailGlobal at it, and checks the replies.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using PosApiStandIn;
using PubPosFileUpdate.lib.model;
using Xunit;

namespace PubPosFileUpdate.Tests
{
    public class PubPosFileUpdateTests
    {
        /// <summary>
        /// The updater's folder (Application.StartupPath, read once into these fields) is the test host's;
        /// point it at a folder of the test's own. Paths are joined with "\\" as the code does, which
        /// needs MONO_IOMAP=all (set by .ci/run).
        /// </summary>
        private static readonly string Folder = CreateFolder();

        private static string CreateFolder()
        {
            // A new GUID per run gives each run a folder of its own.
            string dir = Path.Combine(Path.GetTempPath(), "pubposfileupdate-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The folder and everything in it are removed when the test domain unloads.
            AppDomain.CurrentDomain.DomainUnload += (sender, e) => Directory.Delete(dir, true);
            typeof(Gfunc).GetField("StartupPath", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, dir);
            typeof(Global).GetField("_startParth", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, dir);
            // The log folder and the day's log file are set together; the file's yyyyMMdd name is
            // the one the WriteLog test reads back.
            typeof(Global).GetField("_logFilePath", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, dir + @"\log");
            typeof(Global).GetField("_logFile", BindingFlags.Static | BindingFlags.NonPublic)
                .SetValue(null, dir + @"\log\PubStartPos" + DateTime.Today.ToString("yyyyMMdd") + ".txt");
            return dir;
        }

        private static long InitEnvironment()
        {
            // internal to the updater; called the way its own start-up would.
            MethodInfo init = typeof(Gfunc).GetMethod("InitEnvironment", BindingFlags.Static | BindingFlags.NonPublic);
            // The method reports its outcome as a long, which the tests compare to -3, -2 and 1.
            return (long)init.Invoke(null, null);
        }

        [Fact]
        public void InitEnvironment_reads_the_terminal_settings_and_builds_the_title()
        {
            string xml = Folder + "\\Application.xml";
            try
            {
                File.Delete(xml);
                // With no Application.xml the result is -3.
                Assert.Equal(-3L, InitEnvironment());

                File.WriteAllText(xml, "<applicationConfig><ServerUrl>http://127.0.0.1:1/eshop4ws/</ServerUrl><PosId>0101</PosId></applicationConfig>");
                // Without BranchNo the result is -2, yet the server url and PosId below are still
                // taken in.
                Assert.Equal(-2L, InitEnvironment());

                Assert.Equal("http://127.0.0.1:1/eshop4ws/", RetailGlobal.ServerBll.ServerUrl);
                // A ServerUrl that already holds the eshop4ws path gets the bare service names.
                Assert.Equal("PosService.asmx", RetailGlobal.WebPosServicePath);
                Assert.Equal("DownloadService.asmx", RetailGlobal.WebDownloadServicePath);
                Assert.Equal("0101", RetailGlobal.PosId);

                File.WriteAllText(xml, "<applicationConfig><ServerUrl>http://127.0.0.1:1</ServerUrl><PosId>0102</PosId><BranchNo>01</BranchNo></applicationConfig>");
                // The title takes the version of the entry program, which the test host may not have.
                Exception title = Record.Exception(() => Assert.Equal(1L, InitEnvironment()));
                // An exception is allowed only when there is no entry assembly to take the version
                // from.
                Assert.True(title == null || Assembly.GetEntryAssembly() == null, title?.ToString());
                Assert.Equal("http://127.0.0.1:1", RetailGlobal.ServerBll.ServerUrl);
                // A bare host url gets the ProCode/Rtm/ prefix on both service paths.
                Assert.Equal("ProCode/Rtm/PosService.asmx", RetailGlobal.WebPosServicePath);
                Assert.Equal("ProCode/Rtm/DownloadService.asmx", RetailGlobal.WebDownloadServicePath);
                Assert.Equal("01", RetailGlobal.BranchNo);
                if (title == null)
                {
                    // The title is "eShop5", the trade name, then the PosId 0102 in brackets.
                    Assert.StartsWith("eShop5" + RetailGlobal.TradeName + "[0102][DN:00000000][", RetailGlobal.AppTitle);
                }
            }
            finally
            {
                // The file is deleted even on failure, so later runs start without it.
                File.Delete(xml);
            }
        }

        [Fact]
        public void ApiService_calls_the_server_api_with_the_terminal_settings()
        {
            string root = Path.Combine(Path.GetTempPath(), "posapi-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            File.WriteAllText(Path.Combine(root, "version.txt"), "20190101");
            // The server's root holds the version text and a three-byte zip for the two calls
            // below.
            File.WriteAllBytes(Path.Combine(root, "PosTempUpdate.zip"), new byte[] { 1, 2, 3 });
            try
            {
                using (PosApiServer server = new PosApiServer(FreePort(), root))
                {
                    RetailGlobal.ServerBll.ServerUrl = server.Url;
                    RetailGlobal.PosId = "0102";
                    // The client is cleared after ServerUrl and PosId are set, so the calls below
                    // go through ApiService with those values.
                    RetailGlobal._ApiService = null;

                    string version = RetailGlobal.ApiService.Create("GetPosVersionByFramework", "Pos")
                        .AddPrameter("fileName", "POS.net.exe").AddPrameter("isFramework4", true).Result<string>();
                    QueryResponseDto<UpdateFile> temp = RetailGlobal.ApiService.Create("GetPosTempFileLists", "Pos")
                        .SetTimeout(5000).Result<QueryResponseDto<UpdateFile>>();

                    Assert.Equal("20190101", version);
                    // The zip's bytes come back base64-encoded in message, and its name in the
                    // single Result entry.
                    Assert.Equal(new byte[] { 1, 2, 3 }, Convert.FromBase64String(temp.message));
                    Assert.Equal("PosTempUpdate.zip", Assert.Single(temp.Result).Name);

                    Exception missing = Assert.Throws<Exception>(() => RetailGlobal.ApiService.Create("NoSuchAction", "Pos").Result<string>());
                    // An unknown action throws, and its message begins with the api path it
                    // called.
                    Assert.StartsWith("api:Pos/NoSuchAction", missing.Message);
                }
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void WriteLog_appends_a_timestamped_line_to_the_day_file()
        {
            Global.WriteLog("更新开始");

            string[] lines = File.ReadAllLines(Folder + @"\log\PubStartPos" + DateTime.Today.ToString("yyyyMMdd") + ".txt");
            // Only the last line is checked, since the day file may already hold earlier entries.
            string last = lines[lines.Length - 1];
            Assert.EndsWith("\t更新开始", last);
            // Before the tab is a timestamp to the millisecond.
            Assert.True(DateTime.TryParseExact(last.Split('\t')[0], "yyyy-MM-dd HH:mm:ss.fff", null, System.Globalization.DateTimeStyles.None, out _));
        }

        [Fact]
        public void SIString_converts_with_defaults_and_cuts_trimmed_text()
        {
            Assert.Equal(7, Gfunc.SIString.TryInt(DBNull.Value, 7));
            // "12.0" is not taken as an integer, so the default 7 comes back.
            Assert.Equal(7, Gfunc.SIString.TryInt("12.0", 7));
            Assert.Equal(12, Gfunc.SIString.TryInt(" 12", 7));
            Assert.Equal(1.5m, Gfunc.SIString.TryDec("1.5"));
            // 2.345 rounds to two places with the half going up, giving 2.35.
            Assert.Equal(2.35m, Gfunc.SIString.Round(2.345m));
            Assert.Equal("abc", Gfunc.SIString.SubChar("  abcdef ", 3));
            // With false the text is not trimmed first, so the leading spaces count toward the 4
            // characters.
            Assert.Equal("  ab", Gfunc.SIString.SubChar("  abcdef ", 4, false));
            // Text of spaces only comes back as it is, longer than the asked length.
            Assert.Equal("   ", Gfunc.SIString.SubChar("   ", 2));
            Assert.Equal("壹佰贰拾叁圆肆角伍分", Gfunc.SIString.MoneyToChinese("123.45"));
        }

        private static int FreePort()
        {
            // Port 0 lets the system choose a free port, which is read and released for the server
            // to bind.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
