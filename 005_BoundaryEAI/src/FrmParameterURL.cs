// Stand-in for a dialog of the host program (BRATENO, not in the repo): FrmParameter only creates and shows it.
using System.Windows.Forms;

namespace Boundary.EAI
{
    /// <summary>
    /// Web连接设置
    /// </summary>
    public class FrmParameterURL : Form
    {
        public FrmParameterURL()
        {
            Text = "Web连接设置";
            Controls.Add(new Label() { Text = "对接软件 Web 接口地址由主程序提供", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter });
        }
    }
}
