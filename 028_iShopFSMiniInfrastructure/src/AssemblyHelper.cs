using System.Diagnostics;

namespace iShopFSMini.Infrastructure
{
    public partial class AssemblyHelper
    {
        /// <summary>
        /// The file-version Comments of a program file (its version number for update checks).
        /// </summary>
        public static string GetComments(string fileName)
        {
            return FileVersionInfo.GetVersionInfo(fileName).Comments;
        }
    }
}
