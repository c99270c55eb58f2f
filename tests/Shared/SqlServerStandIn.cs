using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Enterprise.Tests.Shared
{
    /// <summary>
    /// Starts the SQL Server stand-in (stubs/sqlserver/server.py) on a free loopback port for a test,
    /// and stops it on Dispose. Each database name maps to a fresh in-memory database built from
    /// db/&lt;Name&gt;/*.sql (or dbRoot/&lt;Name&gt;/*.sql; dbRoot may list several folders, separated by
    /// Path.PathSeparator).
    /// </summary>
    public sealed class SqlServerStandIn : IDisposable
    {
        private Process _process;

        private static SqlServerStandIn _shared;

        public int Port { get; private set; }

        /// <summary>
        /// One stand-in for the whole test process, serving db/ and tests/Shared/db/; for code that keeps
        /// its connection string in a static field (it must not change port between tests). Stopped when
        /// the process exits.
        /// </summary>
        public static SqlServerStandIn Shared
        {
            get
            {
                lock (typeof(SqlServerStandIn))
                {
                    if (_shared == null)
                    {
                        string root = RepoRoot();
                        _shared = Start(Path.Combine(root, "db") + Path.PathSeparator + Path.Combine(root, "tests", "Shared", "db"));
                        AppDomain.CurrentDomain.ProcessExit += (s, e) => _shared.Dispose();
                        AppDomain.CurrentDomain.DomainUnload += (s, e) => _shared.Dispose();
                    }
                    return _shared;
                }
            }
        }

        public static SqlServerStandIn Start(string dbRoot = null)
        {
            string root = RepoRoot();
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string args = "\"" + Path.Combine(root, "stubs", "sqlserver", "server.py") + "\" --port " + port
                + (dbRoot != null ? " --db-root \"" + dbRoot + "\"" : "");
            var psi = new ProcessStartInfo("python3", args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = false,
                CreateNoWindow = true,
            };
            var standIn = new SqlServerStandIn { _process = Process.Start(psi), Port = port };
            string line = standIn._process.StandardOutput.ReadLine();
            if (line == null || !line.StartsWith("READY"))
            {
                standIn.Dispose();
                throw new InvalidOperationException("SQL Server stand-in did not start: " + line);
            }
            return standIn;
        }

        public string ConnectionString(string database)
        {
            return "Data Source=127.0.0.1," + Port + ";Initial Catalog=" + database
                + ";User ID=sa;Password=x;Pooling=false;Connect Timeout=10";
        }

        public static string RepoRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Enterprise.sln")))
                dir = dir.Parent;
            if (dir == null)
                throw new InvalidOperationException("Enterprise.sln not found above " + AppDomain.CurrentDomain.BaseDirectory);
            return dir.FullName;
        }

        public void Dispose()
        {
            try
            {
                if (_process != null && !_process.HasExited)
                {
                    _process.Kill();
                    _process.WaitForExit(5000);
                }
            }
            catch (InvalidOperationException)
            {
            }
            _process?.Dispose();
            _process = null;
        }
    }
}
