// Stand-in for the host program's connection to the target software's database (the host, BRATENO, is not in
// the repo). FrmParameter only creates it with true, to set the connection up; that setup belongs to the host.
using System.Windows.Forms;

namespace DBAccess.EAI
{
    /// <summary>
    /// 对接软件数据库连接
    /// </summary>
    public class ClsDataConnect
    {
        public ClsDataConnect(bool isSetup)
        {
            if (isSetup)
            {
                MessageBox.Show(BRATENO.Properties.Resources.rsDBConnect + ": 由主程序提供", BRATENO.Properties.Resources.rsDBConnect);
            }
        }
    }
}
