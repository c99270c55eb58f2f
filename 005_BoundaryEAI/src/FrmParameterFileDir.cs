// Stand-in for a dialog of the host program (BRATENO, not in the repo): FrmParameter only creates and shows it.
using System.Windows.Forms;

namespace Boundary.EAI
{
    /// <summary>
    /// 文件目录设置
    /// </summary>
    public class FrmParameterFileDir : Form
    {
        public FrmParameterFileDir()
        {
            Text = "文件目录设置";
            Controls.Add(new Label() { Text = "文件保存和发送目录由主程序提供", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter });
        }
    }
}
