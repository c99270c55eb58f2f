// Stand-in for the host program's form skin helper (BRATENO, not in the repo): FrmParameter only creates it.
// No skin engine is present, so the form keeps its plain look.
using System.Windows.Forms;

namespace Boundary.EAI
{
    /// <summary>
    /// 窗体外观处理
    /// </summary>
    public class ClsFormProcess2
    {
        private readonly Form form;
        private readonly bool isDialog;

        public ClsFormProcess2(Form frm, bool isDialog)
        {
            this.form = frm;
            this.isDialog = isDialog;
        }
    }
}
