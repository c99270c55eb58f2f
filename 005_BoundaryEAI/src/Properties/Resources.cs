// Written from the calls in FrmParameter: the two strings it reads from the host program's resources
// (BRATENO, not in the repo).
namespace BRATENO.Properties
{
    internal class Resources
    {
        internal static string rsWebConnect
        {
            get { return "Web连接设置"; }
        }

        internal static string rsDBConnect
        {
            get { return "数据库连接设置"; }
        }
    }
}
