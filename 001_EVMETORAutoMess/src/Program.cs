/*
 * Starts the WinForms application, allowing a single instance unless the startup path holds one of
 * several markers, then runs the AutoSendMsg form.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace EVMETOR.AutoMess
{
    static class Program
    {
        /// <summary>
        /// Kept in a static field so the mutex stays referenced for the whole run.
        /// </summary>
        private static Mutex appMutex;

        [STAThread]
        static void Main()
        {
            string fileloc = Application.StartupPath.Trim();

            // begin the set.
            if (fileloc.IndexOf("BF") <= 0
                && fileloc.IndexOf("ES") <= 0
                && fileloc.IndexOf("EW") <= 0
                && fileloc.IndexOf("WT") <= 0
                && fileloc.IndexOf("EF") <= 0
                && fileloc.IndexOf("EY") <= 0
                )
            {
                // The mutex is used only when none of BF, ES, EW, WT, EF or EY occurs past
                // position 0 of the path; a path such as D:\Soft\ES\ skips it and allows several
                // instances.
                bool createNew;
                appMutex = new Mutex(true, "EVMETOR.MMSSENDER", out createNew);
                if (!createNew)
                {
                    appMutex.Close();
                    appMutex = null;
                    MessageBox.Show("软件已经存在进程中！");
                    return;
                }
            }
            // end the set.

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new AutoSendMsg());
        }
    }
}
