// Stand-in for a dialog of the host program (BRATENO, not in the repo): FrmParameter only creates and shows it.
using System.Windows.Forms;

namespace Boundary.EAI
{
    /// <summary>
    /// 文件格式设置
    /// </summary>
    public class FrmParameterFile2 : Form
    {
        public FrmParameterFile2()
        {
            Text = "文件格式设置";
            Controls.Add(new Label() { Text = "文件格式由主程序提供", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter });
        }
    }
}
