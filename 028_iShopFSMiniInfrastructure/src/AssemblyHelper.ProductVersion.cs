using System.Diagnostics;

namespace iShopFSMini.Infrastructure
{
    public partial class AssemblyHelper
    {
        /// <summary>
        /// The product version of a program file.
        /// </summary>
        public static string GetProductVersion(string fileName)
        {
            return FileVersionInfo.GetVersionInfo(fileName).ProductVersion;
        }
    }
}
