using System;

namespace iShopFSMini.Infrastructure
{
    public partial class Gfunc
    {
        /// <summary>
        /// 启动参数是否包含: true when the program was started with the given command-line parameter
        /// (for example "hidewindow"), compared without regard to case.
        /// </summary>
        public static bool IsContainSysParam(string param)
        {
            string[] args = Environment.GetCommandLineArgs();
            for (int i = 1; i < args.Length; i++)
            {
                if (string.Equals(args[i], param, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }
    }
}
