using System;
using System.Data;
using System.Windows.Forms;
using iShopFSMini.Infrastructure;
using iShopFSMini.Main.BLL;

namespace iShopFSMini.Main
{
    /// <summary>
    /// 操作员登录: checks the operator through LoginBll and opens the main menu. An operator whose
    /// role may choose a store (Login returns 2) picks one of the branches of his area first.
    /// Closing it before a login ends the program.
    /// </summary>
    public partial class FrmLogin : Form
    {
        private LoginBll loginBll = new LoginBll();
        private bool isLogin;

        public FrmLogin()
        {
            InitializeComponent();
            this.Text = AppInfo.AppName;
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            if (!isLogin)
            {
                string user = txtUser.Text.Trim();
                if (string.IsNullOrEmpty(user))
                {
                    MessageBox.Show("请输入操作员！", AppInfo.AppName);
                    txtUser.Focus();
                    return;
                }
                string errMsg = string.Empty;
                int result = loginBll.Login(user, txtPwd.Text, ref errMsg);
                if (result == 0)
                {
                    MessageBox.Show(errMsg, AppInfo.AppName);
                    txtPwd.Focus();
                    txtPwd.SelectAll();
                    return;
                }
                isLogin = true;
                if (result == 2)
                {
                    DataTable dt = loginBll.GetBranchSel(AppInfo.OperId);
                    if (dt.Rows.Count > 0)
                    {
                        //选择门店
                        cmbBranch.DisplayMember = "branch_name";
                        cmbBranch.ValueMember = "branch_no";
                        cmbBranch.DataSource = dt;
                        cmbBranch.SelectedValue = AppInfo.BranchNo;
                        txtUser.Enabled = txtPwd.Enabled = false;
                        lblBranch.Visible = cmbBranch.Visible = true;
                        return;
                    }
                }
            }
            else if (cmbBranch.SelectedValue != null)
            {
                AppInfo.BranchNo = cmbBranch.SelectedValue.ToString().Trim();
            }
            // The login form stays hidden as the run form; MainForm ends the program when it closes.
            MainForm frmMain = new MainForm();
            this.Hide();
            frmMain.Show();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
