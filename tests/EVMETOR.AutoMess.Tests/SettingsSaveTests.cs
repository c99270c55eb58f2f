using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Enterprise.Tests.Shared;
using EVMETOR.AutoMess.Comm;
using Xunit;
using static EVMETOR.AutoMess.Tests.AutoSendMsgJobTests;

namespace EVMETOR.AutoMess.Tests
{
    /// <summary>
    /// The settings screen's save against the SQL Server stand-in (database eShop5): it (re)starts the timers of the
    /// message jobs. The config file is one of our own in the temp folder, as in AutoSendMsgJobTests.
    /// </summary>
    [Collection("AutoMess database")]
    public class SettingsSaveTests : IDisposable
    {
        readonly string path = Path.Combine(Path.GetTempPath(), "automess-" + Guid.NewGuid().ToString("N") + ".cfg");
        readonly string oldConfigFile = GlobalVar.ConfigFile;

        public SettingsSaveTests()
        {
            var db = SqlServerStandIn.Shared;
            GlobalVar.ServerName = "127.0.0.1," + db.Port;
            GlobalVar.DataBase = "eShop5";
            GlobalVar.DbLogin = "sa";
            GlobalVar.DbPassword = "x";
            int depth = Application.StartupPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Length;
            GlobalVar.ConfigFile = string.Concat(Enumerable.Repeat("../", depth)) + path.TrimStart('/');
        }

        public void Dispose()
        {
            GlobalVar.ConfigFile = oldConfigFile;
            if (File.Exists(path)) File.Delete(path);
        }

        /// <summary>
        /// Runs of the main message job so far: each run writes its start line to Log/main_run&lt;date&gt;.txt.
        /// </summary>
        static int Runs()
        {
            // The program's own path: the folder name and "Log" are joined without a separator under the test host.
            string log = AppDomain.CurrentDomain.BaseDirectory + "Log/main_run" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
            return File.Exists(log) ? Regex.Matches(File.ReadAllText(log), "当前线程ID").Count : 0;
        }

        [Fact]
        public void SavingTheSettingsAgain_TheMessageJobRunsOncePerTick()
        {
            string server = GlobalVar.ServerName, sendType = SIGfunc.GetSysParm("send_type", "1");
            // No SMS account: each run of the SMS job stops after its first steps and leaves the timer as it is.
            Assert.True(SIGfunc.SetSysParm("mess_supplier", ""));
            using (var frm = new AutoSendMsg())
            {
                try
                {
                    CloseMessages(frm, frm.Show); // no settings yet: the first-run message
                    Field<ComboBox>(frm, "cbbAppName").SelectedIndex = 0; // eShop5
                    Field<TextBox>(frm, "txtIpAdderss").Text = server;
                    Field<TextBox>(frm, "txtDbName").Text = "eShop5";
                    Field<RadioButton>(frm, "rdoMessage").Checked = true;
                    // The first save starts the jobs; the second is a later change of the settings.
                    for (int i = 0; i < 2; i++)
                        Assert.Contains(CloseMessages(frm, () => Call(frm, "btnSave_Click", frm, EventArgs.Empty)), s => s.Contains("保存成功！"));

                    var timer = Field<System.Timers.Timer>(frm, "_myTimer");
                    int before = Runs();
                    timer.Stop();
                    timer.AutoReset = false; // one tick
                    timer.Interval = 100;
                    timer.Start();
                    var watch = Stopwatch.StartNew();
                    while (Runs() == before && watch.ElapsedMilliseconds < 15000)
                        Thread.Sleep(100);
                    Thread.Sleep(3000); // time for a second handler of the same tick
                    Assert.Equal(before + 1, Runs());
                }
                finally
                {
                    foreach (string name in new[] { "_myTimer", "_myJugleTimer", "_myCompanyTimer", "_lsMarkTimer" })
                        Field<System.Timers.Timer>(frm, name).Stop();
                    SIGfunc.SetSysParm("send_type", sendType);
                }
            }
        }
    }
}
