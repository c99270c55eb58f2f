using System;
using System.Windows.Forms;

namespace JalviNo.CalteNo.PosUpdate
{
    static class Program
    {
        /// <summary>
        /// The POS starts the updater with its server address as the first argument; without one
        /// FrmMain offers a forced upgrade from Application.xml's ServerUrl.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                Global.HttpParentUrl = args[0];
            }
            Application.Run(new FrmMain());
        }
    }
}
