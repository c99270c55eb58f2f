/*
 * Restores a form of this process from its window handle and brings it forward.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace EVMETOR.AutoMess
{
    /// <summary>
    /// 窗口激活
    /// </summary>
    public static class WinApi
    {
        /// <summary>
        /// 把托盘中恢复的主窗口还原并放到最前
        /// </summary>
        public static void ActivateMainInstance(IntPtr mainWindowHandle)
        {
            // Control.FromHandle only finds windows created by this process, so a handle from
            // another instance yields null and nothing happens.
            Form form = Control.FromHandle(mainWindowHandle) as Form;
            if (form == null)
                return;
            if (form.WindowState == FormWindowState.Minimized)
                form.WindowState = FormWindowState.Normal;
            form.ShowInTaskbar = true;
            form.Activate();
            form.BringToFront();
        }
    }
}
