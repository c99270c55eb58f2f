namespace iShopFSMini.Main
{
	partial class FrmVersionSetup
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmVersionSetup));
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCheck = new System.Windows.Forms.Button();
			this.txtDbName = new System.Windows.Forms.TextBox();
			this.txtServerURL = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.cmbVersion = new System.Windows.Forms.ComboBox();
			this.txtServerPort = new System.Windows.Forms.TextBox();
			this.txtPwd = new System.Windows.Forms.TextBox();
			this.txtUser = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.rdoDB = new System.Windows.Forms.RadioButton();
			this.rdoURL = new System.Windows.Forms.RadioButton();
			this.label6 = new System.Windows.Forms.Label();
			this.txtServerIP = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.Color.Transparent;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.No;
			this.btnCancel.Location = new System.Drawing.Point(245, 299);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(85, 34);
			this.btnCancel.TabIndex = 53;
			this.btnCancel.Text = "取消";
			this.btnCancel.UseVisualStyleBackColor = false;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnSave
			// 
			this.btnSave.BackColor = System.Drawing.Color.Transparent;
			this.btnSave.Location = new System.Drawing.Point(147, 299);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(85, 34);
			this.btnSave.TabIndex = 52;
			this.btnSave.Text = "确定";
			this.btnSave.UseVisualStyleBackColor = false;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCheck
			// 
			this.btnCheck.BackColor = System.Drawing.Color.Transparent;
			this.btnCheck.Location = new System.Drawing.Point(14, 299);
			this.btnCheck.Name = "btnCheck";
			this.btnCheck.Size = new System.Drawing.Size(85, 34);
			this.btnCheck.TabIndex = 51;
			this.btnCheck.Text = "连接测试";
			this.btnCheck.UseVisualStyleBackColor = false;
			this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
			// 
			// txtDbName
			// 
			this.txtDbName.Enabled = false;
			this.txtDbName.Location = new System.Drawing.Point(125, 251);
			this.txtDbName.Name = "txtDbName";
			this.txtDbName.Size = new System.Drawing.Size(205, 21);
			this.txtDbName.TabIndex = 50;
			this.txtDbName.TabStop = false;
			this.txtDbName.Text = "isswebzm";
			// 
			// txtServerURL
			// 
			this.txtServerURL.Location = new System.Drawing.Point(125, 93);
			this.txtServerURL.Name = "txtServerURL";
			this.txtServerURL.Size = new System.Drawing.Size(205, 21);
			this.txtServerURL.TabIndex = 46;
			this.txtServerURL.TabStop = false;
			this.txtServerURL.Text = "http://127.0.0.1:8088/test/";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.BackColor = System.Drawing.Color.Transparent;
			this.label5.Location = new System.Drawing.Point(65, 159);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(53, 12);
			this.label5.TabIndex = 42;
			this.label5.Text = "端口号：";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Location = new System.Drawing.Point(41, 255);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(77, 12);
			this.label4.TabIndex = 41;
			this.label4.Text = "数据库名称：";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Location = new System.Drawing.Point(41, 97);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(77, 12);
			this.label3.TabIndex = 40;
			this.label3.Text = "服务器地址：";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.BackColor = System.Drawing.Color.Transparent;
			this.label7.Location = new System.Drawing.Point(17, 28);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(101, 12);
			this.label7.TabIndex = 42;
			this.label7.Text = "请选择行业软件：";
			// 
			// cmbVersion
			// 
			this.cmbVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbVersion.FormattingEnabled = true;
			this.cmbVersion.Items.AddRange(new object[] {
			"思迅eShop5商业管理系统",
			"思迅eShop小象称重管理系统5",
			"思迅eShop服装管理系统5",
			"思迅eShop考拉母婴管理系统6",
			"思迅eShop美丽管家管理系统5.5"});
			this.cmbVersion.Location = new System.Drawing.Point(125, 24);
			this.cmbVersion.Name = "cmbVersion";
			this.cmbVersion.Size = new System.Drawing.Size(204, 20);
			this.cmbVersion.TabIndex = 45;
			this.cmbVersion.SelectedIndexChanged += new System.EventHandler(this.cmbVersion_SelectedIndexChanged);
			// 
			// txtServerPort
			// 
			this.txtServerPort.Enabled = false;
			this.txtServerPort.Location = new System.Drawing.Point(125, 155);
			this.txtServerPort.Name = "txtServerPort";
			this.txtServerPort.Size = new System.Drawing.Size(205, 21);
			this.txtServerPort.TabIndex = 47;
			this.txtServerPort.TabStop = false;
			this.txtServerPort.Text = "1433";
			// 
			// txtPwd
			// 
			this.txtPwd.Enabled = false;
			this.txtPwd.Location = new System.Drawing.Point(125, 219);
			this.txtPwd.Name = "txtPwd";
			this.txtPwd.Size = new System.Drawing.Size(205, 21);
			this.txtPwd.TabIndex = 49;
			this.txtPwd.TabStop = false;
			this.txtPwd.Text = "PASSWORD_PLACEHOLDER";
			this.txtPwd.UseSystemPasswordChar = true;
			// 
			// txtUser
			// 
			this.txtUser.Enabled = false;
			this.txtUser.Location = new System.Drawing.Point(125, 187);
			this.txtUser.Name = "txtUser";
			this.txtUser.Size = new System.Drawing.Size(205, 21);
			this.txtUser.TabIndex = 48;
			this.txtUser.TabStop = false;
			this.txtUser.Text = "shopuser";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(77, 223);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(41, 12);
			this.label1.TabIndex = 49;
			this.label1.Text = "密码：";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point(65, 191);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(53, 12);
			this.label2.TabIndex = 48;
			this.label2.Text = "用户名：";
			// 
			// rdoDB
			// 
			this.rdoDB.AutoSize = true;
			this.rdoDB.Location = new System.Drawing.Point(245, 59);
			this.rdoDB.Name = "rdoDB";
			this.rdoDB.Size = new System.Drawing.Size(59, 16);
			this.rdoDB.TabIndex = 54;
			this.rdoDB.Text = "数据库";
			this.rdoDB.UseVisualStyleBackColor = true;
			this.rdoDB.CheckedChanged += new System.EventHandler(this.rdoDB_CheckedChanged);
			// 
			// rdoURL
			// 
			this.rdoURL.AutoSize = true;
			this.rdoURL.Checked = true;
			this.rdoURL.Location = new System.Drawing.Point(147, 59);
			this.rdoURL.Name = "rdoURL";
			this.rdoURL.Size = new System.Drawing.Size(47, 16);
			this.rdoURL.TabIndex = 56;
			this.rdoURL.TabStop = true;
			this.rdoURL.Text = "网址";
			this.rdoURL.UseVisualStyleBackColor = true;
			this.rdoURL.CheckedChanged += new System.EventHandler(this.rdoDB_CheckedChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.BackColor = System.Drawing.Color.Transparent;
			this.label6.Location = new System.Drawing.Point(53, 128);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(65, 12);
			this.label6.TabIndex = 57;
			this.label6.Text = "服务器IP：";
			// 
			// txtServerIP
			// 
			this.txtServerIP.Enabled = false;
			this.txtServerIP.Location = new System.Drawing.Point(125, 125);
			this.txtServerIP.Name = "txtServerIP";
			this.txtServerIP.Size = new System.Drawing.Size(205, 21);
			this.txtServerIP.TabIndex = 58;
			this.txtServerIP.TabStop = false;
			this.txtServerIP.Text = "127.0.0.1";
			// 
			// FrmVersionSetup
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this.ClientSize = new System.Drawing.Size(357, 356);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.txtServerIP);
			this.Controls.Add(this.txtDbName);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.rdoURL);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.txtPwd);
			this.Controls.Add(this.rdoDB);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.cmbVersion);
			this.Controls.Add(this.txtUser);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.txtServerURL);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnCheck);
			this.Controls.Add(this.txtServerPort);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmVersionSetup";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "数据库连接";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmVersionSetup_FormClosed);
			this.Load += new System.EventHandler(this.FrmVersionSetup_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnCheck;
		private System.Windows.Forms.TextBox txtDbName;
		private System.Windows.Forms.TextBox txtServerURL;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox cmbVersion;
		private System.Windows.Forms.TextBox txtServerPort;
		private System.Windows.Forms.TextBox txtPwd;
		private System.Windows.Forms.TextBox txtUser;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RadioButton rdoDB;
		private System.Windows.Forms.RadioButton rdoURL;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtServerIP;
	}
}
