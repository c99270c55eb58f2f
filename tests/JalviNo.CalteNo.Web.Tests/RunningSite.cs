/*
 * Starts a private copy of the web site and removes it afterwards. The constructor finds the
 * repository root and copies the site folder to a temp directory. It picks three free loopback
 * ports and points web.config's connection string at the database port. It then launches the run
 * script with those ports in its environment and polls Login.aspx for up to three minutes. Dispose
 * stops the script and deletes the copy; it is also called when startup fails.
 */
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
    /// The site as 021_JalviNo/run-site.sh starts it (stand-in database, fastcgi-mono-server4 and nginx), from a copy of
    /// the built site root whose web.config names the stand-in's port; answering Login.aspx once constructed, stopped and
    /// removed on Dispose.
    /// </summary>
    internal sealed class RunningSite : IDisposable
    {
        /// <summary>
        /// A new GUID for each instance keeps concurrent sites from sharing a root.
        /// </summary>
        private readonly string _site = Path.Combine(Path.GetTempPath(), "running-site-" + Guid.NewGuid().ToString("N"));
        private readonly Process _run;

        /// <summary>The site's root address, "http://127.0.0.1:port/".</summary>
        public string Url { get; private set; }

        /// <summary>The connection string of its CalteNo database.</summary>
        public string Database { get; private set; }

        public RunningSite()
        {
            string repo = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries' folder, trimming any trailing separator each time,
            // until a folder holding Enterprise.sln is reached.
            while (!File.Exists(Path.Combine(repo, "Enterprise.sln")))
            {
                repo = Path.GetDirectoryName(repo.TrimEnd(Path.DirectorySeparatorChar));
            }
            Copy(Path.Combine(repo, "021_JalviNo", "src", "JalviNo", "CalteNo", "Web"), _site);
            int dbPort = FreePort(), sitePort = FreePort(), fcgiPort = FreePort();
            Database = "Data Source=127.0.0.1," + dbPort + ";Initial Catalog=CalteNo;User ID=sa;Password=x";
            string config = File.ReadAllText(Path.Combine(_site, "web.config"));
            // Only the value of the issESHOP5 entry is replaced, keeping the attribute prefix
            // through ${1}; the new value is the connection string encoded in Base64.
            File.WriteAllText(Path.Combine(_site, "web.config"), Regex.Replace(config, "(name=\"issESHOP5\" connectionString=\")[^\"]*",
                "${1}" + Convert.ToBase64String(Encoding.ASCII.GetBytes(Database))));

            // Standard error is redirected so it can be reported if the script exits before the
            // site answers.
            var start = new ProcessStartInfo("sh", Path.Combine(repo, "021_JalviNo", "run-site.sh")) { UseShellExecute = false, RedirectStandardError = true };
            start.EnvironmentVariables["SITE"] = _site;
            start.EnvironmentVariables["DB_PORT"] = dbPort.ToString();
            start.EnvironmentVariables["SITE_PORT"] = sitePort.ToString();
            start.EnvironmentVariables["FCGI_PORT"] = fcgiPort.ToString();
            _run = Process.Start(start);
            Url = "http://127.0.0.1:" + sitePort + "/";
            string login = null;
            // Polls once a second until Login.aspx downloads, three minutes pass or the script
            // process ends.
            for (DateTime until = DateTime.Now.AddMinutes(3); login == null && DateTime.Now < until && !_run.HasExited; )
            {
                try
                {
                    using (var client = new WebClient { Encoding = Encoding.UTF8 })
                    {
                        login = client.DownloadString(Url + "Login.aspx");
                    }
                }
                catch (WebException)
                {
                    System.Threading.Thread.Sleep(1000);
                }
            }
            if (login == null)
            {
                // Standard error is read only after the process has exited, so the read does not
                // wait on a running script.
                string error = _run.HasExited ? _run.StandardError.ReadToEnd() : "";
                Dispose();
                // Failing here aborts construction, so no test receives a site that never
                // answered.
                Assert.True(false, "the site did not answer: " + error);
            }
        }

        public void Dispose()
        {
            if (!_run.HasExited)
            {
                // The script gets SIGTERM through kill and then up to 30 seconds to end.
                Process.Start("kill", "-TERM " + _run.Id).WaitForExit();
                _run.WaitForExit(30000);
            }
            Directory.Delete(_site, true);
        }

        private static int FreePort()
        {
            // Port 0 lets the system choose a free port, which is read back and released so the
            // script can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            }
            foreach (string dir in Directory.GetDirectories(from))
            {
                // obj folders are skipped at every depth of the copy.
                if (Path.GetFileName(dir) != "obj")
                {
                    Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
                }
            }
        }
    }
}
