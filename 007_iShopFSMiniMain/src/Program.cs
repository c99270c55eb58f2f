/*
 * Starts the application as a single instance unless a restart flag is set, builds the component
 * container and applies the configured edition. If the configuration is complete and the database
 * is reachable, it compares the database version with the version stored in the executable's
 * Comments attribute. When the database is newer, the user can launch the update tool and exit, or
 * continue to login; otherwise the version setup form opens.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Diagnostics;
using JalviNo.eShop.FrameWorkLib.Configurations;
using JalviNo.eShop.FrameWorkLib.Autofac;
using JalviNo.eShop.FrameWorkLib.JsonNet;
using iShopFSMini.Infrastructure;
using iShopFSMini.Main;

namespace iShopFSMini.Main
{
    static class Program
    {
        /// <summary>
        /// Kept in a static field so the mutex stays referenced for as long as Main runs.
        /// </summary>
        private static Mutex appMutex; //防止同一进程运行两次
        [STAThread]
        static void Main()
        {
            bool createNew;
            // createNew is false when the named mutex already exists, meaning another instance is
            // running.
            appMutex = new Mutex(true, "EVMETOR.eShopTools", out createNew);
            // Any IsReStart value other than "false" skips the duplicate check once and writes the
            // flag back to "false", so the next normal start is checked again.
            if (Gfunc.GetConfigValue("IsReStart", "false") == "false")
            {
                if (!createNew)
                {
                    MessageBox.Show("当前程序已经运行!",  AppInfo.AppName);    //已经运行
                    Application.Exit();
                    return;
                }
            }
            else
            {
                Gfunc.SaveConfigValue("IsReStart", "false");
            }

            // Sets up the Autofac container with Json.NET support before any form is run.
            Configuration.Create().UseAutofac().RegisterCommonComponents().UseJsonNet().UseAutofacDefaultRegist().BuildContainer();
           
            Application.EnableVisualStyles();
            // The edition chosen at setup (setting Version) picks the product id and the menu rights.
            FrmVersionSetup.ApplyVersion(Gfunc.GetConfigValue("Version", ""));
            // Login needs both an initialised configuration and a successful connection; failing
            // either opens the setup form instead.
            if (Gfunc.isInitConfig() && Gfunc.TestConnect())
            {
                string apppath = Application.StartupPath;

                //数据库版本比较和更新
                iShopFSMini.Main.BLL.SysToolsBll sysToolsBll = new Main.BLL.SysToolsBll();
                string dbverion = sysToolsBll.GetDbVersionByAppNo("01");
                string dbfile = sysToolsBll.GetDbUpdateFileByAppNo("01");

                string ftpversion = AssemblyHelper.GetComments(apppath + @"\iShopFSMini.Main.exe");
                if (!string.IsNullOrEmpty(dbfile) && !string.IsNullOrEmpty(dbverion) && !string.IsNullOrEmpty(ftpversion))
                {
                    int idb = 0;
                    int iftp = 0;
                    // A value that fails to parse stays 0; for example, database "12" and
                    // executable "10" give 12 > 10 and prompt, while an unparsable database value
                    // gives 0 and never prompts.
                    int.TryParse(dbverion, out idb);
                    int.TryParse(ftpversion, out iftp);
                    if (idb > iftp)   //若数据库版本比服务器上的版本高,应提示更新,否则软件无法正常使用
                    {
                        DialogResult result1 = MessageBox.Show(string.Format(Language.GetString("#00001"), idb, iftp), Language.GetString("#00000"), MessageBoxButtons.YesNo);
                        if (result1 == DialogResult.Yes)
                        {
                            ProcessStartInfo p = new ProcessStartInfo();    //为即将运行的新进程作准备
                            p.FileName = "iShopFSMini.ToolsUpdate.exe";
                            p.WorkingDirectory = System.Windows.Forms.Application.StartupPath + "\\";
                            // Sends the database version, executable version and update file name
                            // to the tool as space-separated arguments.
                            p.Arguments = idb + "  " + iftp + " " + dbfile;
                            Process.Start(p);   //运行该进程
                            Application.Exit();     //退出自己
                            return;
                        }
                        else
                        {
                            // Declining the update still opens login despite the version mismatch.
                            Application.Run(new FrmLogin());
                            return;
                        }
                    }
                }
                Application.Run(new FrmLogin());
            }
            else
            {
                Application.Run(new FrmVersionSetup());
            } 
        }
    }
}
