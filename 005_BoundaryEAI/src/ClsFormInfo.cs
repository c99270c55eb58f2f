// Written from the calls in FrmParameter: the host program's message helper (BRATENO, not in the repo).
using System;
using System.Windows.Forms;

namespace Boundary.EAI
{
    /// <summary>
    /// 窗体提示信息
    /// </summary>
    public static class ClsFormInfo
    {
        public static void ShowSaveFail(Form frm, Exception ex)
        {
            MessageBox.Show(frm, "保存失败: " + ex.Message, frm.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowEditSuccess(Form frm)
        {
            MessageBox.Show(frm, "修改成功", frm.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
