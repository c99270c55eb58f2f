namespace iShopFSMini.Main
{
	partial class FrmLogin
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lblBranch = new System.Windows.Forms.Label();
			this.txtUser = new System.Windows.Forms.TextBox();
			this.txtPwd = new System.Windows.Forms.TextBox();
			this.cmbBranch = new System.Windows.Forms.ComboBox();
			this.btnLogin = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(40, 33);
			this.label1.Name = "label1";
			this.label1.Text = "操作员：";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(40, 70);
			this.label2.Name = "label2";
			this.label2.Text = "密  码：";
			// 
			// lblBranch
			// 
			this.lblBranch.AutoSize = true;
			this.lblBranch.Location = new System.Drawing.Point(40, 107);
			this.lblBranch.Name = "lblBranch";
			this.lblBranch.Text = "门  店：";
			this.lblBranch.Visible = false;
			// 
			// txtUser
			// 
			this.txtUser.Location = new System.Drawing.Point(110, 30);
			this.txtUser.Name = "txtUser";
			this.txtUser.Size = new System.Drawing.Size(160, 21);
			this.txtUser.TabIndex = 0;
			// 
			// txtPwd
			// 
			this.txtPwd.Location = new System.Drawing.Point(110, 67);
			this.txtPwd.Name = "txtPwd";
			this.txtPwd.Size = new System.Drawing.Size(160, 21);
			this.txtPwd.TabIndex = 1;
			this.txtPwd.UseSystemPasswordChar = true;
			// 
			// cmbBranch
			// 
			this.cmbBranch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbBranch.Location = new System.Drawing.Point(110, 104);
			this.cmbBranch.Name = "cmbBranch";
			this.cmbBranch.Size = new System.Drawing.Size(160, 20);
			this.cmbBranch.TabIndex = 2;
			this.cmbBranch.Visible = false;
			// 
			// btnLogin
			// 
			this.btnLogin.Location = new System.Drawing.Point(70, 145);
			this.btnLogin.Name = "btnLogin";
			this.btnLogin.Size = new System.Drawing.Size(85, 30);
			this.btnLogin.TabIndex = 3;
			this.btnLogin.Text = "登录";
			this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(175, 145);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(85, 30);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// FrmLogin
			// 
			this.AcceptButton = this.btnLogin;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(330, 200);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lblBranch);
			this.Controls.Add(this.txtUser);
			this.Controls.Add(this.txtPwd);
			this.Controls.Add(this.cmbBranch);
			this.Controls.Add(this.btnLogin);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmLogin";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblBranch;
		private System.Windows.Forms.TextBox txtUser;
		private System.Windows.Forms.TextBox txtPwd;
		private System.Windows.Forms.ComboBox cmbBranch;
		private System.Windows.Forms.Button btnLogin;
		private System.Windows.Forms.Button btnCancel;
	}
}
