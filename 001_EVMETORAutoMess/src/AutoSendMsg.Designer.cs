namespace EVMETOR.AutoMess
{
    using System.Windows.Forms;

    public partial class AutoSendMsg : Form
    {
        /// <summary>
        /// groupBox1 and tabControl1 share identical bounds; hidden txtID sits under txtUser.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoSendMsg));
            this.lblShow = new System.Windows.Forms.Label();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label27 = new System.Windows.Forms.Label();
            this.txtIpAdderss = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbbAppName = new System.Windows.Forms.ComboBox();
            this.txtDbName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnTest = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.cbOnlySendWx = new System.Windows.Forms.CheckBox();
            this.rdoMessWX = new System.Windows.Forms.RadioButton();
            this.rdoMessage = new System.Windows.Forms.RadioButton();
            this.rdoWeixin = new System.Windows.Forms.RadioButton();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnSet = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label44 = new System.Windows.Forms.Label();
            this.txtvipbirthdaytime = new System.Windows.Forms.TextBox();
            this.label45 = new System.Windows.Forms.Label();
            this.cbxVipBirthday = new System.Windows.Forms.CheckBox();
            this.label42 = new System.Windows.Forms.Label();
            this.txtdaymsg = new System.Windows.Forms.TextBox();
            this.label43 = new System.Windows.Forms.Label();
            this.cbxclearmsg = new System.Windows.Forms.CheckBox();
            this.label24 = new System.Windows.Forms.Label();
            this.dtpendTitem = new System.Windows.Forms.DateTimePicker();
            this.label23 = new System.Windows.Forms.Label();
            this.dtpbeginTitem = new System.Windows.Forms.DateTimePicker();
            this.label22 = new System.Windows.Forms.Label();
            this.labelEx2 = new EVMETOR.BaseFW.UControl.LabelEx(this.components);
            this.labelEx1 = new EVMETOR.BaseFW.UControl.LabelEx(this.components);
            this.txtInterval = new System.Windows.Forms.TextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabStoreSetting = new System.Windows.Forms.TabPage();
            this.btnMarkingSend = new System.Windows.Forms.Button();
            this.tbMarkingSend = new System.Windows.Forms.TextBox();
            this.lblMarkingSend = new System.Windows.Forms.Label();
            this.cbxMarkingSend = new System.Windows.Forms.CheckBox();
            this.btnVipItemInstructions = new System.Windows.Forms.Button();
            this.txtVipItemInstructions = new System.Windows.Forms.TextBox();
            this.labVipItemInstructions = new System.Windows.Forms.Label();
            this.cbxVipItemInstructions = new System.Windows.Forms.CheckBox();
            this.labStoreSendSaleManClsMsg = new System.Windows.Forms.Label();
            this.cbxStoreSendSaleManClsMsg = new System.Windows.Forms.CheckBox();
            this.labStoreSendVipProMsg = new System.Windows.Forms.Label();
            this.cbxStoreSendVipProMsg = new System.Windows.Forms.CheckBox();
            this.btnStoreSendSaleManMsg = new System.Windows.Forms.Button();
            this.txtStoreSendSaleManMsg = new System.Windows.Forms.TextBox();
            this.labStoreSendSaleManMsg = new System.Windows.Forms.Label();
            this.cbxStoreSendSaleManMsg = new System.Windows.Forms.CheckBox();
            this.btnStoreSendVipMsg = new System.Windows.Forms.Button();
            this.txtStoreSendVipMsg = new System.Windows.Forms.TextBox();
            this.labStoreSendVipMsg = new System.Windows.Forms.Label();
            this.cbxStoreSendVipMsg = new System.Windows.Forms.CheckBox();
            this.tabAutoSetting = new System.Windows.Forms.TabPage();
            this.gbxAutoSetting = new System.Windows.Forms.GroupBox();
            this.label18 = new System.Windows.Forms.Label();
            this.lblID = new System.Windows.Forms.Label();
            this.picSetting = new System.Windows.Forms.PictureBox();
            this.txtID = new System.Windows.Forms.TextBox();
            this.lblMessName = new System.Windows.Forms.Label();
            this.txtMessName = new System.Windows.Forms.TextBox();
            this.txtPass = new System.Windows.Forms.TextBox();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.txtAddr = new System.Windows.Forms.TextBox();
            this.cbbSupplier = new System.Windows.Forms.ComboBox();
            this.lblPass = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.lblAddr = new System.Windows.Forms.Label();
            this.lblSupplierEx = new System.Windows.Forms.Label();
            this.tabVipSetting = new System.Windows.Forms.TabPage();
            this.gbxVipPrompt = new System.Windows.Forms.GroupBox();
            this.btnEdit6 = new System.Windows.Forms.Button();
            this.txtEdit6 = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txt6 = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.cbx6 = new System.Windows.Forms.CheckBox();
            this.gbxVipCare = new System.Windows.Forms.GroupBox();
            this.btnVipStoredExpireWarn = new System.Windows.Forms.Button();
            this.txtVipStoredExpireWarnContent = new System.Windows.Forms.TextBox();
            this.lblVipStoredExpireWarn2 = new System.Windows.Forms.Label();
            this.txtVipStoredExpireWarn = new System.Windows.Forms.TextBox();
            this.lblVipStoredExpireWarn1 = new System.Windows.Forms.Label();
            this.ckbVipStoredExpireWarn = new System.Windows.Forms.CheckBox();
            this.btnVipGrade = new System.Windows.Forms.Button();
            this.txtVipGrade = new System.Windows.Forms.TextBox();
            this.label41 = new System.Windows.Forms.Label();
            this.cbVipGrade = new System.Windows.Forms.CheckBox();
            this.label33 = new System.Windows.Forms.Label();
            this.btnEdit13 = new System.Windows.Forms.Button();
            this.txtEdit13 = new System.Windows.Forms.TextBox();
            this.txt13 = new System.Windows.Forms.TextBox();
            this.label34 = new System.Windows.Forms.Label();
            this.cbx13 = new System.Windows.Forms.CheckBox();
            this.btnfanli = new System.Windows.Forms.Button();
            this.txtfanli = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.cbx12 = new System.Windows.Forms.CheckBox();
            this.btnjicicz = new System.Windows.Forms.Button();
            this.txtjicicz = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.cbxjicicz = new System.Windows.Forms.CheckBox();
            this.btnRemainderIntegral = new System.Windows.Forms.Button();
            this.txtEditRemainderIntegral = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.txtRemainderIntegral = new System.Windows.Forms.TextBox();
            this.lbRemainderIntegral = new System.Windows.Forms.Label();
            this.cbxRemainderIntegral = new System.Windows.Forms.CheckBox();
            this.btnGiftGrant = new System.Windows.Forms.Button();
            this.tbGiftGrand = new System.Windows.Forms.TextBox();
            this.lblGiftGrant = new System.Windows.Forms.Label();
            this.cbx10 = new System.Windows.Forms.CheckBox();
            this.btnBabyBirthday = new System.Windows.Forms.Button();
            this.txtEditBabyBirthday = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.txtBabyBirthday = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.cbBabyBirthday = new System.Windows.Forms.CheckBox();
            this.btnNewCard = new System.Windows.Forms.Button();
            this.txtNewCard = new System.Windows.Forms.TextBox();
            this.lblNewCard = new System.Windows.Forms.Label();
            this.chbNewCard = new System.Windows.Forms.CheckBox();
            this.btnEdit5 = new System.Windows.Forms.Button();
            this.txtEdit5 = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.cbx5 = new System.Windows.Forms.CheckBox();
            this.btnEdit4 = new System.Windows.Forms.Button();
            this.txtEdit4 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txt4 = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cbx4 = new System.Windows.Forms.CheckBox();
            this.btnEdit3 = new System.Windows.Forms.Button();
            this.txtEdit3 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txt3 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cbx3 = new System.Windows.Forms.CheckBox();
            this.gbxVipConsumption = new System.Windows.Forms.GroupBox();
            this.btnqh = new System.Windows.Forms.Button();
            this.txtqh = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.cbxqh = new System.Windows.Forms.CheckBox();
            this.btnth = new System.Windows.Forms.Button();
            this.txtth = new System.Windows.Forms.TextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.cbxth = new System.Windows.Forms.CheckBox();
            this.btnjc = new System.Windows.Forms.Button();
            this.txtjc = new System.Windows.Forms.TextBox();
            this.label35 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.cbxjc = new System.Windows.Forms.CheckBox();
            this.btnjici = new System.Windows.Forms.Button();
            this.txtjici1 = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.txtjici = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.cbxjici = new System.Windows.Forms.CheckBox();
            this.btnGift = new System.Windows.Forms.Button();
            this.txtGift = new System.Windows.Forms.TextBox();
            this.lblGift = new System.Windows.Forms.Label();
            this.chbGift = new System.Windows.Forms.CheckBox();
            this.btnEdit2 = new System.Windows.Forms.Button();
            this.txtEdit2 = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.cbx2 = new System.Windows.Forms.CheckBox();
            this.btnEdit1 = new System.Windows.Forms.Button();
            this.txtEdit1 = new System.Windows.Forms.TextBox();
            this.txt1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbx1 = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tabSysSetting = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.txtNoteContent = new System.Windows.Forms.TextBox();
            this.txtNotePhone = new System.Windows.Forms.TextBox();
            this.txtNoteTitle = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.gbxDecisionMaker = new System.Windows.Forms.GroupBox();
            this.IsSendDetailMessageToDecisionMaker = new System.Windows.Forms.CheckBox();
            this.ckbDesFlag = new System.Windows.Forms.CheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.dtpTime = new System.Windows.Forms.DateTimePicker();
            this.txtMoblie = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.cbx7 = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabStoreSetting.SuspendLayout();
            this.tabAutoSetting.SuspendLayout();
            this.gbxAutoSetting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSetting)).BeginInit();
            this.tabVipSetting.SuspendLayout();
            this.gbxVipPrompt.SuspendLayout();
            this.gbxVipCare.SuspendLayout();
            this.gbxVipConsumption.SuspendLayout();
            this.tabSysSetting.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.gbxDecisionMaker.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblShow
            // 
            this.lblShow.AutoSize = true;
            this.lblShow.Location = new System.Drawing.Point(15, 48);
            this.lblShow.Name = "lblShow";
            this.lblShow.Size = new System.Drawing.Size(0, 12);
            this.lblShow.TabIndex = 0;
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "短信自动发送系统";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.DoubleClick += notifyIcon1_doubleClick;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox5);
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Controls.Add(this.btnCancel);
            this.groupBox1.Controls.Add(this.btnSave);
            this.groupBox1.Controls.Add(this.btnTest);
            this.groupBox1.Controls.Add(this.groupBox4);
            this.groupBox1.Location = new System.Drawing.Point(3, 14);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(665, 660);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label27);
            this.groupBox5.Controls.Add(this.txtIpAdderss);
            this.groupBox5.Controls.Add(this.label3);
            this.groupBox5.Controls.Add(this.comboBox1);
            this.groupBox5.Controls.Add(this.label2);
            this.groupBox5.Controls.Add(this.cbbAppName);
            this.groupBox5.Controls.Add(this.txtDbName);
            this.groupBox5.Controls.Add(this.label4);
            this.groupBox5.Location = new System.Drawing.Point(144, 119);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(377, 165);
            this.groupBox5.TabIndex = 12;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "数据库连接";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(22, 134);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(65, 12);
            this.label27.TabIndex = 13;
            this.label27.Text = "客户名称：";
            this.label27.Visible = false;
            // 
            // txtIpAdderss
            // 
            this.txtIpAdderss.Location = new System.Drawing.Point(91, 63);
            this.txtIpAdderss.Name = "txtIpAdderss";
            this.txtIpAdderss.Size = new System.Drawing.Size(248, 21);
            this.txtIpAdderss.TabIndex = 1;
            this.txtIpAdderss.Text = "127.0.0.1";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 66);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "服务器名称：";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(91, 131);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(248, 20);
            this.comboBox1.TabIndex = 11;
            this.comboBox1.Visible = false;
            this.comboBox1.SelectedIndexChanged += comboBox1_SelectedIndexChanged;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 101);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "数据库名称：";
            // 
            // cbbAppName
            // 
            this.cbbAppName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbAppName.FormattingEnabled = true;
            this.cbbAppName.Location = new System.Drawing.Point(91, 29);
            this.cbbAppName.Name = "cbbAppName";
            this.cbbAppName.Size = new System.Drawing.Size(248, 20);
            this.cbbAppName.TabIndex = 7;
            this.cbbAppName.SelectedIndexChanged += cbbAppName_SelectedIndexChanged;
            // 
            // txtDbName
            // 
            this.txtDbName.Location = new System.Drawing.Point(91, 98);
            this.txtDbName.Name = "txtDbName";
            this.txtDbName.Size = new System.Drawing.Size(248, 21);
            this.txtDbName.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(24, 33);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "行业系统：";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.ForeColor = System.Drawing.Color.Gray;
            this.label17.Location = new System.Drawing.Point(298, 398);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(65, 12);
            this.label17.TabIndex = 8;
            this.label17.Text = "云商微信通";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(383, 340);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "退出";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += btnCancel_Click_1;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(295, 340);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += btnSave_Click;
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(207, 340);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(75, 23);
            this.btnTest.TabIndex = 3;
            this.btnTest.Text = "连接/测试";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += btnTest_Click_1;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.cbOnlySendWx);
            this.groupBox4.Controls.Add(this.rdoMessWX);
            this.groupBox4.Controls.Add(this.rdoMessage);
            this.groupBox4.Controls.Add(this.rdoWeixin);
            this.groupBox4.ForeColor = System.Drawing.Color.Black;
            this.groupBox4.Location = new System.Drawing.Point(144, 36);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(377, 72);
            this.groupBox4.TabIndex = 11;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "会员消息推送方式";
            // 
            // cbOnlySendWx
            // 
            this.cbOnlySendWx.AutoSize = true;
            this.cbOnlySendWx.Location = new System.Drawing.Point(182, 49);
            this.cbOnlySendWx.Name = "cbOnlySendWx";
            this.cbOnlySendWx.Size = new System.Drawing.Size(180, 16);
            this.cbOnlySendWx.TabIndex = 12;
            this.cbOnlySendWx.Text = "已绑定微信会员，只发送微信";
            this.cbOnlySendWx.UseVisualStyleBackColor = true;
            this.cbOnlySendWx.Visible = false;
            // 
            // rdoMessWX
            // 
            this.rdoMessWX.AutoSize = true;
            this.rdoMessWX.Location = new System.Drawing.Point(261, 27);
            this.rdoMessWX.Name = "rdoMessWX";
            this.rdoMessWX.Size = new System.Drawing.Size(101, 16);
            this.rdoMessWX.TabIndex = 11;
            this.rdoMessWX.Text = "短信+微信推送";
            this.rdoMessWX.UseVisualStyleBackColor = true;
            this.rdoMessWX.CheckedChanged += rdoMessWX_CheckedChanged;
            // 
            // rdoMessage
            // 
            this.rdoMessage.AutoSize = true;
            this.rdoMessage.Location = new System.Drawing.Point(16, 27);
            this.rdoMessage.Name = "rdoMessage";
            this.rdoMessage.Size = new System.Drawing.Size(71, 16);
            this.rdoMessage.TabIndex = 9;
            this.rdoMessage.Text = "短信推送";
            this.rdoMessage.UseVisualStyleBackColor = true;
            // 
            // rdoWeixin
            // 
            this.rdoWeixin.AutoSize = true;
            this.rdoWeixin.Location = new System.Drawing.Point(141, 27);
            this.rdoWeixin.Name = "rdoWeixin";
            this.rdoWeixin.Size = new System.Drawing.Size(71, 16);
            this.rdoWeixin.TabIndex = 10;
            this.rdoWeixin.Text = "微信推送";
            this.rdoWeixin.UseVisualStyleBackColor = true;
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(566, 682);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 7;
            this.btnExit.Text = "退出";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += btnExit_Click;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(467, 682);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "保存";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += btnOK_Click;
            // 
            // btnSet
            // 
            this.btnSet.Location = new System.Drawing.Point(369, 682);
            this.btnSet.Name = "btnSet";
            this.btnSet.Size = new System.Drawing.Size(75, 23);
            this.btnSet.TabIndex = 9;
            this.btnSet.Text = "设置";
            this.btnSet.UseVisualStyleBackColor = true;
            this.btnSet.Click += btnSet_Click;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label44);
            this.groupBox2.Controls.Add(this.txtvipbirthdaytime);
            this.groupBox2.Controls.Add(this.label45);
            this.groupBox2.Controls.Add(this.cbxVipBirthday);
            this.groupBox2.Controls.Add(this.label42);
            this.groupBox2.Controls.Add(this.txtdaymsg);
            this.groupBox2.Controls.Add(this.label43);
            this.groupBox2.Controls.Add(this.cbxclearmsg);
            this.groupBox2.Controls.Add(this.label24);
            this.groupBox2.Controls.Add(this.dtpendTitem);
            this.groupBox2.Controls.Add(this.label23);
            this.groupBox2.Controls.Add(this.dtpbeginTitem);
            this.groupBox2.Controls.Add(this.label22);
            this.groupBox2.Controls.Add(this.labelEx2);
            this.groupBox2.Controls.Add(this.labelEx1);
            this.groupBox2.Controls.Add(this.txtInterval);
            this.groupBox2.Location = new System.Drawing.Point(12, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(616, 177);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "发送时间间隔设置";
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(251, 150);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(113, 12);
            this.label44.TabIndex = 74;
            this.label44.Text = "单位小时，24小时制";
            // 
            // txtvipbirthdaytime
            // 
            this.txtvipbirthdaytime.Location = new System.Drawing.Point(201, 146);
            this.txtvipbirthdaytime.Name = "txtvipbirthdaytime";
            this.txtvipbirthdaytime.Size = new System.Drawing.Size(46, 21);
            this.txtvipbirthdaytime.TabIndex = 73;
            this.txtvipbirthdaytime.Text = "0";
            this.txtvipbirthdaytime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(39, 150);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(161, 12);
            this.label45.TabIndex = 72;
            this.label45.Text = "会员生日信息发送开始时间：";
            // 
            // cbxVipBirthday
            // 
            this.cbxVipBirthday.AutoSize = true;
            this.cbxVipBirthday.Location = new System.Drawing.Point(20, 149);
            this.cbxVipBirthday.Name = "cbxVipBirthday";
            this.cbxVipBirthday.Size = new System.Drawing.Size(15, 14);
            this.cbxVipBirthday.TabIndex = 71;
            this.cbxVipBirthday.UseVisualStyleBackColor = true;
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(147, 117);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(329, 12);
            this.label42.TabIndex = 70;
            this.label42.Text = "天前已发送成功的短信记录，和15天前未发送成功的短信记录";
            // 
            // txtdaymsg
            // 
            this.txtdaymsg.Location = new System.Drawing.Point(95, 114);
            this.txtdaymsg.Name = "txtdaymsg";
            this.txtdaymsg.Size = new System.Drawing.Size(46, 21);
            this.txtdaymsg.TabIndex = 69;
            this.txtdaymsg.Text = "3";
            this.txtdaymsg.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(40, 117);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(53, 12);
            this.label43.TabIndex = 68;
            this.label43.Text = "定时清除";
            // 
            // cbxclearmsg
            // 
            this.cbxclearmsg.AutoSize = true;
            this.cbxclearmsg.Location = new System.Drawing.Point(20, 115);
            this.cbxclearmsg.Name = "cbxclearmsg";
            this.cbxclearmsg.Size = new System.Drawing.Size(15, 14);
            this.cbxclearmsg.TabIndex = 67;
            this.cbxclearmsg.UseVisualStyleBackColor = true;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.ForeColor = System.Drawing.Color.Red;
            this.label24.Location = new System.Drawing.Point(1, 84);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(617, 12);
            this.label24.TabIndex = 15;
            this.label24.Text = "消费短信发送时间段只对以下短信发送有效：1、会员买单后消费大于X元；2、储值卡会员消费；3、会员充值消费；";
            // 
            // dtpendTitem
            // 
            this.dtpendTitem.CustomFormat = "HH:mm";
            this.dtpendTitem.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpendTitem.Location = new System.Drawing.Point(316, 56);
            this.dtpendTitem.Name = "dtpendTitem";
            this.dtpendTitem.ShowUpDown = true;
            this.dtpendTitem.Size = new System.Drawing.Size(133, 21);
            this.dtpendTitem.TabIndex = 14;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(293, 62);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(17, 12);
            this.label23.TabIndex = 13;
            this.label23.Text = "至";
            // 
            // dtpbeginTitem
            // 
            this.dtpbeginTitem.CustomFormat = "HH:mm";
            this.dtpbeginTitem.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpbeginTitem.Location = new System.Drawing.Point(154, 56);
            this.dtpbeginTitem.Name = "dtpbeginTitem";
            this.dtpbeginTitem.ShowUpDown = true;
            this.dtpbeginTitem.Size = new System.Drawing.Size(133, 21);
            this.dtpbeginTitem.TabIndex = 12;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(29, 62);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(125, 12);
            this.label22.TabIndex = 11;
            this.label22.Text = "消费短信发送时间段：";
            // 
            // labelEx2
            // 
            this.labelEx2.AutoSize = true;
            this.labelEx2.Location = new System.Drawing.Point(212, 32);
            this.labelEx2.Name = "labelEx2";
            this.labelEx2.Size = new System.Drawing.Size(107, 12);
            this.labelEx2.TabIndex = 10;
            this.labelEx2.Text = "分钟（建议5分钟）";
            // 
            // labelEx1
            // 
            this.labelEx1.AutoSize = true;
            this.labelEx1.Location = new System.Drawing.Point(17, 32);
            this.labelEx1.Name = "labelEx1";
            this.labelEx1.Size = new System.Drawing.Size(137, 12);
            this.labelEx1.TabIndex = 9;
            this.labelEx1.Text = "短信自动发送时间间隔：";
            // 
            // txtInterval
            // 
            this.txtInterval.Location = new System.Drawing.Point(154, 28);
            this.txtInterval.MaxLength = 4;
            this.txtInterval.Name = "txtInterval";
            this.txtInterval.Size = new System.Drawing.Size(52, 21);
            this.txtInterval.TabIndex = 8;
            this.txtInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtInterval.KeyPress += txtInterval_KeyPress;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabStoreSetting);
            this.tabControl1.Controls.Add(this.tabAutoSetting);
            this.tabControl1.Controls.Add(this.tabVipSetting);
            this.tabControl1.Controls.Add(this.tabSysSetting);
            this.tabControl1.Location = new System.Drawing.Point(3, 14);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(665, 660);
            this.tabControl1.TabIndex = 8;
            // 
            // tabStoreSetting
            // 
            this.tabStoreSetting.Controls.Add(this.btnMarkingSend);
            this.tabStoreSetting.Controls.Add(this.tbMarkingSend);
            this.tabStoreSetting.Controls.Add(this.lblMarkingSend);
            this.tabStoreSetting.Controls.Add(this.cbxMarkingSend);
            this.tabStoreSetting.Controls.Add(this.btnVipItemInstructions);
            this.tabStoreSetting.Controls.Add(this.txtVipItemInstructions);
            this.tabStoreSetting.Controls.Add(this.labVipItemInstructions);
            this.tabStoreSetting.Controls.Add(this.cbxVipItemInstructions);
            this.tabStoreSetting.Controls.Add(this.labStoreSendSaleManClsMsg);
            this.tabStoreSetting.Controls.Add(this.cbxStoreSendSaleManClsMsg);
            this.tabStoreSetting.Controls.Add(this.labStoreSendVipProMsg);
            this.tabStoreSetting.Controls.Add(this.cbxStoreSendVipProMsg);
            this.tabStoreSetting.Controls.Add(this.btnStoreSendSaleManMsg);
            this.tabStoreSetting.Controls.Add(this.txtStoreSendSaleManMsg);
            this.tabStoreSetting.Controls.Add(this.labStoreSendSaleManMsg);
            this.tabStoreSetting.Controls.Add(this.cbxStoreSendSaleManMsg);
            this.tabStoreSetting.Controls.Add(this.btnStoreSendVipMsg);
            this.tabStoreSetting.Controls.Add(this.txtStoreSendVipMsg);
            this.tabStoreSetting.Controls.Add(this.labStoreSendVipMsg);
            this.tabStoreSetting.Controls.Add(this.cbxStoreSendVipMsg);
            this.tabStoreSetting.Location = new System.Drawing.Point(4, 22);
            this.tabStoreSetting.Name = "tabStoreSetting";
            this.tabStoreSetting.Padding = new System.Windows.Forms.Padding(3);
            this.tabStoreSetting.Size = new System.Drawing.Size(657, 634);
            this.tabStoreSetting.TabIndex = 3;
            this.tabStoreSetting.Text = "智慧门店与营销";
            this.tabStoreSetting.UseVisualStyleBackColor = true;
            // 
            // btnMarkingSend
            // 
            this.btnMarkingSend.Location = new System.Drawing.Point(574, 146);
            this.btnMarkingSend.Name = "btnMarkingSend";
            this.btnMarkingSend.Size = new System.Drawing.Size(57, 23);
            this.btnMarkingSend.TabIndex = 59;
            this.btnMarkingSend.Text = "常用语";
            this.btnMarkingSend.UseVisualStyleBackColor = true;
            this.btnMarkingSend.Click += btnMarkingSend_Click;
            // 
            // tbMarkingSend
            // 
            this.tbMarkingSend.Location = new System.Drawing.Point(367, 148);
            this.tbMarkingSend.Name = "tbMarkingSend";
            this.tbMarkingSend.Size = new System.Drawing.Size(200, 21);
            this.tbMarkingSend.TabIndex = 58;
            // 
            // lblMarkingSend
            // 
            this.lblMarkingSend.AutoSize = true;
            this.lblMarkingSend.Location = new System.Drawing.Point(39, 149);
            this.lblMarkingSend.Name = "lblMarkingSend";
            this.lblMarkingSend.Size = new System.Drawing.Size(161, 12);
            this.lblMarkingSend.TabIndex = 57;
            this.lblMarkingSend.Text = "营销赠送金额、积分发送提醒";
            // 
            // cbxMarkingSend
            // 
            this.cbxMarkingSend.AutoSize = true;
            this.cbxMarkingSend.Location = new System.Drawing.Point(15, 149);
            this.cbxMarkingSend.Name = "cbxMarkingSend";
            this.cbxMarkingSend.Size = new System.Drawing.Size(15, 14);
            this.cbxMarkingSend.TabIndex = 56;
            this.cbxMarkingSend.UseVisualStyleBackColor = true;
            // 
            // btnVipItemInstructions
            // 
            this.btnVipItemInstructions.Location = new System.Drawing.Point(574, 121);
            this.btnVipItemInstructions.Name = "btnVipItemInstructions";
            this.btnVipItemInstructions.Size = new System.Drawing.Size(57, 23);
            this.btnVipItemInstructions.TabIndex = 47;
            this.btnVipItemInstructions.Text = "常用语";
            this.btnVipItemInstructions.UseVisualStyleBackColor = true;
            this.btnVipItemInstructions.Click += btnVipItemInstructions_Click;
            // 
            // txtVipItemInstructions
            // 
            this.txtVipItemInstructions.Location = new System.Drawing.Point(366, 123);
            this.txtVipItemInstructions.Name = "txtVipItemInstructions";
            this.txtVipItemInstructions.Size = new System.Drawing.Size(200, 21);
            this.txtVipItemInstructions.TabIndex = 46;
            // 
            // labVipItemInstructions
            // 
            this.labVipItemInstructions.Location = new System.Drawing.Point(39, 124);
            this.labVipItemInstructions.Name = "labVipItemInstructions";
            this.labVipItemInstructions.Size = new System.Drawing.Size(303, 20);
            this.labVipItemInstructions.TabIndex = 48;
            this.labVipItemInstructions.Text = "会员买单后自动发送商品使用说明短信提醒";
            // 
            // cbxVipItemInstructions
            // 
            this.cbxVipItemInstructions.AutoSize = true;
            this.cbxVipItemInstructions.Location = new System.Drawing.Point(15, 124);
            this.cbxVipItemInstructions.Name = "cbxVipItemInstructions";
            this.cbxVipItemInstructions.Size = new System.Drawing.Size(15, 14);
            this.cbxVipItemInstructions.TabIndex = 44;
            this.cbxVipItemInstructions.UseVisualStyleBackColor = true;
            // 
            // labStoreSendSaleManClsMsg
            // 
            this.labStoreSendSaleManClsMsg.AutoSize = true;
            this.labStoreSendSaleManClsMsg.Location = new System.Drawing.Point(39, 100);
            this.labStoreSendSaleManClsMsg.Name = "labStoreSendSaleManClsMsg";
            this.labStoreSendSaleManClsMsg.Size = new System.Drawing.Size(317, 12);
            this.labStoreSendSaleManClsMsg.TabIndex = 43;
            this.labStoreSendSaleManClsMsg.Text = "会员进店，给会员所属营销员发送会员经常购买的类别信息";
            // 
            // cbxStoreSendSaleManClsMsg
            // 
            this.cbxStoreSendSaleManClsMsg.AutoSize = true;
            this.cbxStoreSendSaleManClsMsg.Location = new System.Drawing.Point(15, 99);
            this.cbxStoreSendSaleManClsMsg.Name = "cbxStoreSendSaleManClsMsg";
            this.cbxStoreSendSaleManClsMsg.Size = new System.Drawing.Size(15, 14);
            this.cbxStoreSendSaleManClsMsg.TabIndex = 42;
            this.cbxStoreSendSaleManClsMsg.UseVisualStyleBackColor = true;
            // 
            // labStoreSendVipProMsg
            // 
            this.labStoreSendVipProMsg.AutoSize = true;
            this.labStoreSendVipProMsg.Location = new System.Drawing.Point(39, 44);
            this.labStoreSendVipProMsg.Name = "labStoreSendVipProMsg";
            this.labStoreSendVipProMsg.Size = new System.Drawing.Size(221, 12);
            this.labStoreSendVipProMsg.TabIndex = 40;
            this.labStoreSendVipProMsg.Text = "会员进店，发送会员常购商品的优惠信息";
            // 
            // cbxStoreSendVipProMsg
            // 
            this.cbxStoreSendVipProMsg.AutoSize = true;
            this.cbxStoreSendVipProMsg.Location = new System.Drawing.Point(15, 43);
            this.cbxStoreSendVipProMsg.Name = "cbxStoreSendVipProMsg";
            this.cbxStoreSendVipProMsg.Size = new System.Drawing.Size(15, 14);
            this.cbxStoreSendVipProMsg.TabIndex = 39;
            this.cbxStoreSendVipProMsg.UseVisualStyleBackColor = true;
            // 
            // btnStoreSendSaleManMsg
            // 
            this.btnStoreSendSaleManMsg.Location = new System.Drawing.Point(572, 67);
            this.btnStoreSendSaleManMsg.Name = "btnStoreSendSaleManMsg";
            this.btnStoreSendSaleManMsg.Size = new System.Drawing.Size(57, 23);
            this.btnStoreSendSaleManMsg.TabIndex = 38;
            this.btnStoreSendSaleManMsg.Text = "常用语";
            this.btnStoreSendSaleManMsg.UseVisualStyleBackColor = true;
            this.btnStoreSendSaleManMsg.Click += btnStoreSendSaleManMsg_Click;
            // 
            // txtStoreSendSaleManMsg
            // 
            this.txtStoreSendSaleManMsg.Location = new System.Drawing.Point(366, 68);
            this.txtStoreSendSaleManMsg.Name = "txtStoreSendSaleManMsg";
            this.txtStoreSendSaleManMsg.Size = new System.Drawing.Size(200, 21);
            this.txtStoreSendSaleManMsg.TabIndex = 37;
            // 
            // labStoreSendSaleManMsg
            // 
            this.labStoreSendSaleManMsg.AutoSize = true;
            this.labStoreSendSaleManMsg.Location = new System.Drawing.Point(39, 73);
            this.labStoreSendSaleManMsg.Name = "labStoreSendSaleManMsg";
            this.labStoreSendSaleManMsg.Size = new System.Drawing.Size(209, 12);
            this.labStoreSendSaleManMsg.TabIndex = 36;
            this.labStoreSendSaleManMsg.Text = "会员进店，给会员所属营销员发送消息";
            // 
            // cbxStoreSendSaleManMsg
            // 
            this.cbxStoreSendSaleManMsg.AutoSize = true;
            this.cbxStoreSendSaleManMsg.Location = new System.Drawing.Point(15, 72);
            this.cbxStoreSendSaleManMsg.Name = "cbxStoreSendSaleManMsg";
            this.cbxStoreSendSaleManMsg.Size = new System.Drawing.Size(15, 14);
            this.cbxStoreSendSaleManMsg.TabIndex = 35;
            this.cbxStoreSendSaleManMsg.UseVisualStyleBackColor = true;
            // 
            // btnStoreSendVipMsg
            // 
            this.btnStoreSendVipMsg.Location = new System.Drawing.Point(572, 11);
            this.btnStoreSendVipMsg.Name = "btnStoreSendVipMsg";
            this.btnStoreSendVipMsg.Size = new System.Drawing.Size(57, 23);
            this.btnStoreSendVipMsg.TabIndex = 34;
            this.btnStoreSendVipMsg.Text = "常用语";
            this.btnStoreSendVipMsg.UseVisualStyleBackColor = true;
            this.btnStoreSendVipMsg.Click += btnStoreSendVipMsg_Click;
            // 
            // txtStoreSendVipMsg
            // 
            this.txtStoreSendVipMsg.Location = new System.Drawing.Point(366, 12);
            this.txtStoreSendVipMsg.Name = "txtStoreSendVipMsg";
            this.txtStoreSendVipMsg.Size = new System.Drawing.Size(200, 21);
            this.txtStoreSendVipMsg.TabIndex = 33;
            // 
            // labStoreSendVipMsg
            // 
            this.labStoreSendVipMsg.AutoSize = true;
            this.labStoreSendVipMsg.Location = new System.Drawing.Point(39, 17);
            this.labStoreSendVipMsg.Name = "labStoreSendVipMsg";
            this.labStoreSendVipMsg.Size = new System.Drawing.Size(149, 12);
            this.labStoreSendVipMsg.TabIndex = 32;
            this.labStoreSendVipMsg.Text = "会员进店，给会员发送信息";
            // 
            // cbxStoreSendVipMsg
            // 
            this.cbxStoreSendVipMsg.AutoSize = true;
            this.cbxStoreSendVipMsg.Location = new System.Drawing.Point(15, 16);
            this.cbxStoreSendVipMsg.Name = "cbxStoreSendVipMsg";
            this.cbxStoreSendVipMsg.Size = new System.Drawing.Size(15, 14);
            this.cbxStoreSendVipMsg.TabIndex = 31;
            this.cbxStoreSendVipMsg.UseVisualStyleBackColor = true;
            // 
            // tabAutoSetting
            // 
            this.tabAutoSetting.Controls.Add(this.groupBox2);
            this.tabAutoSetting.Controls.Add(this.gbxAutoSetting);
            this.tabAutoSetting.Location = new System.Drawing.Point(4, 22);
            this.tabAutoSetting.Name = "tabAutoSetting";
            this.tabAutoSetting.Size = new System.Drawing.Size(657, 634);
            this.tabAutoSetting.TabIndex = 2;
            this.tabAutoSetting.Text = "自动发送参数设置";
            this.tabAutoSetting.UseVisualStyleBackColor = true;
            // 
            // gbxAutoSetting
            // 
            this.gbxAutoSetting.Controls.Add(this.label18);
            this.gbxAutoSetting.Controls.Add(this.lblID);
            this.gbxAutoSetting.Controls.Add(this.picSetting);
            this.gbxAutoSetting.Controls.Add(this.txtID);
            this.gbxAutoSetting.Controls.Add(this.lblMessName);
            this.gbxAutoSetting.Controls.Add(this.txtMessName);
            this.gbxAutoSetting.Controls.Add(this.txtPass);
            this.gbxAutoSetting.Controls.Add(this.txtUser);
            this.gbxAutoSetting.Controls.Add(this.txtAddr);
            this.gbxAutoSetting.Controls.Add(this.cbbSupplier);
            this.gbxAutoSetting.Controls.Add(this.lblPass);
            this.gbxAutoSetting.Controls.Add(this.lblUser);
            this.gbxAutoSetting.Controls.Add(this.lblAddr);
            this.gbxAutoSetting.Controls.Add(this.lblSupplierEx);
            this.gbxAutoSetting.Location = new System.Drawing.Point(12, 202);
            this.gbxAutoSetting.Name = "gbxAutoSetting";
            this.gbxAutoSetting.Size = new System.Drawing.Size(616, 211);
            this.gbxAutoSetting.TabIndex = 8;
            this.gbxAutoSetting.TabStop = false;
            this.gbxAutoSetting.Text = "连接参数设置";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(520, 185);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(89, 12);
            this.label18.TabIndex = 12;
            this.label18.Text = "更改数据库连接";
            // 
            // lblID
            // 
            this.lblID.AutoSize = true;
            this.lblID.Location = new System.Drawing.Point(89, 79);
            this.lblID.Name = "lblID";
            this.lblID.Size = new System.Drawing.Size(59, 12);
            this.lblID.TabIndex = 11;
            this.lblID.Text = "机 构 ID:";
            this.lblID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblID.Visible = false;
            // 
            // picSetting
            // 
            this.picSetting.Cursor = System.Windows.Forms.Cursors.Hand;

            this.picSetting.Image = ((System.Drawing.Image)(resources.GetObject("picSetting.Image")));
            this.picSetting.InitialImage = ((System.Drawing.Image)(resources.GetObject("picSetting.InitialImage")));
            this.picSetting.Location = new System.Drawing.Point(503, 182);
            this.picSetting.Name = "picSetting";
            this.picSetting.Size = new System.Drawing.Size(16, 16);
            this.picSetting.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picSetting.TabIndex = 11;
            this.picSetting.TabStop = false;
            this.picSetting.Click += picSetting_Click;
            // 
            // txtID
            // 
            this.txtID.Location = new System.Drawing.Point(154, 76);
            this.txtID.Name = "txtID";
            this.txtID.Size = new System.Drawing.Size(338, 21);
            this.txtID.TabIndex = 10;
            this.txtID.Visible = false;
            // 
            // lblMessName
            // 
            this.lblMessName.AutoSize = true;
            this.lblMessName.Location = new System.Drawing.Point(89, 133);
            this.lblMessName.Name = "lblMessName";
            this.lblMessName.Size = new System.Drawing.Size(59, 12);
            this.lblMessName.TabIndex = 9;
            this.lblMessName.Text = "短信落款:";
            this.lblMessName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtMessName
            // 
            this.txtMessName.Location = new System.Drawing.Point(154, 130);
            this.txtMessName.Name = "txtMessName";
            this.txtMessName.Size = new System.Drawing.Size(338, 21);
            this.txtMessName.TabIndex = 8;
            // 
            // txtPass
            // 
            this.txtPass.Location = new System.Drawing.Point(154, 103);
            this.txtPass.Name = "txtPass";
            this.txtPass.Size = new System.Drawing.Size(338, 21);
            this.txtPass.TabIndex = 7;
            this.txtPass.UseSystemPasswordChar = true;
            // 
            // txtUser
            // 
            this.txtUser.Location = new System.Drawing.Point(154, 76);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(338, 21);
            this.txtUser.TabIndex = 6;
            // 
            // txtAddr
            // 
            this.txtAddr.Enabled = false;
            this.txtAddr.Location = new System.Drawing.Point(154, 51);
            this.txtAddr.Name = "txtAddr";
            this.txtAddr.Size = new System.Drawing.Size(338, 21);
            this.txtAddr.TabIndex = 5;
            // 
            // cbbSupplier
            // 
            this.cbbSupplier.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbSupplier.FormattingEnabled = true;
            this.cbbSupplier.Items.AddRange(new object[] {"吉信通", "NONE"});
            this.cbbSupplier.Location = new System.Drawing.Point(154, 26);
            this.cbbSupplier.Name = "cbbSupplier";
            this.cbbSupplier.Size = new System.Drawing.Size(338, 20);
            this.cbbSupplier.TabIndex = 4;
            this.cbbSupplier.SelectedIndexChanged += cbbSupplier_SelectedIndexChanged;
            // 
            // lblPass
            // 
            this.lblPass.AutoSize = true;
            this.lblPass.Location = new System.Drawing.Point(89, 106);
            this.lblPass.Name = "lblPass";
            this.lblPass.Size = new System.Drawing.Size(59, 12);
            this.lblPass.TabIndex = 3;
            this.lblPass.Text = "登录密码:";
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.Location = new System.Drawing.Point(89, 79);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(59, 12);
            this.lblUser.TabIndex = 2;
            this.lblUser.Text = "登录用户:";
            // 
            // lblAddr
            // 
            this.lblAddr.AutoSize = true;
            this.lblAddr.Location = new System.Drawing.Point(65, 54);
            this.lblAddr.Name = "lblAddr";
            this.lblAddr.Size = new System.Drawing.Size(83, 12);
            this.lblAddr.TabIndex = 1;
            this.lblAddr.Text = "连接网址参数:";
            // 
            // lblSupplierEx
            // 
            this.lblSupplierEx.AutoSize = true;
            this.lblSupplierEx.Location = new System.Drawing.Point(29, 29);
            this.lblSupplierEx.Name = "lblSupplierEx";
            this.lblSupplierEx.Size = new System.Drawing.Size(119, 12);
            this.lblSupplierEx.TabIndex = 0;
            this.lblSupplierEx.Text = "推荐 → 短信供应商:";
            // 
            // tabVipSetting
            // 
            this.tabVipSetting.Controls.Add(this.gbxVipPrompt);
            this.tabVipSetting.Controls.Add(this.gbxVipCare);
            this.tabVipSetting.Controls.Add(this.gbxVipConsumption);
            this.tabVipSetting.Location = new System.Drawing.Point(4, 22);
            this.tabVipSetting.Name = "tabVipSetting";
            this.tabVipSetting.Padding = new System.Windows.Forms.Padding(3);
            this.tabVipSetting.Size = new System.Drawing.Size(657, 634);
            this.tabVipSetting.TabIndex = 0;
            this.tabVipSetting.Text = "会员自动发送设置";
            this.tabVipSetting.UseVisualStyleBackColor = true;
            // 
            // gbxVipPrompt
            // 
            this.gbxVipPrompt.Controls.Add(this.btnEdit6);
            this.gbxVipPrompt.Controls.Add(this.txtEdit6);
            this.gbxVipPrompt.Controls.Add(this.label10);
            this.gbxVipPrompt.Controls.Add(this.txt6);
            this.gbxVipPrompt.Controls.Add(this.label11);
            this.gbxVipPrompt.Controls.Add(this.cbx6);
            this.gbxVipPrompt.Location = new System.Drawing.Point(10, 578);
            this.gbxVipPrompt.Name = "gbxVipPrompt";
            this.gbxVipPrompt.Size = new System.Drawing.Size(624, 47);
            this.gbxVipPrompt.TabIndex = 1;
            this.gbxVipPrompt.TabStop = false;
            this.gbxVipPrompt.Text = "会员消费预警";
            // 
            // btnEdit6
            // 
            this.btnEdit6.Location = new System.Drawing.Point(558, 16);
            this.btnEdit6.Name = "btnEdit6";
            this.btnEdit6.Size = new System.Drawing.Size(59, 23);
            this.btnEdit6.TabIndex = 17;
            this.btnEdit6.Text = "常用语";
            this.btnEdit6.UseVisualStyleBackColor = true;
            this.btnEdit6.Click += btnEdit6_Click;
            // 
            // txtEdit6
            // 
            this.txtEdit6.Location = new System.Drawing.Point(352, 18);
            this.txtEdit6.Name = "txtEdit6";
            this.txtEdit6.Size = new System.Drawing.Size(200, 21);
            this.txtEdit6.TabIndex = 16;
            this.txtEdit6.Leave += txtEdit_Leave;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(197, 23);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(125, 12);
            this.label10.TabIndex = 15;
            this.label10.Text = "元，自动发送短信提醒";
            // 
            // txt6
            // 
            this.txt6.Location = new System.Drawing.Point(145, 18);
            this.txt6.Name = "txt6";
            this.txt6.Size = new System.Drawing.Size(46, 21);
            this.txt6.TabIndex = 14;
            this.txt6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txt6.KeyPress += txt6_KeyPress;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(31, 24);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(113, 12);
            this.label11.TabIndex = 13;
            this.label11.Text = "会员储值卡金额低于";
            // 
            // cbx6
            // 
            this.cbx6.AutoSize = true;
            this.cbx6.Location = new System.Drawing.Point(10, 23);
            this.cbx6.Name = "cbx6";
            this.cbx6.Size = new System.Drawing.Size(15, 14);
            this.cbx6.TabIndex = 12;
            this.cbx6.UseVisualStyleBackColor = true;
            // 
            // gbxVipCare
            // 
            this.gbxVipCare.Controls.Add(this.btnVipStoredExpireWarn);
            this.gbxVipCare.Controls.Add(this.txtVipStoredExpireWarnContent);
            this.gbxVipCare.Controls.Add(this.lblVipStoredExpireWarn2);
            this.gbxVipCare.Controls.Add(this.txtVipStoredExpireWarn);
            this.gbxVipCare.Controls.Add(this.lblVipStoredExpireWarn1);
            this.gbxVipCare.Controls.Add(this.ckbVipStoredExpireWarn);
            this.gbxVipCare.Controls.Add(this.btnVipGrade);
            this.gbxVipCare.Controls.Add(this.txtVipGrade);
            this.gbxVipCare.Controls.Add(this.label41);
            this.gbxVipCare.Controls.Add(this.cbVipGrade);
            this.gbxVipCare.Controls.Add(this.label33);
            this.gbxVipCare.Controls.Add(this.btnEdit13);
            this.gbxVipCare.Controls.Add(this.txtEdit13);
            this.gbxVipCare.Controls.Add(this.txt13);
            this.gbxVipCare.Controls.Add(this.label34);
            this.gbxVipCare.Controls.Add(this.cbx13);
            this.gbxVipCare.Controls.Add(this.btnfanli);
            this.gbxVipCare.Controls.Add(this.txtfanli);
            this.gbxVipCare.Controls.Add(this.label32);
            this.gbxVipCare.Controls.Add(this.cbx12);
            this.gbxVipCare.Controls.Add(this.btnjicicz);
            this.gbxVipCare.Controls.Add(this.txtjicicz);
            this.gbxVipCare.Controls.Add(this.label31);
            this.gbxVipCare.Controls.Add(this.cbxjicicz);
            this.gbxVipCare.Controls.Add(this.btnRemainderIntegral);
            this.gbxVipCare.Controls.Add(this.txtEditRemainderIntegral);
            this.gbxVipCare.Controls.Add(this.label29);
            this.gbxVipCare.Controls.Add(this.txtRemainderIntegral);
            this.gbxVipCare.Controls.Add(this.lbRemainderIntegral);
            this.gbxVipCare.Controls.Add(this.cbxRemainderIntegral);
            this.gbxVipCare.Controls.Add(this.btnGiftGrant);
            this.gbxVipCare.Controls.Add(this.tbGiftGrand);
            this.gbxVipCare.Controls.Add(this.lblGiftGrant);
            this.gbxVipCare.Controls.Add(this.cbx10);
            this.gbxVipCare.Controls.Add(this.btnBabyBirthday);
            this.gbxVipCare.Controls.Add(this.txtEditBabyBirthday);
            this.gbxVipCare.Controls.Add(this.label25);
            this.gbxVipCare.Controls.Add(this.txtBabyBirthday);
            this.gbxVipCare.Controls.Add(this.label26);
            this.gbxVipCare.Controls.Add(this.cbBabyBirthday);
            this.gbxVipCare.Controls.Add(this.btnNewCard);
            this.gbxVipCare.Controls.Add(this.txtNewCard);
            this.gbxVipCare.Controls.Add(this.lblNewCard);
            this.gbxVipCare.Controls.Add(this.chbNewCard);
            this.gbxVipCare.Controls.Add(this.btnEdit5);
            this.gbxVipCare.Controls.Add(this.txtEdit5);
            this.gbxVipCare.Controls.Add(this.label13);
            this.gbxVipCare.Controls.Add(this.cbx5);
            this.gbxVipCare.Controls.Add(this.btnEdit4);
            this.gbxVipCare.Controls.Add(this.txtEdit4);
            this.gbxVipCare.Controls.Add(this.label8);
            this.gbxVipCare.Controls.Add(this.txt4);
            this.gbxVipCare.Controls.Add(this.label9);
            this.gbxVipCare.Controls.Add(this.cbx4);
            this.gbxVipCare.Controls.Add(this.btnEdit3);
            this.gbxVipCare.Controls.Add(this.txtEdit3);
            this.gbxVipCare.Controls.Add(this.label6);
            this.gbxVipCare.Controls.Add(this.txt3);
            this.gbxVipCare.Controls.Add(this.label7);
            this.gbxVipCare.Controls.Add(this.cbx3);
            this.gbxVipCare.Location = new System.Drawing.Point(10, 212);
            this.gbxVipCare.Name = "gbxVipCare";
            this.gbxVipCare.Size = new System.Drawing.Size(624, 360);
            this.gbxVipCare.TabIndex = 1;
            this.gbxVipCare.TabStop = false;
            this.gbxVipCare.Text = "会员关怀";
            // 
            // btnVipStoredExpireWarn
            // 
            this.btnVipStoredExpireWarn.Location = new System.Drawing.Point(558, 327);
            this.btnVipStoredExpireWarn.Name = "btnVipStoredExpireWarn";
            this.btnVipStoredExpireWarn.Size = new System.Drawing.Size(57, 23);
            this.btnVipStoredExpireWarn.TabIndex = 76;
            this.btnVipStoredExpireWarn.Text = "常用语";
            this.btnVipStoredExpireWarn.UseVisualStyleBackColor = true;
            this.btnVipStoredExpireWarn.Click += btnVipStoredExpireWarn_Click;
            // 
            // txtVipStoredExpireWarnContent
            // 
            this.txtVipStoredExpireWarnContent.Location = new System.Drawing.Point(352, 329);
            this.txtVipStoredExpireWarnContent.Name = "txtVipStoredExpireWarnContent";
            this.txtVipStoredExpireWarnContent.Size = new System.Drawing.Size(200, 21);
            this.txtVipStoredExpireWarnContent.TabIndex = 75;
            // 
            // lblVipStoredExpireWarn2
            // 
            this.lblVipStoredExpireWarn2.AutoSize = true;
            this.lblVipStoredExpireWarn2.Location = new System.Drawing.Point(222, 332);
            this.lblVipStoredExpireWarn2.Name = "lblVipStoredExpireWarn2";
            this.lblVipStoredExpireWarn2.Size = new System.Drawing.Size(125, 12);
            this.lblVipStoredExpireWarn2.TabIndex = 74;
            this.lblVipStoredExpireWarn2.Text = "天，自动发送短信提醒";
            // 
            // txtVipStoredExpireWarn
            // 
            this.txtVipStoredExpireWarn.Location = new System.Drawing.Point(170, 329);
            this.txtVipStoredExpireWarn.MaxLength = 3;
            this.txtVipStoredExpireWarn.Name = "txtVipStoredExpireWarn";
            this.txtVipStoredExpireWarn.Size = new System.Drawing.Size(46, 21);
            this.txtVipStoredExpireWarn.TabIndex = 73;
            this.txtVipStoredExpireWarn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblVipStoredExpireWarn1
            // 
            this.lblVipStoredExpireWarn1.AutoSize = true;
            this.lblVipStoredExpireWarn1.Location = new System.Drawing.Point(29, 333);
            this.lblVipStoredExpireWarn1.Name = "lblVipStoredExpireWarn1";
            this.lblVipStoredExpireWarn1.Size = new System.Drawing.Size(137, 12);
            this.lblVipStoredExpireWarn1.TabIndex = 72;
            this.lblVipStoredExpireWarn1.Text = "会员计次充值即将到期前";
            // 
            // ckbVipStoredExpireWarn
            // 
            this.ckbVipStoredExpireWarn.AutoSize = true;
            this.ckbVipStoredExpireWarn.Location = new System.Drawing.Point(9, 332);
            this.ckbVipStoredExpireWarn.Name = "ckbVipStoredExpireWarn";
            this.ckbVipStoredExpireWarn.Size = new System.Drawing.Size(15, 14);
            this.ckbVipStoredExpireWarn.TabIndex = 71;
            this.ckbVipStoredExpireWarn.UseVisualStyleBackColor = true;
            // 
            // btnVipGrade
            // 
            this.btnVipGrade.Location = new System.Drawing.Point(558, 299);
            this.btnVipGrade.Name = "btnVipGrade";
            this.btnVipGrade.Size = new System.Drawing.Size(57, 23);
            this.btnVipGrade.TabIndex = 70;
            this.btnVipGrade.Text = "常用语";
            this.btnVipGrade.UseVisualStyleBackColor = true;
            this.btnVipGrade.Click += btnVipGrade_Click;
            // 
            // txtVipGrade
            // 
            this.txtVipGrade.Location = new System.Drawing.Point(352, 301);
            this.txtVipGrade.Name = "txtVipGrade";
            this.txtVipGrade.Size = new System.Drawing.Size(200, 21);
            this.txtVipGrade.TabIndex = 69;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(29, 303);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(161, 12);
            this.label41.TabIndex = 68;
            this.label41.Text = "会员升级，自动发送短信提醒";
            // 
            // cbVipGrade
            // 
            this.cbVipGrade.AutoSize = true;
            this.cbVipGrade.Location = new System.Drawing.Point(10, 302);
            this.cbVipGrade.Name = "cbVipGrade";
            this.cbVipGrade.Size = new System.Drawing.Size(15, 14);
            this.cbVipGrade.TabIndex = 67;
            this.cbVipGrade.UseVisualStyleBackColor = true;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(159, 138);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(149, 12);
            this.label33.TabIndex = 66;
            this.label33.Text = "天到期，自动发送短信提醒";
            // 
            // btnEdit13
            // 
            this.btnEdit13.Location = new System.Drawing.Point(558, 131);
            this.btnEdit13.Name = "btnEdit13";
            this.btnEdit13.Size = new System.Drawing.Size(57, 23);
            this.btnEdit13.TabIndex = 65;
            this.btnEdit13.Text = "常用语";
            this.btnEdit13.UseVisualStyleBackColor = true;
            this.btnEdit13.Click += btnEdit13_Click;
            // 
            // txtEdit13
            // 
            this.txtEdit13.Location = new System.Drawing.Point(351, 133);
            this.txtEdit13.Name = "txtEdit13";
            this.txtEdit13.Size = new System.Drawing.Size(200, 21);
            this.txtEdit13.TabIndex = 64;
            // 
            // txt13
            // 
            this.txt13.Location = new System.Drawing.Point(110, 133);
            this.txt13.Name = "txt13";
            this.txt13.Size = new System.Drawing.Size(46, 21);
            this.txt13.TabIndex = 62;
            this.txt13.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(31, 137);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(77, 12);
            this.label34.TabIndex = 61;
            this.label34.Text = "会员礼券还有";
            // 
            // cbx13
            // 
            this.cbx13.AutoSize = true;
            this.cbx13.Location = new System.Drawing.Point(11, 135);
            this.cbx13.Name = "cbx13";
            this.cbx13.Size = new System.Drawing.Size(15, 14);
            this.cbx13.TabIndex = 60;
            this.cbx13.UseVisualStyleBackColor = true;
            // 
            // btnfanli
            // 
            this.btnfanli.Location = new System.Drawing.Point(558, 213);
            this.btnfanli.Name = "btnfanli";
            this.btnfanli.Size = new System.Drawing.Size(57, 23);
            this.btnfanli.TabIndex = 59;
            this.btnfanli.Text = "常用语";
            this.btnfanli.UseVisualStyleBackColor = true;
            this.btnfanli.Click += btnfanli_Click;
            // 
            // txtfanli
            // 
            this.txtfanli.Location = new System.Drawing.Point(352, 215);
            this.txtfanli.Name = "txtfanli";
            this.txtfanli.Size = new System.Drawing.Size(200, 21);
            this.txtfanli.TabIndex = 58;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(29, 218);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(197, 12);
            this.label32.TabIndex = 57;
            this.label32.Text = "会员充值返利后，自动发送短信提醒";
            // 
            // cbx12
            // 
            this.cbx12.AutoSize = true;
            this.cbx12.Location = new System.Drawing.Point(10, 217);
            this.cbx12.Name = "cbx12";
            this.cbx12.Size = new System.Drawing.Size(15, 14);
            this.cbx12.TabIndex = 56;
            this.cbx12.UseVisualStyleBackColor = true;
            // 
            // btnjicicz
            // 
            this.btnjicicz.Location = new System.Drawing.Point(558, 242);
            this.btnjicicz.Name = "btnjicicz";
            this.btnjicicz.Size = new System.Drawing.Size(57, 23);
            this.btnjicicz.TabIndex = 55;
            this.btnjicicz.Text = "常用语";
            this.btnjicicz.UseVisualStyleBackColor = true;
            this.btnjicicz.Click += btnjicicz_Click;
            // 
            // txtjicicz
            // 
            this.txtjicicz.Location = new System.Drawing.Point(352, 244);
            this.txtjicicz.Name = "txtjicicz";
            this.txtjicicz.Size = new System.Drawing.Size(200, 21);
            this.txtjicicz.TabIndex = 54;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(31, 247);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(197, 12);
            this.label31.TabIndex = 53;
            this.label31.Text = "会员计次充值后，自动发送短信提醒";
            // 
            // cbxjicicz
            // 
            this.cbxjicicz.AutoSize = true;
            this.cbxjicicz.Location = new System.Drawing.Point(10, 247);
            this.cbxjicicz.Name = "cbxjicicz";
            this.cbxjicicz.Size = new System.Drawing.Size(15, 14);
            this.cbxjicicz.TabIndex = 52;
            this.cbxjicicz.UseVisualStyleBackColor = true;
            // 
            // btnRemainderIntegral
            // 
            this.btnRemainderIntegral.Location = new System.Drawing.Point(558, 44);
            this.btnRemainderIntegral.Name = "btnRemainderIntegral";
            this.btnRemainderIntegral.Size = new System.Drawing.Size(57, 23);
            this.btnRemainderIntegral.TabIndex = 51;
            this.btnRemainderIntegral.Text = "常用语";
            this.btnRemainderIntegral.UseVisualStyleBackColor = true;
            this.btnRemainderIntegral.Click += btnRemainderIntegral_Click;
            // 
            // txtEditRemainderIntegral
            // 
            this.txtEditRemainderIntegral.Location = new System.Drawing.Point(352, 45);
            this.txtEditRemainderIntegral.Name = "txtEditRemainderIntegral";
            this.txtEditRemainderIntegral.Size = new System.Drawing.Size(200, 21);
            this.txtEditRemainderIntegral.TabIndex = 50;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(149, 50);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(179, 12);
            this.label29.TabIndex = 49;
            this.label29.Text = "分以上会员，自动发送短信提醒 ";
            // 
            // txtRemainderIntegral
            // 
            this.txtRemainderIntegral.Location = new System.Drawing.Point(97, 46);
            this.txtRemainderIntegral.MaxLength = 8;
            this.txtRemainderIntegral.Name = "txtRemainderIntegral";
            this.txtRemainderIntegral.Size = new System.Drawing.Size(46, 21);
            this.txtRemainderIntegral.TabIndex = 48;
            this.txtRemainderIntegral.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lbRemainderIntegral
            // 
            this.lbRemainderIntegral.AutoSize = true;
            this.lbRemainderIntegral.Location = new System.Drawing.Point(31, 52);
            this.lbRemainderIntegral.Name = "lbRemainderIntegral";
            this.lbRemainderIntegral.Size = new System.Drawing.Size(65, 12);
            this.lbRemainderIntegral.TabIndex = 47;
            this.lbRemainderIntegral.Text = "剩余积分满";
            // 
            // cbxRemainderIntegral
            // 
            this.cbxRemainderIntegral.AutoSize = true;
            this.cbxRemainderIntegral.Location = new System.Drawing.Point(10, 51);
            this.cbxRemainderIntegral.Name = "cbxRemainderIntegral";
            this.cbxRemainderIntegral.Size = new System.Drawing.Size(15, 14);
            this.cbxRemainderIntegral.TabIndex = 46;
            this.cbxRemainderIntegral.UseVisualStyleBackColor = true;
            // 
            // btnGiftGrant
            // 
            this.btnGiftGrant.Location = new System.Drawing.Point(558, 187);
            this.btnGiftGrant.Name = "btnGiftGrant";
            this.btnGiftGrant.Size = new System.Drawing.Size(57, 23);
            this.btnGiftGrant.TabIndex = 45;
            this.btnGiftGrant.Text = "常用语";
            this.btnGiftGrant.UseVisualStyleBackColor = true;
            this.btnGiftGrant.Click += btnGiftGrant_Click;
            // 
            // tbGiftGrand
            // 
            this.tbGiftGrand.Location = new System.Drawing.Point(352, 189);
            this.tbGiftGrand.Name = "tbGiftGrand";
            this.tbGiftGrand.Size = new System.Drawing.Size(200, 21);
            this.tbGiftGrand.TabIndex = 44;
            // 
            // lblGiftGrant
            // 
            this.lblGiftGrant.AutoSize = true;
            this.lblGiftGrant.Location = new System.Drawing.Point(29, 191);
            this.lblGiftGrant.Name = "lblGiftGrant";
            this.lblGiftGrant.Size = new System.Drawing.Size(89, 12);
            this.lblGiftGrant.TabIndex = 43;
            this.lblGiftGrant.Text = "优惠券发送提醒";
            // 
            // cbx10
            // 
            this.cbx10.AutoSize = true;
            this.cbx10.Location = new System.Drawing.Point(10, 190);
            this.cbx10.Name = "cbx10";
            this.cbx10.Size = new System.Drawing.Size(15, 14);
            this.cbx10.TabIndex = 42;
            this.cbx10.UseVisualStyleBackColor = true;
            // 
            // btnBabyBirthday
            // 
            this.btnBabyBirthday.Location = new System.Drawing.Point(558, 270);
            this.btnBabyBirthday.Name = "btnBabyBirthday";
            this.btnBabyBirthday.Size = new System.Drawing.Size(57, 23);
            this.btnBabyBirthday.TabIndex = 37;
            this.btnBabyBirthday.Text = "常用语";
            this.btnBabyBirthday.UseVisualStyleBackColor = true;
            this.btnBabyBirthday.Click += btnBabyBirthday_Click;
            // 
            // txtEditBabyBirthday
            // 
            this.txtEditBabyBirthday.Location = new System.Drawing.Point(352, 272);
            this.txtEditBabyBirthday.Name = "txtEditBabyBirthday";
            this.txtEditBabyBirthday.Size = new System.Drawing.Size(200, 21);
            this.txtEditBabyBirthday.TabIndex = 36;
            this.txtEditBabyBirthday.Leave += txtEdit_Leave;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(139, 276);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(203, 12);
            this.label25.TabIndex = 35;
            this.label25.Text = "天，自动发送短信祝福(0为生日当天)";
            // 
            // txtBabyBirthday
            // 
            this.txtBabyBirthday.Location = new System.Drawing.Point(93, 272);
            this.txtBabyBirthday.MaxLength = 3;
            this.txtBabyBirthday.Name = "txtBabyBirthday";
            this.txtBabyBirthday.Size = new System.Drawing.Size(46, 21);
            this.txtBabyBirthday.TabIndex = 34;
            this.txtBabyBirthday.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtBabyBirthday.KeyPress += txtBabyBirthday_KeyPress;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(29, 276);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(65, 12);
            this.label26.TabIndex = 33;
            this.label26.Text = "宝宝生日前";
            // 
            // cbBabyBirthday
            // 
            this.cbBabyBirthday.AutoSize = true;
            this.cbBabyBirthday.Location = new System.Drawing.Point(10, 276);
            this.cbBabyBirthday.Name = "cbBabyBirthday";
            this.cbBabyBirthday.Size = new System.Drawing.Size(15, 14);
            this.cbBabyBirthday.TabIndex = 32;
            this.cbBabyBirthday.UseVisualStyleBackColor = true;
            // 
            // btnNewCard
            // 
            this.btnNewCard.Location = new System.Drawing.Point(558, 161);
            this.btnNewCard.Name = "btnNewCard";
            this.btnNewCard.Size = new System.Drawing.Size(57, 23);
            this.btnNewCard.TabIndex = 31;
            this.btnNewCard.Text = "常用语";
            this.btnNewCard.UseVisualStyleBackColor = true;
            this.btnNewCard.Click += btnNewCard_Click;
            // 
            // txtNewCard
            // 
            this.txtNewCard.Location = new System.Drawing.Point(352, 161);
            this.txtNewCard.Name = "txtNewCard";
            this.txtNewCard.Size = new System.Drawing.Size(200, 21);
            this.txtNewCard.TabIndex = 30;
            this.txtNewCard.Leave += txtEdit_Leave;
            // 
            // lblNewCard
            // 
            this.lblNewCard.AutoSize = true;
            this.lblNewCard.Location = new System.Drawing.Point(29, 165);
            this.lblNewCard.Name = "lblNewCard";
            this.lblNewCard.Size = new System.Drawing.Size(245, 12);
            this.lblNewCard.TabIndex = 29;
            this.lblNewCard.Text = "新办会员短信提醒(线下会员不支持微信推送)";
            // 
            // chbNewCard
            // 
            this.chbNewCard.AutoSize = true;
            this.chbNewCard.Location = new System.Drawing.Point(10, 164);
            this.chbNewCard.Name = "chbNewCard";
            this.chbNewCard.Size = new System.Drawing.Size(15, 14);
            this.chbNewCard.TabIndex = 28;
            this.chbNewCard.UseVisualStyleBackColor = true;
            // 
            // btnEdit5
            // 
            this.btnEdit5.Location = new System.Drawing.Point(558, 103);
            this.btnEdit5.Name = "btnEdit5";
            this.btnEdit5.Size = new System.Drawing.Size(57, 23);
            this.btnEdit5.TabIndex = 27;
            this.btnEdit5.Text = "常用语";
            this.btnEdit5.UseVisualStyleBackColor = true;
            this.btnEdit5.Click += btnEdit5_Click;
            // 
            // txtEdit5
            // 
            this.txtEdit5.Location = new System.Drawing.Point(352, 104);
            this.txtEdit5.Name = "txtEdit5";
            this.txtEdit5.Size = new System.Drawing.Size(200, 21);
            this.txtEdit5.TabIndex = 26;
            this.txtEdit5.Leave += txtEdit_Leave;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(30, 109);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(173, 12);
            this.label13.TabIndex = 25;
            this.label13.Text = "会员充值后，自动发送短信提醒";
            // 
            // cbx5
            // 
            this.cbx5.AutoSize = true;
            this.cbx5.Location = new System.Drawing.Point(10, 108);
            this.cbx5.Name = "cbx5";
            this.cbx5.Size = new System.Drawing.Size(15, 14);
            this.cbx5.TabIndex = 24;
            this.cbx5.UseVisualStyleBackColor = true;
            // 
            // btnEdit4
            // 
            this.btnEdit4.Location = new System.Drawing.Point(558, 72);
            this.btnEdit4.Name = "btnEdit4";
            this.btnEdit4.Size = new System.Drawing.Size(57, 23);
            this.btnEdit4.TabIndex = 23;
            this.btnEdit4.Text = "常用语";
            this.btnEdit4.UseVisualStyleBackColor = true;
            this.btnEdit4.Click += btnEdit4_Click;
            // 
            // txtEdit4
            // 
            this.txtEdit4.Location = new System.Drawing.Point(352, 74);
            this.txtEdit4.Name = "txtEdit4";
            this.txtEdit4.Size = new System.Drawing.Size(200, 21);
            this.txtEdit4.TabIndex = 22;
            this.txtEdit4.Leave += txtEdit_Leave;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(149, 79);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(179, 12);
            this.label8.TabIndex = 21;
            this.label8.Text = "分以上会员，自动发送短信提醒 ";
            // 
            // txt4
            // 
            this.txt4.Location = new System.Drawing.Point(97, 75);
            this.txt4.MaxLength = 8;
            this.txt4.Name = "txt4";
            this.txt4.Size = new System.Drawing.Size(46, 21);
            this.txt4.TabIndex = 20;
            this.txt4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txt4.KeyPress += txt4_KeyPress;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(31, 80);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 12);
            this.label9.TabIndex = 19;
            this.label9.Text = "累计积分满";
            // 
            // cbx4
            // 
            this.cbx4.AutoSize = true;
            this.cbx4.Location = new System.Drawing.Point(10, 80);
            this.cbx4.Name = "cbx4";
            this.cbx4.Size = new System.Drawing.Size(15, 14);
            this.cbx4.TabIndex = 18;
            this.cbx4.UseVisualStyleBackColor = true;
            // 
            // btnEdit3
            // 
            this.btnEdit3.Location = new System.Drawing.Point(558, 12);
            this.btnEdit3.Name = "btnEdit3";
            this.btnEdit3.Size = new System.Drawing.Size(57, 23);
            this.btnEdit3.TabIndex = 17;
            this.btnEdit3.Text = "常用语";
            this.btnEdit3.UseVisualStyleBackColor = true;
            this.btnEdit3.Click += btnEdit3_Click;
            // 
            // txtEdit3
            // 
            this.txtEdit3.Location = new System.Drawing.Point(352, 14);
            this.txtEdit3.Name = "txtEdit3";
            this.txtEdit3.Size = new System.Drawing.Size(200, 21);
            this.txtEdit3.TabIndex = 16;
            this.txtEdit3.Leave += txtEdit_Leave;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(146, 22);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(203, 12);
            this.label6.TabIndex = 15;
            this.label6.Text = "天，自动发送短信祝福(0为生日当天)";
            // 
            // txt3
            // 
            this.txt3.Location = new System.Drawing.Point(97, 17);
            this.txt3.MaxLength = 3;
            this.txt3.Name = "txt3";
            this.txt3.Size = new System.Drawing.Size(46, 21);
            this.txt3.TabIndex = 14;
            this.txt3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txt3.KeyPress += txt3_KeyPress;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(31, 23);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 13;
            this.label7.Text = "会员生日前";
            // 
            // cbx3
            // 
            this.cbx3.AutoSize = true;
            this.cbx3.Location = new System.Drawing.Point(10, 23);
            this.cbx3.Name = "cbx3";
            this.cbx3.Size = new System.Drawing.Size(15, 14);
            this.cbx3.TabIndex = 12;
            this.cbx3.UseVisualStyleBackColor = true;
            // 
            // gbxVipConsumption
            // 
            this.gbxVipConsumption.Controls.Add(this.btnqh);
            this.gbxVipConsumption.Controls.Add(this.txtqh);
            this.gbxVipConsumption.Controls.Add(this.label39);
            this.gbxVipConsumption.Controls.Add(this.label40);
            this.gbxVipConsumption.Controls.Add(this.cbxqh);
            this.gbxVipConsumption.Controls.Add(this.btnth);
            this.gbxVipConsumption.Controls.Add(this.txtth);
            this.gbxVipConsumption.Controls.Add(this.label37);
            this.gbxVipConsumption.Controls.Add(this.label38);
            this.gbxVipConsumption.Controls.Add(this.cbxth);
            this.gbxVipConsumption.Controls.Add(this.btnjc);
            this.gbxVipConsumption.Controls.Add(this.txtjc);
            this.gbxVipConsumption.Controls.Add(this.label35);
            this.gbxVipConsumption.Controls.Add(this.label36);
            this.gbxVipConsumption.Controls.Add(this.cbxjc);
            this.gbxVipConsumption.Controls.Add(this.btnjici);
            this.gbxVipConsumption.Controls.Add(this.txtjici1);
            this.gbxVipConsumption.Controls.Add(this.label28);
            this.gbxVipConsumption.Controls.Add(this.txtjici);
            this.gbxVipConsumption.Controls.Add(this.label30);
            this.gbxVipConsumption.Controls.Add(this.cbxjici);
            this.gbxVipConsumption.Controls.Add(this.btnGift);
            this.gbxVipConsumption.Controls.Add(this.txtGift);
            this.gbxVipConsumption.Controls.Add(this.lblGift);
            this.gbxVipConsumption.Controls.Add(this.chbGift);
            this.gbxVipConsumption.Controls.Add(this.btnEdit2);
            this.gbxVipConsumption.Controls.Add(this.txtEdit2);
            this.gbxVipConsumption.Controls.Add(this.label12);
            this.gbxVipConsumption.Controls.Add(this.cbx2);
            this.gbxVipConsumption.Controls.Add(this.btnEdit1);
            this.gbxVipConsumption.Controls.Add(this.txtEdit1);
            this.gbxVipConsumption.Controls.Add(this.txt1);
            this.gbxVipConsumption.Controls.Add(this.label1);
            this.gbxVipConsumption.Controls.Add(this.cbx1);
            this.gbxVipConsumption.Controls.Add(this.label5);
            this.gbxVipConsumption.Location = new System.Drawing.Point(10, 6);
            this.gbxVipConsumption.Name = "gbxVipConsumption";
            this.gbxVipConsumption.Size = new System.Drawing.Size(624, 196);
            this.gbxVipConsumption.TabIndex = 0;
            this.gbxVipConsumption.TabStop = false;
            this.gbxVipConsumption.Text = "会员消费";
            // 
            // btnqh
            // 
            this.btnqh.Location = new System.Drawing.Point(558, 139);
            this.btnqh.Name = "btnqh";
            this.btnqh.Size = new System.Drawing.Size(59, 23);
            this.btnqh.TabIndex = 35;
            this.btnqh.Text = "常用语";
            this.btnqh.UseVisualStyleBackColor = true;
            this.btnqh.Click += btnqh_Click;
            // 
            // txtqh
            // 
            this.txtqh.Location = new System.Drawing.Point(352, 139);
            this.txtqh.Name = "txtqh";
            this.txtqh.Size = new System.Drawing.Size(200, 21);
            this.txtqh.TabIndex = 34;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(90, 145);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(101, 12);
            this.label39.TabIndex = 33;
            this.label39.Text = "自动发送短信提醒";
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(30, 145);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(65, 12);
            this.label40.TabIndex = 32;
            this.label40.Text = "会员取货，";
            // 
            // cbxqh
            // 
            this.cbxqh.AutoSize = true;
            this.cbxqh.Location = new System.Drawing.Point(10, 144);
            this.cbxqh.Name = "cbxqh";
            this.cbxqh.Size = new System.Drawing.Size(15, 14);
            this.cbxqh.TabIndex = 31;
            this.cbxqh.UseVisualStyleBackColor = true;
            // 
            // btnth
            // 
            this.btnth.Location = new System.Drawing.Point(558, 166);
            this.btnth.Name = "btnth";
            this.btnth.Size = new System.Drawing.Size(59, 23);
            this.btnth.TabIndex = 30;
            this.btnth.Text = "常用语";
            this.btnth.UseVisualStyleBackColor = true;
            this.btnth.Click += btnth_Click;
            // 
            // txtth
            // 
            this.txtth.Location = new System.Drawing.Point(352, 166);
            this.txtth.Name = "txtth";
            this.txtth.Size = new System.Drawing.Size(200, 21);
            this.txtth.TabIndex = 29;
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(90, 171);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(101, 12);
            this.label37.TabIndex = 28;
            this.label37.Text = "自动发送短信提醒";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(30, 171);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(65, 12);
            this.label38.TabIndex = 27;
            this.label38.Text = "会员退货，";
            // 
            // cbxth
            // 
            this.cbxth.AutoSize = true;
            this.cbxth.Location = new System.Drawing.Point(10, 170);
            this.cbxth.Name = "cbxth";
            this.cbxth.Size = new System.Drawing.Size(15, 14);
            this.cbxth.TabIndex = 26;
            this.cbxth.UseVisualStyleBackColor = true;
            // 
            // btnjc
            // 
            this.btnjc.Location = new System.Drawing.Point(558, 113);
            this.btnjc.Name = "btnjc";
            this.btnjc.Size = new System.Drawing.Size(59, 23);
            this.btnjc.TabIndex = 25;
            this.btnjc.Text = "常用语";
            this.btnjc.UseVisualStyleBackColor = true;
            this.btnjc.Click += btnjc_Click;
            // 
            // txtjc
            // 
            this.txtjc.Location = new System.Drawing.Point(352, 113);
            this.txtjc.Name = "txtjc";
            this.txtjc.Size = new System.Drawing.Size(200, 21);
            this.txtjc.TabIndex = 24;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(90, 119);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(101, 12);
            this.label35.TabIndex = 23;
            this.label35.Text = "自动发送短信提醒";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(30, 119);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(65, 12);
            this.label36.TabIndex = 21;
            this.label36.Text = "会员寄存，";
            // 
            // cbxjc
            // 
            this.cbxjc.AutoSize = true;
            this.cbxjc.Location = new System.Drawing.Point(10, 118);
            this.cbxjc.Name = "cbxjc";
            this.cbxjc.Size = new System.Drawing.Size(15, 14);
            this.cbxjc.TabIndex = 20;
            this.cbxjc.UseVisualStyleBackColor = true;
            // 
            // btnjici
            // 
            this.btnjici.Location = new System.Drawing.Point(558, 87);
            this.btnjici.Name = "btnjici";
            this.btnjici.Size = new System.Drawing.Size(59, 23);
            this.btnjici.TabIndex = 19;
            this.btnjici.Text = "常用语";
            this.btnjici.UseVisualStyleBackColor = true;
            this.btnjici.Click += btnjici_Click;
            // 
            // txtjici1
            // 
            this.txtjici1.Location = new System.Drawing.Point(352, 87);
            this.txtjici1.Name = "txtjici1";
            this.txtjici1.Size = new System.Drawing.Size(200, 21);
            this.txtjici1.TabIndex = 18;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(221, 94);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(125, 12);
            this.label28.TabIndex = 17;
            this.label28.Text = "次，自动发送短信提醒";
            // 
            // txtjici
            // 
            this.txtjici.Location = new System.Drawing.Point(170, 88);
            this.txtjici.Name = "txtjici";
            this.txtjici.Size = new System.Drawing.Size(46, 21);
            this.txtjici.TabIndex = 16;
            this.txtjici.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(30, 93);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(101, 12);
            this.label30.TabIndex = 15;
            this.label30.Text = "会员计次消费大于";
            // 
            // cbxjici
            // 
            this.cbxjici.AutoSize = true;
            this.cbxjici.Location = new System.Drawing.Point(10, 92);
            this.cbxjici.Name = "cbxjici";
            this.cbxjici.Size = new System.Drawing.Size(15, 14);
            this.cbxjici.TabIndex = 14;
            this.cbxjici.UseVisualStyleBackColor = true;
            // 
            // btnGift
            // 
            this.btnGift.Location = new System.Drawing.Point(558, 61);
            this.btnGift.Name = "btnGift";
            this.btnGift.Size = new System.Drawing.Size(59, 23);
            this.btnGift.TabIndex = 13;
            this.btnGift.Text = "常用语";
            this.btnGift.UseVisualStyleBackColor = true;
            this.btnGift.Click += btnGift_Click;
            // 
            // txtGift
            // 
            this.txtGift.Location = new System.Drawing.Point(352, 63);
            this.txtGift.Name = "txtGift";
            this.txtGift.Size = new System.Drawing.Size(200, 21);
            this.txtGift.TabIndex = 12;
            this.txtGift.Leave += txtEdit_Leave;
            // 
            // lblGift
            // 
            this.lblGift.AutoSize = true;
            this.lblGift.Location = new System.Drawing.Point(31, 66);
            this.lblGift.Name = "lblGift";
            this.lblGift.Size = new System.Drawing.Size(185, 12);
            this.lblGift.TabIndex = 11;
            this.lblGift.Text = "会员礼品兑换，冲减积分短信提醒";
            // 
            // chbGift
            // 
            this.chbGift.AutoSize = true;
            this.chbGift.Location = new System.Drawing.Point(10, 66);
            this.chbGift.Name = "chbGift";
            this.chbGift.Size = new System.Drawing.Size(15, 14);
            this.chbGift.TabIndex = 10;
            this.chbGift.UseVisualStyleBackColor = true;
            // 
            // btnEdit2
            // 
            this.btnEdit2.Location = new System.Drawing.Point(559, 36);
            this.btnEdit2.Name = "btnEdit2";
            this.btnEdit2.Size = new System.Drawing.Size(59, 23);
            this.btnEdit2.TabIndex = 9;
            this.btnEdit2.Text = "常用语";
            this.btnEdit2.UseVisualStyleBackColor = true;
            this.btnEdit2.Click += btnEdit2_Click;
            // 
            // txtEdit2
            // 
            this.txtEdit2.Location = new System.Drawing.Point(353, 38);
            this.txtEdit2.Name = "txtEdit2";
            this.txtEdit2.Size = new System.Drawing.Size(200, 21);
            this.txtEdit2.TabIndex = 8;
            this.txtEdit2.Leave += txtEdit_Leave;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(31, 41);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(209, 12);
            this.label12.TabIndex = 7;
            this.label12.Text = "会员储值卡消费后，自动发送短信提醒";
            // 
            // cbx2
            // 
            this.cbx2.AutoSize = true;
            this.cbx2.Location = new System.Drawing.Point(10, 41);
            this.cbx2.Name = "cbx2";
            this.cbx2.Size = new System.Drawing.Size(15, 14);
            this.cbx2.TabIndex = 6;
            this.cbx2.UseVisualStyleBackColor = true;
            // 
            // btnEdit1
            // 
            this.btnEdit1.Location = new System.Drawing.Point(559, 12);
            this.btnEdit1.Name = "btnEdit1";
            this.btnEdit1.Size = new System.Drawing.Size(59, 23);
            this.btnEdit1.TabIndex = 5;
            this.btnEdit1.Text = "常用语";
            this.btnEdit1.UseVisualStyleBackColor = true;
            this.btnEdit1.Click += btnEdit1_Click;
            // 
            // txtEdit1
            // 
            this.txtEdit1.Location = new System.Drawing.Point(353, 12);
            this.txtEdit1.Name = "txtEdit1";
            this.txtEdit1.Size = new System.Drawing.Size(200, 21);
            this.txtEdit1.TabIndex = 4;
            this.txtEdit1.Leave += txtEdit_Leave;
            // 
            // txt1
            // 
            this.txt1.Location = new System.Drawing.Point(171, 13);
            this.txt1.Name = "txt1";
            this.txt1.Size = new System.Drawing.Size(46, 21);
            this.txt1.TabIndex = 2;
            this.txt1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txt1.KeyPress += txt1_KeyPress;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(31, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(137, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "会员买单后消费金额大于";
            // 
            // cbx1
            // 
            this.cbx1.AutoSize = true;
            this.cbx1.Location = new System.Drawing.Point(10, 19);
            this.cbx1.Name = "cbx1";
            this.cbx1.Size = new System.Drawing.Size(15, 14);
            this.cbx1.TabIndex = 0;
            this.cbx1.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(222, 19);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(125, 12);
            this.label5.TabIndex = 3;
            this.label5.Text = "元，自动发送短信提醒";
            // 
            // tabSysSetting
            // 
            this.tabSysSetting.Controls.Add(this.groupBox3);
            this.tabSysSetting.Controls.Add(this.gbxDecisionMaker);
            this.tabSysSetting.Location = new System.Drawing.Point(4, 22);
            this.tabSysSetting.Name = "tabSysSetting";
            this.tabSysSetting.Padding = new System.Windows.Forms.Padding(3);
            this.tabSysSetting.Size = new System.Drawing.Size(657, 634);
            this.tabSysSetting.TabIndex = 1;
            this.tabSysSetting.Text = "内部自动发送设置";
            this.tabSysSetting.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnSend);
            this.groupBox3.Controls.Add(this.txtNoteContent);
            this.groupBox3.Controls.Add(this.txtNotePhone);
            this.groupBox3.Controls.Add(this.txtNoteTitle);
            this.groupBox3.Controls.Add(this.label21);
            this.groupBox3.Controls.Add(this.label20);
            this.groupBox3.Controls.Add(this.label19);
            this.groupBox3.Location = new System.Drawing.Point(9, 177);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(623, 200);
            this.groupBox3.TabIndex = 11;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "短信测试";
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(349, 150);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 23);
            this.btnSend.TabIndex = 9;
            this.btnSend.Text = "发 送";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += btnSend_Click;
            // 
            // txtNoteContent
            // 
            this.txtNoteContent.Location = new System.Drawing.Point(82, 105);
            this.txtNoteContent.MaxLength = 30;
            this.txtNoteContent.Multiline = true;
            this.txtNoteContent.Name = "txtNoteContent";
            this.txtNoteContent.Size = new System.Drawing.Size(230, 68);
            this.txtNoteContent.TabIndex = 9;
            // 
            // txtNotePhone
            // 
            this.txtNotePhone.Location = new System.Drawing.Point(82, 68);
            this.txtNotePhone.MaxLength = 11;
            this.txtNotePhone.Name = "txtNotePhone";
            this.txtNotePhone.Size = new System.Drawing.Size(230, 21);
            this.txtNotePhone.TabIndex = 8;
            this.txtNotePhone.KeyPress += txtNotePhone_KeyPress;
            // 
            // txtNoteTitle
            // 
            this.txtNoteTitle.Location = new System.Drawing.Point(82, 32);
            this.txtNoteTitle.MaxLength = 20;
            this.txtNoteTitle.Name = "txtNoteTitle";
            this.txtNoteTitle.Size = new System.Drawing.Size(230, 21);
            this.txtNoteTitle.TabIndex = 7;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(17, 108);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(65, 12);
            this.label21.TabIndex = 2;
            this.label21.Text = "短信内容：";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(18, 71);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(65, 12);
            this.label20.TabIndex = 1;
            this.label20.Text = "手机号码：";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(18, 35);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(65, 12);
            this.label19.TabIndex = 0;
            this.label19.Text = "短信主题：";
            // 
            // gbxDecisionMaker
            // 
            this.gbxDecisionMaker.Controls.Add(this.IsSendDetailMessageToDecisionMaker);
            this.gbxDecisionMaker.Controls.Add(this.ckbDesFlag);
            this.gbxDecisionMaker.Controls.Add(this.label16);
            this.gbxDecisionMaker.Controls.Add(this.label15);
            this.gbxDecisionMaker.Controls.Add(this.dtpTime);
            this.gbxDecisionMaker.Controls.Add(this.txtMoblie);
            this.gbxDecisionMaker.Controls.Add(this.label14);
            this.gbxDecisionMaker.Controls.Add(this.cbx7);
            this.gbxDecisionMaker.Location = new System.Drawing.Point(9, 13);
            this.gbxDecisionMaker.Name = "gbxDecisionMaker";
            this.gbxDecisionMaker.Size = new System.Drawing.Size(624, 136);
            this.gbxDecisionMaker.TabIndex = 0;
            this.gbxDecisionMaker.TabStop = false;
            this.gbxDecisionMaker.Text = "决策人员";
            // 
            // IsSendDetailMessageToDecisionMaker
            // 
            this.IsSendDetailMessageToDecisionMaker.AutoSize = true;
            this.IsSendDetailMessageToDecisionMaker.Location = new System.Drawing.Point(366, 96);
            this.IsSendDetailMessageToDecisionMaker.Name = "IsSendDetailMessageToDecisionMaker";
            this.IsSendDetailMessageToDecisionMaker.Size = new System.Drawing.Size(240, 16);
            this.IsSendDetailMessageToDecisionMaker.TabIndex = 9;
            this.IsSendDetailMessageToDecisionMaker.Text = "向决策者身份的管理员发送详细营业情况";
            this.IsSendDetailMessageToDecisionMaker.UseVisualStyleBackColor = true;
            // 
            // ckbDesFlag
            // 
            this.ckbDesFlag.AutoSize = true;
            this.ckbDesFlag.Location = new System.Drawing.Point(366, 56);
            this.ckbDesFlag.Name = "ckbDesFlag";
            this.ckbDesFlag.Size = new System.Drawing.Size(216, 16);
            this.ckbDesFlag.TabIndex = 8;
            this.ckbDesFlag.Text = "向决策者身份的管理员发送营业情况";
            this.ckbDesFlag.UseVisualStyleBackColor = true;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(18, 58);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(137, 19);
            this.label16.TabIndex = 6;
            this.label16.Text = "接收短信人员手机号码：";
            this.label16.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(173, 24);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(191, 12);
            this.label15.TabIndex = 5;
            this.label15.Text = "，自动发送本日营业情况给决策者 ";
            // 
            // dtpTime
            // 
            this.dtpTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpTime.Location = new System.Drawing.Point(83, 19);
            this.dtpTime.Name = "dtpTime";
            this.dtpTime.ShowUpDown = true;
            this.dtpTime.Size = new System.Drawing.Size(89, 21);
            this.dtpTime.TabIndex = 4;
            // 
            // txtMoblie
            // 
            this.txtMoblie.Location = new System.Drawing.Point(156, 54);
            this.txtMoblie.MaxLength = 11;
            this.txtMoblie.Name = "txtMoblie";
            this.txtMoblie.Size = new System.Drawing.Size(181, 21);
            this.txtMoblie.TabIndex = 2;
            this.txtMoblie.KeyPress += txtMoblie_KeyPress;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(51, 25);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(29, 12);
            this.label14.TabIndex = 1;
            this.label14.Text = "每日";
            // 
            // cbx7
            // 
            this.cbx7.AutoSize = true;
            this.cbx7.Location = new System.Drawing.Point(20, 23);
            this.cbx7.Name = "cbx7";
            this.cbx7.Size = new System.Drawing.Size(15, 14);
            this.cbx7.TabIndex = 0;
            this.cbx7.UseVisualStyleBackColor = true;
            // 
            // AutoSendMsg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(671, 719);
            this.Controls.Add(this.lblShow);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnSet);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "AutoSendMsg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "微信通";
            this.FormClosing += AutoSendMsg_FormClosing;
            this.Load += AutoSendMsg_Load;
            this.Resize += AutoSendMsg_Resize;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabStoreSetting.ResumeLayout(false);
            this.tabStoreSetting.PerformLayout();
            this.tabAutoSetting.ResumeLayout(false);
            this.gbxAutoSetting.ResumeLayout(false);
            this.gbxAutoSetting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSetting)).EndInit();
            this.tabVipSetting.ResumeLayout(false);
            this.gbxVipPrompt.ResumeLayout(false);
            this.gbxVipPrompt.PerformLayout();
            this.gbxVipCare.ResumeLayout(false);
            this.gbxVipCare.PerformLayout();
            this.gbxVipConsumption.ResumeLayout(false);
            this.gbxVipConsumption.PerformLayout();
            this.tabSysSetting.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.gbxDecisionMaker.ResumeLayout(false);
            this.gbxDecisionMaker.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
