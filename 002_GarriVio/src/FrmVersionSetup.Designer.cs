namespace GarriVio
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCheck = new System.Windows.Forms.Button();
            this.txtDbPwd = new System.Windows.Forms.TextBox();
            this.txtDbUser = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtDbName = new System.Windows.Forms.TextBox();
            this.txtServerIP = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.cmbVersion = new System.Windows.Forms.ComboBox();
            this.txtServerPort = new System.Windows.Forms.TextBox();
            this.grp1 = new System.Windows.Forms.GroupBox();
            this.ckb3 = new System.Windows.Forms.CheckBox();
            this.ckb2 = new System.Windows.Forms.CheckBox();
            this.grp2 = new System.Windows.Forms.GroupBox();
            this.rdb2 = new System.Windows.Forms.RadioButton();
            this.rdb1 = new System.Windows.Forms.RadioButton();
            this.grp3 = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtNum = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtBT = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cbbCOM = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cbbPD = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.lbsubno = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.grp1.SuspendLayout();
            this.grp2.SuspendLayout();
            this.grp3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnCancel.Location = new System.Drawing.Point(268, 345);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(82, 27);
            this.btnCancel.TabIndex = 39;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.Transparent;
            this.btnSave.Location = new System.Drawing.Point(169, 345);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(82, 27);
            this.btnSave.TabIndex = 38;
            this.btnSave.Text = "确定";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCheck
            // 
            this.btnCheck.BackColor = System.Drawing.Color.Transparent;
            this.btnCheck.Location = new System.Drawing.Point(70, 345);
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new System.Drawing.Size(82, 27);
            this.btnCheck.TabIndex = 37;
            this.btnCheck.Text = "连接测试";
            this.btnCheck.UseVisualStyleBackColor = false;
            this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
            // 
            // txtDbPwd
            // 
            this.txtDbPwd.Location = new System.Drawing.Point(145, 306);
            this.txtDbPwd.MaxLength = 20;
            this.txtDbPwd.Name = "txtDbPwd";
            this.txtDbPwd.PasswordChar = '*';
            this.txtDbPwd.Size = new System.Drawing.Size(205, 21);
            this.txtDbPwd.TabIndex = 36;
            this.txtDbPwd.TabStop = false;
            this.txtDbPwd.Text = "DB_PASSWORD";
            this.txtDbPwd.UseSystemPasswordChar = true;
            // 
            // txtDbUser
            // 
            this.txtDbUser.Location = new System.Drawing.Point(145, 280);
            this.txtDbUser.Name = "txtDbUser";
            this.txtDbUser.Size = new System.Drawing.Size(205, 21);
            this.txtDbUser.TabIndex = 35;
            this.txtDbUser.TabStop = false;
            this.txtDbUser.Text = "starishop";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(77, 310);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 44;
            this.label1.Text = "登录密码：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(77, 284);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 43;
            this.label2.Text = "登录用户：";
            // 
            // txtDbName
            // 
            this.txtDbName.Location = new System.Drawing.Point(145, 254);
            this.txtDbName.Name = "txtDbName";
            this.txtDbName.Size = new System.Drawing.Size(271, 21);
            this.txtDbName.TabIndex = 34;
            this.txtDbName.TabStop = false;
            this.txtDbName.Text = "isswebzm";
            // 
            // txtServerIP
            // 
            this.txtServerIP.Location = new System.Drawing.Point(145, 202);
            this.txtServerIP.Name = "txtServerIP";
            this.txtServerIP.Size = new System.Drawing.Size(271, 21);
            this.txtServerIP.TabIndex = 33;
            this.txtServerIP.TabStop = false;
            this.txtServerIP.Text = "127.0.0.1";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(77, 232);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 42;
            this.label5.Text = "端 口 号：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(65, 258);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 12);
            this.label4.TabIndex = 41;
            this.label4.Text = "数据库名称：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(65, 206);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 40;
            this.label3.Text = "服务器地址：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Location = new System.Drawing.Point(50, 25);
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
            "选择行业版本",
            "思迅eShop美丽管家管理系统5",
            "思迅eShop5商业管理系统",
            "思迅eShop小象称重管理系统5"});
            this.cmbVersion.Location = new System.Drawing.Point(158, 20);
            this.cmbVersion.Name = "cmbVersion";
            this.cmbVersion.Size = new System.Drawing.Size(254, 20);
            this.cmbVersion.TabIndex = 45;
            this.cmbVersion.SelectedIndexChanged += new System.EventHandler(this.cmbVersion_SelectedIndexChanged);
            // 
            // txtServerPort
            // 
            this.txtServerPort.Location = new System.Drawing.Point(145, 228);
            this.txtServerPort.Name = "txtServerPort";
            this.txtServerPort.Size = new System.Drawing.Size(271, 21);
            this.txtServerPort.TabIndex = 34;
            this.txtServerPort.TabStop = false;
            this.txtServerPort.Text = "1433";
            // 
            // grp1
            // 
            this.grp1.Controls.Add(this.ckb3);
            this.grp1.Controls.Add(this.ckb2);
            this.grp1.Location = new System.Drawing.Point(52, 139);
            this.grp1.Name = "grp1";
            this.grp1.Size = new System.Drawing.Size(404, 42);
            this.grp1.TabIndex = 46;
            this.grp1.TabStop = false;
            this.grp1.Text = "行业参数";
            // 
            // ckb3
            // 
            this.ckb3.AutoSize = true;
            this.ckb3.Location = new System.Drawing.Point(215, 20);
            this.ckb3.Name = "ckb3";
            this.ckb3.Size = new System.Drawing.Size(108, 16);
            this.ckb3.TabIndex = 2;
            this.ckb3.TabStop = false;
            this.ckb3.Tag = "";
            this.ckb3.Text = "启用自编码盘点";
            this.ckb3.UseVisualStyleBackColor = true;
            this.ckb3.Visible = false;
            this.ckb3.MouseLeave += new System.EventHandler(this.ckb3_MouseLeave);
            this.ckb3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ckb3_MouseMove);
            // 
            // ckb2
            // 
            this.ckb2.AutoSize = true;
            this.ckb2.Location = new System.Drawing.Point(15, 20);
            this.ckb2.Name = "ckb2";
            this.ckb2.Size = new System.Drawing.Size(132, 16);
            this.ckb2.TabIndex = 1;
            this.ckb2.Text = "不下载库存到盘点机";
            this.ckb2.UseVisualStyleBackColor = true;
            // 
            // grp2
            // 
            this.grp2.Controls.Add(this.rdb2);
            this.grp2.Controls.Add(this.rdb1);
            this.grp2.Location = new System.Drawing.Point(52, 68);
            this.grp2.Name = "grp2";
            this.grp2.Size = new System.Drawing.Size(379, 42);
            this.grp2.TabIndex = 46;
            this.grp2.TabStop = false;
            this.grp2.Text = "配送参数";
            // 
            // rdb2
            // 
            this.rdb2.AutoSize = true;
            this.rdb2.Location = new System.Drawing.Point(166, 20);
            this.rdb2.Name = "rdb2";
            this.rdb2.Size = new System.Drawing.Size(107, 16);
            this.rdb2.TabIndex = 3;
            this.rdb2.Text = "配送使用调出单";
            this.rdb2.UseVisualStyleBackColor = true;
            // 
            // rdb1
            // 
            this.rdb1.AutoSize = true;
            this.rdb1.Checked = true;
            this.rdb1.Location = new System.Drawing.Point(17, 20);
            this.rdb1.Name = "rdb1";
            this.rdb1.Size = new System.Drawing.Size(131, 16);
            this.rdb1.TabIndex = 2;
            this.rdb1.TabStop = true;
            this.rdb1.Text = "配送使用直调出库单";
            this.rdb1.UseVisualStyleBackColor = true;
            // 
            // grp3
            // 
            this.grp3.Controls.Add(this.label11);
            this.grp3.Controls.Add(this.txtNum);
            this.grp3.Controls.Add(this.label10);
            this.grp3.Controls.Add(this.txtBT);
            this.grp3.Controls.Add(this.label9);
            this.grp3.Controls.Add(this.cbbCOM);
            this.grp3.Controls.Add(this.label8);
            this.grp3.Controls.Add(this.cbbPD);
            this.grp3.Controls.Add(this.label6);
            this.grp3.Location = new System.Drawing.Point(52, 46);
            this.grp3.Name = "grp3";
            this.grp3.Size = new System.Drawing.Size(404, 91);
            this.grp3.TabIndex = 47;
            this.grp3.TabStop = false;
            this.grp3.Text = "盘点机";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.Location = new System.Drawing.Point(206, 70);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(107, 12);
            this.label11.TabIndex = 54;
            this.label11.Text = "(不确定则设为 0 )";
            // 
            // txtNum
            // 
            this.txtNum.Location = new System.Drawing.Point(295, 49);
            this.txtNum.Name = "txtNum";
            this.txtNum.Size = new System.Drawing.Size(69, 21);
            this.txtNum.TabIndex = 52;
            this.txtNum.TabStop = false;
            this.txtNum.Text = "0";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Location = new System.Drawing.Point(206, 55);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(89, 12);
            this.label10.TabIndex = 53;
            this.label10.Text = "盘点机序列号：";
            // 
            // txtBT
            // 
            this.txtBT.Location = new System.Drawing.Point(90, 52);
            this.txtBT.Name = "txtBT";
            this.txtBT.Size = new System.Drawing.Size(103, 21);
            this.txtBT.TabIndex = 50;
            this.txtBT.TabStop = false;
            this.txtBT.Text = "57600";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Location = new System.Drawing.Point(32, 57);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 12);
            this.label9.TabIndex = 51;
            this.label9.Text = "波特率：";
            // 
            // cbbCOM
            // 
            this.cbbCOM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.cbbCOM.FormattingEnabled = true;
            this.cbbCOM.Items.AddRange(new object[] {
            "COM1",
            "COM2",
            "COM3",
            "COM4",
            "NONE"});
            this.cbbCOM.Location = new System.Drawing.Point(271, 19);
            this.cbbCOM.Name = "cbbCOM";
            this.cbbCOM.Size = new System.Drawing.Size(90, 20);
            this.cbbCOM.TabIndex = 49;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Location = new System.Drawing.Point(206, 24);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 12);
            this.label8.TabIndex = 48;
            this.label8.Text = "通讯端口：";
            // 
            // cbbPD
            // 
            this.cbbPD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbPD.FormattingEnabled = true;
            this.cbbPD.Items.AddRange(new object[] {
            "SX5100",
            "SX5300",
            "SX3500",
            "SX3700",
            "SX3700+"});
            this.cbbPD.Location = new System.Drawing.Point(92, 19);
            this.cbbPD.Name = "cbbPD";
            this.cbbPD.Size = new System.Drawing.Size(101, 20);
            this.cbbPD.TabIndex = 47;
            this.cbbPD.SelectedIndexChanged += new System.EventHandler(this.cbbPD_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Location = new System.Drawing.Point(9, 24);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 12);
            this.label6.TabIndex = 46;
            this.label6.Text = "本机盘点机：";
            // 
            // lbsubno
            // 
            this.lbsubno.AutoSize = true;
            this.lbsubno.BackColor = System.Drawing.Color.Transparent;
            this.lbsubno.ForeColor = System.Drawing.Color.Red;
            this.lbsubno.Location = new System.Drawing.Point(28, 178);
            this.lbsubno.Name = "lbsubno";
            this.lbsubno.Size = new System.Drawing.Size(461, 12);
            this.lbsubno.TabIndex = 55;
            this.lbsubno.Text = "(启用自编码盘点时，请确保您商品的自编码不要重复，否则商品可能会定位不准确！)";
            this.lbsubno.Visible = false;
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.ForeColor = System.Drawing.Color.Red;
            this.textBox1.Location = new System.Drawing.Point(31, 380);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(446, 14);
            this.textBox1.TabIndex = 56;
            this.textBox1.Text = "SX3700在功能方面弱于SX3700+，可考虑升级该盘点机，具体请咨询软件提供商！\r\n\r\n";
            this.textBox1.Visible = false;
            // 
            // FrmVersionSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(488, 404);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.lbsubno);
            this.Controls.Add(this.grp3);
            this.Controls.Add(this.grp2);
            this.Controls.Add(this.grp1);
            this.Controls.Add(this.cmbVersion);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCheck);
            this.Controls.Add(this.txtDbPwd);
            this.Controls.Add(this.txtDbUser);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtServerPort);
            this.Controls.Add(this.txtDbName);
            this.Controls.Add(this.txtServerIP);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Name = "FrmVersionSetup";
            this.Load += new System.EventHandler(this.FrmVersionSetup_Load);
            this.grp1.ResumeLayout(false);
            this.grp1.PerformLayout();
            this.grp2.ResumeLayout(false);
            this.grp2.PerformLayout();
            this.grp3.ResumeLayout(false);
            this.grp3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCheck;
        private System.Windows.Forms.TextBox txtDbPwd;
        private System.Windows.Forms.TextBox txtDbUser;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtDbName;
        private System.Windows.Forms.TextBox txtServerIP;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cmbVersion;
        private System.Windows.Forms.TextBox txtServerPort;
        private System.Windows.Forms.GroupBox grp1;
        private System.Windows.Forms.CheckBox ckb2;
        private System.Windows.Forms.GroupBox grp2;
        private System.Windows.Forms.RadioButton rdb2;
        private System.Windows.Forms.RadioButton rdb1;
        private System.Windows.Forms.GroupBox grp3;
        private System.Windows.Forms.ComboBox cbbPD;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtBT;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cbbCOM;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtNum;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.CheckBox ckb3;
        private System.Windows.Forms.Label lbsubno;
        private System.Windows.Forms.TextBox textBox1;
    }
}
