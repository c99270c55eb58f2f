using System;
using System.Windows.Forms;
using System.Drawing;

namespace GarriVio
{
    partial class FrmMain
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.tmMainDeal = new System.Windows.Forms.Timer(this.components);
            this.ntfMain = new System.Windows.Forms.NotifyIcon(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnUpdata = new System.Windows.Forms.Button();
            this.btnDowndata = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.btnLog = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ckb1 = new System.Windows.Forms.CheckBox();
            this.chkBarCut = new System.Windows.Forms.CheckBox();
            this.lblTip = new System.Windows.Forms.Label();
            this.txbNum = new System.Windows.Forms.TextBox();
            this.cmbTime = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbStoreBranch = new System.Windows.Forms.ComboBox();
            this.cmbBranch = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tmMainDeal
            // 
            this.tmMainDeal.Tick += new System.EventHandler(this.tmMainDeal_Tick);
            // 
            // ntfMain
            // 
            this.ntfMain.Icon = ((System.Drawing.Icon)(resources.GetObject("ntfMain.Icon")));
            this.ntfMain.Text = "思迅彩屏盘点机数据转换服务";
            this.ntfMain.Visible = true;
            this.ntfMain.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ntfMain_MouseDoubleClick);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = GarriVio.Properties.Resources.leftbar;
            this.pictureBox1.InitialImage = GarriVio.Properties.Resources.leftbar;
            this.pictureBox1.Location = new System.Drawing.Point(-4, -3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(82, 406);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 14;
            this.pictureBox1.TabStop = false;
            // 
            // btnUpdata
            // 
            this.btnUpdata.Location = new System.Drawing.Point(422, 361);
            this.btnUpdata.Name = "btnUpdata";
            this.btnUpdata.Size = new System.Drawing.Size(75, 30);
            this.btnUpdata.TabIndex = 13;
            this.btnUpdata.Text = "上传数据";
            this.btnUpdata.UseVisualStyleBackColor = true;
            this.btnUpdata.Click += new System.EventHandler(this.btnUpdata_Click);
            // 
            // btnDowndata
            // 
            this.btnDowndata.Location = new System.Drawing.Point(341, 362);
            this.btnDowndata.Name = "btnDowndata";
            this.btnDowndata.Size = new System.Drawing.Size(75, 30);
            this.btnDowndata.TabIndex = 12;
            this.btnDowndata.Text = "下传资料";
            this.btnDowndata.UseVisualStyleBackColor = true;
            this.btnDowndata.Click += new System.EventHandler(this.btnDowndata_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label5.Location = new System.Drawing.Point(556, 5);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(95, 12);
            this.label5.TabIndex = 11;
            this.label5.Text = "版本：V20201211";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(501, 363);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(73, 30);
            this.button2.TabIndex = 10;
            this.button2.Text = "参数设置";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Visible = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(8, 243);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 12);
            this.label1.TabIndex = 9;
            this.label1.Text = "注：按F1可查看说明文档和常见问题处理";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(422, 361);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(73, 30);
            this.button1.TabIndex = 4;
            this.button1.Text = "重传";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnLog
            // 
            this.btnLog.Location = new System.Drawing.Point(84, 363);
            this.btnLog.Name = "btnLog";
            this.btnLog.Size = new System.Drawing.Size(67, 30);
            this.btnLog.TabIndex = 3;
            this.btnLog.Text = "系统日志";
            this.btnLog.UseVisualStyleBackColor = true;
            this.btnLog.Click += new System.EventHandler(this.btnLog_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(580, 363);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(73, 30);
            this.btnExit.TabIndex = 2;
            this.btnExit.Text = "退出";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(343, 363);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(73, 30);
            this.btnStop.TabIndex = 2;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(264, 362);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(73, 30);
            this.btnStart.TabIndex = 2;
            this.btnStart.Text = "启动";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(157, 363);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(101, 30);
            this.btnDown.TabIndex = 2;
            this.btnDown.Text = "同步基础资料";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTitle.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblTitle.Location = new System.Drawing.Point(85, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(129, 19);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "数据传输服务";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ckb1);
            this.groupBox1.Controls.Add(this.chkBarCut);
            this.groupBox1.Controls.Add(this.lblTip);
            this.groupBox1.Controls.Add(this.txbNum);
            this.groupBox1.Controls.Add(this.cmbTime);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.progressBar1);
            this.groupBox1.Controls.Add(this.lblStatus);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cmbStoreBranch);
            this.groupBox1.Controls.Add(this.cmbBranch);
            this.groupBox1.Location = new System.Drawing.Point(86, 31);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(567, 324);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // ckb1
            // 
            this.ckb1.AutoSize = true;
            this.ckb1.Location = new System.Drawing.Point(10, 138);
            this.ckb1.Name = "ckb1";
            this.ckb1.Size = new System.Drawing.Size(132, 16);
            this.ckb1.TabIndex = 10;
            this.ckb1.Text = "不下载进价到盘点机";
            this.ckb1.UseVisualStyleBackColor = true;
            this.ckb1.Visible = false;
            this.ckb1.CheckedChanged += new System.EventHandler(this.ckb1_CheckedChanged);
            // 
            // chkBarCut
            // 
            this.chkBarCut.AutoSize = true;
            this.chkBarCut.Location = new System.Drawing.Point(10, 113);
            this.chkBarCut.Name = "chkBarCut";
            this.chkBarCut.Size = new System.Drawing.Size(102, 16);
            this.chkBarCut.TabIndex = 7;
            this.chkBarCut.Text = "子码截掉后N位";
            this.chkBarCut.UseVisualStyleBackColor = true;
            this.chkBarCut.CheckedChanged += new System.EventHandler(this.chkBarCut_CheckedChanged);
            // 
            // lblTip
            // 
            this.lblTip.AutoSize = true;
            this.lblTip.Location = new System.Drawing.Point(155, 115);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new System.Drawing.Size(251, 12);
            this.lblTip.TabIndex = 9;
            this.lblTip.Text = "（截取长度：0-20位，默认为0，表示不截取）";
            // 
            // txbNum
            // 
            this.txbNum.Enabled = false;
            this.txbNum.Location = new System.Drawing.Point(114, 111);
            this.txbNum.Name = "txbNum";
            this.txbNum.Size = new System.Drawing.Size(34, 21);
            this.txbNum.TabIndex = 8;
            this.txbNum.Text = "0";
            this.txbNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txbNum.Enter += new System.EventHandler(this.txbNum_Enter);
            this.txbNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txbNum_KeyPress);
            // 
            // cmbTime
            // 
            this.cmbTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTime.FormattingEnabled = true;
            this.cmbTime.Items.AddRange(new object[] {
            "5",
            "10",
            "15",
            "20",
            "25",
            "30",
            "45",
            "60"});
            this.cmbTime.Location = new System.Drawing.Point(48, 70);
            this.cmbTime.Name = "cmbTime";
            this.cmbTime.Size = new System.Drawing.Size(55, 20);
            this.cmbTime.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 76);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(239, 12);
            this.label4.TabIndex = 5;
            this.label4.Text = "※每隔           分钟执行检查并处理数据";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(9, 297);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(442, 12);
            this.progressBar1.TabIndex = 4;
            this.progressBar1.Visible = false;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblStatus.Location = new System.Drawing.Point(7, 269);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(151, 15);
            this.lblStatus.TabIndex = 3;
            this.lblStatus.Text = "正在下载基础资料...";
            this.lblStatus.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(179, 33);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 1;
            this.label3.Text = "仓库：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 33);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "机构：";
            // 
            // cmbStoreBranch
            // 
            this.cmbStoreBranch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStoreBranch.FormattingEnabled = true;
            this.cmbStoreBranch.Location = new System.Drawing.Point(222, 28);
            this.cmbStoreBranch.Name = "cmbStoreBranch";
            this.cmbStoreBranch.Size = new System.Drawing.Size(121, 20);
            this.cmbStoreBranch.TabIndex = 0;
            this.cmbStoreBranch.SelectedIndexChanged += new System.EventHandler(this.cmbStoreBranch_SelectedIndexChanged);
            // 
            // cmbBranch
            // 
            this.cmbBranch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBranch.FormattingEnabled = true;
            this.cmbBranch.Location = new System.Drawing.Point(48, 28);
            this.cmbBranch.Name = "cmbBranch";
            this.cmbBranch.Size = new System.Drawing.Size(121, 20);
            this.cmbBranch.TabIndex = 0;
            this.cmbBranch.SelectedIndexChanged += new System.EventHandler(this.cmbBranch_SelectedIndexChanged);
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(664, 401);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnUpdata);
            this.Controls.Add(this.btnDowndata);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnLog);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.groupBox1);
            this.KeyPreview = true;
            this.Name = "FrmMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmMain_FormClosed);
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmMain_KeyDown);
            this.Resize += new System.EventHandler(this.FrmMain_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private GroupBox groupBox1;
        private Label lblTitle;
        private Button btnDown;
        private Button btnStart;
        private Button btnStop;
        private Button btnExit;
        private Label label3;
        private Label label2;
        private ComboBox cmbStoreBranch;
        private ComboBox cmbBranch;
        private Label lblStatus;
        private ProgressBar progressBar1;
        private Label label4;
        private ComboBox cmbTime;
        private Timer tmMainDeal;
        private NotifyIcon ntfMain;
        private Button btnLog;
        private TextBox txbNum;
        private Label lblTip;
        private Button button1;
        private Label label1;
        private Button button2;
        private Label label5;
        private Button btnDowndata;
        private Button btnUpdata;
        private PictureBox pictureBox1;
        private CheckBox chkBarCut;
        private CheckBox ckb1;
    }
}
