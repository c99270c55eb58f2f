/*
 * Runs the process as a Windows service hosting AutoCheckService; ServiceBase.Run blocks until the
 * service stops.
 */
using System.ServiceProcess;

namespace EVMETOR.eShop.Monitor
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        static void Main()
        {
            ServiceBase.Run(new AutoCheckService());
        }
    }
}
