/*
 * Allows one running copy via a named mutex, may start a helper program based on configuration,
 * runs a setup form if configuration is uninitialized, then runs the login form.
 */
using System;
using System.Windows.Forms;
using GarriVio.Com;
using System.Threading;
using System.Diagnostics;

namespace GarriVio
{
    static class Program
    {
        private static Mutex appMutex;
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            bool second;
            // second is true only if this call created the mutex; false means a mutex with that
            // name already exists, so another copy is taken to be running.
            appMutex = new Mutex(true, GlobalVar.ProductID, out second);
            if (!second)
            {
                try
                {
                    appMutex.Close();
                    appMutex = null;
                    MessageBox.Show("当前程序已经运行!", GlobalVar.AppTitle);
                }
                catch
                {
                }
            }
            else
            {
                // The config value defaults to SX3700, so the helper starts only for SX5100 or
                // SX5300, and Main does not wait for it.
                if (Gfunc.GetConfigValue("SXpdType", "SX3700") == "SX5100" || Gfunc.GetConfigValue("SXpdType", "SX3700") == "SX5300")
                {
                    System.Diagnostics.Process aa = new Process();
                    aa.StartInfo.FileName = "SX5300.exe";
                    aa.StartInfo.WorkingDirectory = Application.StartupPath;
                    aa.StartInfo.CreateNoWindow = true;
                    aa.Start();
                }
                if (!Gfunc.isInitConfig())
                {
                    // Run blocks until the setup form closes, and the login form opens afterwards
                    // either way.
                    Application.Run(new FrmVersionSetup());
                }

                Application.EnableVisualStyles();
                Application.Run(new FrmLogin());
            }
        }
    }
}
