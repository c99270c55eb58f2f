/*
 * Starts the transfer program by running FormMain as its main window on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace JalviNo.CalteNo.Transfer
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new FormMain());
        }
    }
}
