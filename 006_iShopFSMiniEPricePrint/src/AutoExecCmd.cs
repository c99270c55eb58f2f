using System;
using System.IO;
using iShopFSMini.EPricePrint;
using iShopFSMini.Infrastructure;

namespace iShopFSMini.EPrincPrintBiz.PrintService
{
    /// <summary>
    /// 自动打印指令: in simple mode the auto-print service hands over its items by rewriting
    /// autoPrint.txt in the program's folder; each new file is printed by the form's AutoPrint.
    /// </summary>
    public class AutoExecCmd
    {
        private static FileSystemWatcher watcher;

        public static void GetInstruct(MainForm form)
        {
            if (!AppInfo.SimpleMode || watcher != null)
                return;
            watcher = new FileSystemWatcher(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "autoPrint.txt");
            FileSystemEventHandler handler = (s, e) =>
            {
                if (!form.IsDisposed)
                    form.BeginInvoke(new Action(form.AutoPrint));
            };
            watcher.Created += handler;
            watcher.Changed += handler;
            form.FormClosed += (s, e) =>
            {
                watcher.Dispose();
                watcher = null;
            };
            watcher.EnableRaisingEvents = true;
        }
    }
}
