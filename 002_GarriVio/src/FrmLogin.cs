using System;
using System.Windows.Forms;
using GarriVio.Bll;
using GarriVio.Com;

namespace GarriVio
{
    /// <summary>
    /// 操作员登录: connects with the saved database settings, checks the operator through
    /// LoginBll and opens the main form. Closing it before a login ends the program.
    /// </summary>
    public partial class FrmLogin : FrmParent
    {
        public FrmLogin()
        {
            InitializeComponent();
            this.Text = GlobalVar.AppTitle;
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            string user = txtUser.Text.Trim();
            if (string.IsNullOrEmpty(user))
            {
                MessageBox.Show("请输入操作员！", GlobalVar.AppTitle);
                txtUser.Focus();
                return;
            }
            if (!Gfunc.isDbCon())
            {
                MessageBox.Show("数据库连接失败！", GlobalVar.AppTitle);
                return;
            }
            string errMsg = string.Empty;
            // 0 is a refused login with the reason in errMsg; 1 and 2 are both logged in.
            if (LoginBll.Login(user, txtPwd.Text, ref errMsg) == 0)
            {
                MessageBox.Show(errMsg, GlobalVar.AppTitle);
                txtPwd.Focus();
                txtPwd.SelectAll();
                return;
            }
            // The login form stays hidden as the run form; FrmMain ends the program when it closes.
            FrmMain frmMain = new FrmMain();
            this.Hide();
            frmMain.Show();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
