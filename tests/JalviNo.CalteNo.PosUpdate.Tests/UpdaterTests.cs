/*
 * Drives the built updater end to end. The constructor makes a private temp folder holding a till
 * directory with copies of the built binaries, a server directory with version.txt and a POS
 * subfolder, and a registry tree. Each test fills the server folder with zip packages, runs the
 * updater under mono through RunUpdater, and then inspects the till folder and the GB2312 log.
 * RunUpdater serves the server folder with a PosApiServer on a free loopback port and writes
 * Application.xml pointing at it before starting the process. Dispose removes the whole temp tree.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using PosApiStandIn;
using Xunit;

namespace JalviNo.CalteNo.PosUpdate.Tests
{
    /// <summary>
    /// Runs the built updater (JalviNo.CalteNo.PosUpdate.exe) from its Main in a folder of its own, as the POS
    /// starts it: with the server address as its argument, against the POS API stand-in on 127.0.0.1.
    /// </summary>
    public class UpdaterTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test instance keeps runs from sharing files, and everything a test
        /// creates lives under it so Dispose can delete one tree.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "posupdate-" + Guid.NewGuid().ToString("N"));
        private readonly string _posDir;
        private readonly string _serverDir;

        public UpdaterTests()
        {
            _posDir = Path.Combine(_dir, "pos");
            _serverDir = Path.Combine(_dir, "server");
            Directory.CreateDirectory(_posDir);
            // POSUpdate.zip goes in this POS subfolder, while PosTempUpdate.zip goes at the server
            // root.
            Directory.CreateDirectory(Path.Combine(_serverDir, "POS"));
            string bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            // File.Copy throws if any of these is missing from the test output folder, so a
            // missing build output fails here rather than inside the updater.
            foreach (string name in new[] { "JalviNo.CalteNo.PosUpdate.exe", "PubPosFileUpdate.dll", "Newtonsoft.Json.dll",
                "ICSharpCode.SharpZipLib.dll", "libkernel32.so", "JalviNo.CalteNo.Pos.exe" })
            {
                File.Copy(Path.Combine(bin, name), Path.Combine(_posDir, name));
            }
            // The updater's machine has .NET 4 (the registry key it checks), from stubs/ndp-registry.
            CopyTree(Path.Combine(RepoRoot(), "stubs", "ndp-registry"), Path.Combine(_dir, "registry"));
            // The server holds a newer release than the till's stand-in (20180707).
            File.WriteAllText(Path.Combine(_serverDir, "version.txt"), "20180708");
        }

        [Fact]
        public void Upgrade_unpacks_the_server_package_stamps_the_version_and_restarts_the_pos()
        {
            // Zip takes name/bytes pairs. The backslash in Lang\\zh-CN.txt becomes a slash in the
            // entry name, so the updater has to recreate the Lang subfolder.
            Zip(Path.Combine(_serverDir, "POS", "POSUpdate.zip"),
                "JalviNo.CalteNo.Pos.exe", PosExe("20180708"),
                "Lang\\zh-CN.txt", Encoding.UTF8.GetBytes("new"));

            string log = RunUpdater();

            Assert.True(File.Exists(Path.Combine(_posDir, "POSUpdate.zip")));
            Assert.Equal("new", File.ReadAllText(Path.Combine(_posDir, "Lang", "zh-CN.txt")));
            string ini = File.ReadAllText(Path.Combine(_posDir, "JalviNo.CalteNo.Pos.ini"));
            Assert.Contains("posVersion=20180708", ini);
            Assert.Contains("posUpdatedDate=" + DateTime.Now.ToString("yyyy-MM-dd"), ini);
            // The log is read as GB2312, so these Chinese phrases only match if the updater writes
            // its log in that encoding.
            Assert.Contains("服务器版本 20180708", log);
            Assert.Contains("POS机启动...", log);
        }

        [Fact]
        public void Upgrade_applies_the_temporary_patch_and_installs_the_payment_files()
        {
            // sxpay.zip is nested inside the main package, and the test expects its content under
            // JalviNoPay\\Update with the zip itself gone from the till folder.
            byte[] sxpay = ZipBytes("pay.lic", Encoding.UTF8.GetBytes("licence"));
            Zip(Path.Combine(_serverDir, "POS", "POSUpdate.zip"), "sxpay.zip", sxpay, "JalviNo.CalteNo.Pos.exe", PosExe("20180708"));
            Zip(Path.Combine(_serverDir, "PosTempUpdate.zip"), "patch.txt", Encoding.UTF8.GetBytes("patched"));

            RunUpdater();

            Assert.Equal("patched", File.ReadAllText(Path.Combine(_posDir, "patch.txt")));
            Assert.Equal("licence", File.ReadAllText(Path.Combine(_posDir, "JalviNoPay", "Update", "pay.lic")));
            Assert.False(File.Exists(Path.Combine(_posDir, "sxpay.zip")));
        }

        [Fact]
        public void Current_till_downloads_nothing_and_restarts_the_pos()
        {
            // The server version now equals the till's own, so the package below must not be
            // fetched even though it is present.
            File.WriteAllText(Path.Combine(_serverDir, "version.txt"), "20180707");
            Zip(Path.Combine(_serverDir, "POS", "POSUpdate.zip"), "Lang\\zh-CN.txt", Encoding.UTF8.GetBytes("new"));

            string log = RunUpdater();

            Assert.False(File.Exists(Path.Combine(_posDir, "POSUpdate.zip")));
            Assert.False(File.Exists(Path.Combine(_posDir, "Lang", "zh-CN.txt")));
            Assert.Contains("POS机启动...", log);
        }

        [Fact]
        public void Server_table_is_read_from_its_base64_binary_form()
        {
            // The server sends a table as 022's DataTableConvertor writes it: base64 of its binary form, as a JSON string.
            var table = new System.Data.DataTable("Table") { RemotingFormat = System.Data.SerializationFormat.Binary };
            table.Columns.Add("branch_no");
            table.Columns.Add("qty", typeof(decimal));
            table.Rows.Add("0001", 2.5m);
            var stream = new MemoryStream();
            // With RemotingFormat set to Binary this produces the binary form, and the decimal
            // column checks that 2.5m comes back typed as a decimal rather than as text.
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, table);

            // The base64 text is wrapped in quotes so that it is a JSON string literal, the form
            // Deserialize receives from the server.
            var read = new BaseService().Deserialize<System.Data.DataTable>("\"" + Convert.ToBase64String(stream.ToArray()) + "\"");

            Assert.Equal("0001", read.Rows[0]["branch_no"]);
            Assert.Equal(2.5m, read.Rows[0]["qty"]);
        }

        /// <summary>
        /// The till program's stand-in built again with another version (its file Comments).
        /// </summary>
        private byte[] PosExe(string version)
        {
            string exe = Path.Combine(_dir, "Pos" + version + ".exe");
            // The version goes into AssemblyDescription, which appears as the file's Comments in
            // its version info. GenerateExecutable requires the Main in the source.
            var built = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(
                new System.CodeDom.Compiler.CompilerParameters(new[] { "System.dll" }, exe) { GenerateExecutable = true },
                "[assembly: System.Reflection.AssemblyDescription(\"" + version + "\")] static class Pos { static void Main() { } }");
            Assert.Empty(built.Errors);
            return File.ReadAllBytes(exe);
        }

        private string RunUpdater()
        {
            // The server is disposed only after the updater has exited or been killed, so it stays
            // up for the whole run.
            using (PosApiServer server = new PosApiServer(FreePort(), _serverDir))
            {
                // Application.xml is rewritten on every run with the current server URL, and the
                // same URL is also passed on the command line.
                File.WriteAllText(Path.Combine(_posDir, "Application.xml"),
                    "<applicationConfig><ServerUrl>" + server.Url + "</ServerUrl><PosId>01</PosId><BranchNo>00</BranchNo></applicationConfig>");
                ProcessStartInfo start = new ProcessStartInfo("mono", "JalviNo.CalteNo.PosUpdate.exe " + server.Url);
                start.WorkingDirectory = _posDir;
                start.UseShellExecute = false;
                // MONO_IOMAP=all makes Windows-style paths resolve under mono, and
                // MONO_REGISTRY_PATH points mono's registry emulation at the copied registry tree.
                start.EnvironmentVariables["MONO_IOMAP"] = "all";
                start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(_dir, "registry");
                using (Process updater = Process.Start(start))
                {
                    // A failed upgrade waits on a message box, so it never exits by itself.
                    bool exited = updater.WaitForExit(60000);
                    // A hung updater is killed before the log is read, and the log is read either
                    // way so the failure message shows how far it got.
                    if (!exited)
                    {
                        updater.Kill();
                    }
                    string log = ReadLog();
                    Assert.True(exited, "the updater did not finish: " + log);
                    return log;
                }
            }
        }

        private string ReadLog()
        {
            string logDir = Path.Combine(_posDir, "log");
            StringBuilder text = new StringBuilder();
            if (Directory.Exists(logDir))
            {
                foreach (string file in Directory.GetFiles(logDir))
                {
                    // All files in the log folder are joined in the order GetFiles returns them. A
                    // missing folder gives an empty string.
                    text.Append(File.ReadAllText(file, Encoding.GetEncoding("GB2312")));
                }
            }
            return text.ToString();
        }

        private static void Zip(string path, params object[] entries)
        {
            File.WriteAllBytes(path, ZipBytes(entries));
        }

        private static byte[] ZipBytes(params object[] entries)
        {
            using (MemoryStream buffer = new MemoryStream())
            {
                using (ZipOutputStream zip = new ZipOutputStream(buffer))
                {
                    // The entries alternate name and byte array. An odd count throws
                    // IndexOutOfRangeException, and a value of the wrong type throws
                    // InvalidCastException.
                    for (int i = 0; i < entries.Length; i += 2)
                    {
                        byte[] data = (byte[])entries[i + 1];
                        zip.PutNextEntry(new ZipEntry(((string)entries[i]).Replace('\\', '/')));
                        zip.Write(data, 0, data.Length);
                        zip.CloseEntry();
                    }
                }
                // ToArray runs after the ZipOutputStream is disposed, so the central directory has
                // been written. MemoryStream.ToArray still works on a closed stream.
                return buffer.ToArray();
            }
        }

        private static int FreePort()
        {
            // Port 0 asks the OS for an unused port, and the listener is stopped so PosApiServer
            // can bind that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static string RepoRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            // Walks up from the test output folder until Enterprise.sln is found. At the
            // filesystem root GetDirectoryName returns null, and Path.Combine then throws.
            while (!File.Exists(Path.Combine(dir, "Enterprise.sln")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            return dir;
        }

        private static void CopyTree(string from, string to)
        {
            foreach (string file in Directory.GetFiles(from, "*.xml", SearchOption.AllDirectories))
            {
                // The relative path is cut after from plus one separator, so from must not end
                // with a separator. Only .xml files are copied.
                string target = Path.Combine(to, file.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
        }

        public void Dispose()
        {
            try
            {
                // An IOException, such as a file still held open, leaves the folder behind instead
                // of failing the test.
                Directory.Delete(_dir, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
