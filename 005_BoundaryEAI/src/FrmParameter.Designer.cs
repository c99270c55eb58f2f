namespace Boundary.EAI
{
    partial class FrmParameter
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmParameter));
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.ckbUpdateDataFromDB = new System.Windows.Forms.CheckBox();
            this.ckbSelectDataSetting = new System.Windows.Forms.CheckBox();
            this.ckbisAccordingtoBills = new System.Windows.Forms.CheckBox();
            this.cmbSeparateChar = new System.Windows.Forms.ComboBox();
            this.ckbInsertDB = new System.Windows.Forms.CheckBox();
            this.ckbisLocalQuery = new System.Windows.Forms.CheckBox();
            this.cmbdefaultTransFileVer = new System.Windows.Forms.ComboBox();
            this.ckbhasNumberDigit = new System.Windows.Forms.CheckBox();
            this.cmbdefaultNumber = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnSetup = new System.Windows.Forms.Button();
            this.ckbisInsertSoftwareDB = new System.Windows.Forms.CheckBox();
            this.btnSetDBString = new System.Windows.Forms.Button();
            this.cmbdefaultUsedSoftwareFlag = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbdefaultUsedSoftware = new System.Windows.Forms.ComboBox();
            this.ckbisBarcodeRepeat = new System.Windows.Forms.CheckBox();
            this.cmbdefaultSkinFile = new System.Windows.Forms.ComboBox();
            this.btnFileFormatSet = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbdefaultSkinName = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cmbBarcodeSeparateNum = new System.Windows.Forms.ComboBox();
            this.cmbBarcodeBetweenSeparateNum = new System.Windows.Forms.ComboBox();
            this.cmbBarcodeBetweenSeparate = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbBarcodeSeparate = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.rdnBarcode = new System.Windows.Forms.RadioButton();
            this.rdnBarcodeNum = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdb433 = new System.Windows.Forms.RadioButton();
            this.rdbBluetooth = new System.Windows.Forms.RadioButton();
            this.cmbdefaultComPort = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ckbisLocalBackup = new System.Windows.Forms.CheckBox();
            this.ckbisOutputCursorKey = new System.Windows.Forms.CheckBox();
            this.ckbisAutoRunOnStart = new System.Windows.Forms.CheckBox();
            this.cmbdefaultInterfaceType = new System.Windows.Forms.ComboBox();
            this.lblInterfaceType = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AccessibleDescription = null;
            this.panel1.AccessibleName = null;
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackgroundImage = null;
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.button4);
            this.panel1.Controls.Add(this.button3);
            this.panel1.Font = null;
            this.panel1.Name = "panel1";
            // 
            // button1
            // 
            this.button1.AccessibleDescription = null;
            this.button1.AccessibleName = null;
            resources.ApplyResources(this.button1, "button1");
            this.button1.BackgroundImage = null;
            this.button1.Font = null;
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button4
            // 
            this.button4.AccessibleDescription = null;
            this.button4.AccessibleName = null;
            resources.ApplyResources(this.button4, "button4");
            this.button4.BackgroundImage = null;
            this.button4.Font = null;
            this.button4.Name = "button4";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button3
            // 
            this.button3.AccessibleDescription = null;
            this.button3.AccessibleName = null;
            resources.ApplyResources(this.button3, "button3");
            this.button3.BackgroundImage = null;
            this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button3.Font = null;
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.AccessibleDescription = null;
            this.tabControl1.AccessibleName = null;
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.BackgroundImage = null;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Font = null;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.AccessibleDescription = null;
            this.tabPage1.AccessibleName = null;
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.BackgroundImage = null;
            this.tabPage1.Controls.Add(this.ckbUpdateDataFromDB);
            this.tabPage1.Controls.Add(this.ckbSelectDataSetting);
            this.tabPage1.Controls.Add(this.ckbisAccordingtoBills);
            this.tabPage1.Controls.Add(this.cmbSeparateChar);
            this.tabPage1.Controls.Add(this.ckbInsertDB);
            this.tabPage1.Controls.Add(this.ckbisLocalQuery);
            this.tabPage1.Controls.Add(this.cmbdefaultTransFileVer);
            this.tabPage1.Controls.Add(this.ckbhasNumberDigit);
            this.tabPage1.Controls.Add(this.cmbdefaultNumber);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.btnSetup);
            this.tabPage1.Controls.Add(this.ckbisInsertSoftwareDB);
            this.tabPage1.Controls.Add(this.btnSetDBString);
            this.tabPage1.Controls.Add(this.cmbdefaultUsedSoftwareFlag);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.cmbdefaultUsedSoftware);
            this.tabPage1.Controls.Add(this.ckbisBarcodeRepeat);
            this.tabPage1.Controls.Add(this.cmbdefaultSkinFile);
            this.tabPage1.Controls.Add(this.btnFileFormatSet);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.cmbdefaultSkinName);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Controls.Add(this.cmbdefaultComPort);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.ckbisLocalBackup);
            this.tabPage1.Controls.Add(this.ckbisOutputCursorKey);
            this.tabPage1.Controls.Add(this.ckbisAutoRunOnStart);
            this.tabPage1.Controls.Add(this.cmbdefaultInterfaceType);
            this.tabPage1.Controls.Add(this.lblInterfaceType);
            this.tabPage1.Font = null;
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // ckbUpdateDataFromDB
            // 
            this.ckbUpdateDataFromDB.AccessibleDescription = null;
            this.ckbUpdateDataFromDB.AccessibleName = null;
            resources.ApplyResources(this.ckbUpdateDataFromDB, "ckbUpdateDataFromDB");
            this.ckbUpdateDataFromDB.BackgroundImage = null;
            this.ckbUpdateDataFromDB.Font = null;
            this.ckbUpdateDataFromDB.Name = "ckbUpdateDataFromDB";
            this.ckbUpdateDataFromDB.UseVisualStyleBackColor = true;
            // 
            // ckbSelectDataSetting
            // 
            this.ckbSelectDataSetting.AccessibleDescription = null;
            this.ckbSelectDataSetting.AccessibleName = null;
            resources.ApplyResources(this.ckbSelectDataSetting, "ckbSelectDataSetting");
            this.ckbSelectDataSetting.BackgroundImage = null;
            this.ckbSelectDataSetting.Font = null;
            this.ckbSelectDataSetting.Name = "ckbSelectDataSetting";
            this.ckbSelectDataSetting.UseVisualStyleBackColor = true;
            // 
            // ckbisAccordingtoBills
            // 
            this.ckbisAccordingtoBills.AccessibleDescription = null;
            this.ckbisAccordingtoBills.AccessibleName = null;
            resources.ApplyResources(this.ckbisAccordingtoBills, "ckbisAccordingtoBills");
            this.ckbisAccordingtoBills.BackgroundImage = null;
            this.ckbisAccordingtoBills.Font = null;
            this.ckbisAccordingtoBills.Name = "ckbisAccordingtoBills";
            this.ckbisAccordingtoBills.UseVisualStyleBackColor = true;
            this.ckbisAccordingtoBills.CheckedChanged += new System.EventHandler(this.ckbisAccordingtoBills_CheckedChanged);
            // 
            // cmbSeparateChar
            // 
            this.cmbSeparateChar.AccessibleDescription = null;
            this.cmbSeparateChar.AccessibleName = null;
            this.cmbSeparateChar.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.cmbSeparateChar, "cmbSeparateChar");
            this.cmbSeparateChar.BackgroundImage = null;
            this.cmbSeparateChar.Font = null;
            this.cmbSeparateChar.FormattingEnabled = true;
            this.cmbSeparateChar.Items.AddRange(new object[] {
            resources.GetString("cmbSeparateChar.Items"),
            resources.GetString("cmbSeparateChar.Items1"),
            resources.GetString("cmbSeparateChar.Items2"),
            resources.GetString("cmbSeparateChar.Items3"),
            resources.GetString("cmbSeparateChar.Items4")});
            this.cmbSeparateChar.Name = "cmbSeparateChar";
            this.cmbSeparateChar.SelectedIndexChanged += new System.EventHandler(this.cmbSeparateChar_SelectedIndexChanged);
            // 
            // ckbInsertDB
            // 
            this.ckbInsertDB.AccessibleDescription = null;
            this.ckbInsertDB.AccessibleName = null;
            resources.ApplyResources(this.ckbInsertDB, "ckbInsertDB");
            this.ckbInsertDB.BackgroundImage = null;
            this.ckbInsertDB.Font = null;
            this.ckbInsertDB.Name = "ckbInsertDB";
            this.ckbInsertDB.UseVisualStyleBackColor = true;
            this.ckbInsertDB.CheckedChanged += new System.EventHandler(this.ckbInsertDB_CheckedChanged);
            // 
            // ckbisLocalQuery
            // 
            this.ckbisLocalQuery.AccessibleDescription = null;
            this.ckbisLocalQuery.AccessibleName = null;
            resources.ApplyResources(this.ckbisLocalQuery, "ckbisLocalQuery");
            this.ckbisLocalQuery.BackgroundImage = null;
            this.ckbisLocalQuery.Font = null;
            this.ckbisLocalQuery.Name = "ckbisLocalQuery";
            this.ckbisLocalQuery.UseVisualStyleBackColor = true;
            this.ckbisLocalQuery.CheckedChanged += new System.EventHandler(this.ckbisLocalQuery_CheckedChanged);
            // 
            // cmbdefaultTransFileVer
            // 
            this.cmbdefaultTransFileVer.AccessibleDescription = null;
            this.cmbdefaultTransFileVer.AccessibleName = null;
            resources.ApplyResources(this.cmbdefaultTransFileVer, "cmbdefaultTransFileVer");
            this.cmbdefaultTransFileVer.BackgroundImage = null;
            this.cmbdefaultTransFileVer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbdefaultTransFileVer.Font = null;
            this.cmbdefaultTransFileVer.Items.AddRange(new object[] {
            resources.GetString("cmbdefaultTransFileVer.Items"),
            resources.GetString("cmbdefaultTransFileVer.Items1"),
            resources.GetString("cmbdefaultTransFileVer.Items2"),
            resources.GetString("cmbdefaultTransFileVer.Items3"),
            resources.GetString("cmbdefaultTransFileVer.Items4")});
            this.cmbdefaultTransFileVer.Name = "cmbdefaultTransFileVer";
            // 
            // ckbhasNumberDigit
            // 
            this.ckbhasNumberDigit.AccessibleDescription = null;
            this.ckbhasNumberDigit.AccessibleName = null;
            resources.ApplyResources(this.ckbhasNumberDigit, "ckbhasNumberDigit");
            this.ckbhasNumberDigit.BackgroundImage = null;
            this.ckbhasNumberDigit.Font = null;
            this.ckbhasNumberDigit.Name = "ckbhasNumberDigit";
            this.ckbhasNumberDigit.UseVisualStyleBackColor = true;
            // 
            // cmbdefaultNumber
            // 
            this.cmbdefaultNumber.AccessibleDescription = null;
            this.cmbdefaultNumber.AccessibleName = null;
            resources.ApplyResources(this.cmbdefaultNumber, "cmbdefaultNumber");
            this.cmbdefaultNumber.BackgroundImage = null;
            this.cmbdefaultNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbdefaultNumber.Font = null;
            this.cmbdefaultNumber.Items.AddRange(new object[] {
            resources.GetString("cmbdefaultNumber.Items"),
            resources.GetString("cmbdefaultNumber.Items1"),
            resources.GetString("cmbdefaultNumber.Items2"),
            resources.GetString("cmbdefaultNumber.Items3"),
            resources.GetString("cmbdefaultNumber.Items4"),
            resources.GetString("cmbdefaultNumber.Items5")});
            this.cmbdefaultNumber.Name = "cmbdefaultNumber";
            this.cmbdefaultNumber.SelectedIndexChanged += new System.EventHandler(this.cmbdefaultNumber_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Font = null;
            this.label4.Name = "label4";
            this.label4.Click += new System.EventHandler(this.label4_Click);
            // 
            // btnSetup
            // 
            this.btnSetup.AccessibleDescription = null;
            this.btnSetup.AccessibleName = null;
            this.btnSetup.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.btnSetup, "btnSetup");
            this.btnSetup.BackgroundImage = null;
            this.btnSetup.Font = null;
            this.btnSetup.Name = "btnSetup";
            this.btnSetup.UseVisualStyleBackColor = true;
            this.btnSetup.Click += new System.EventHandler(this.btnSetup_Click);
            // 
            // ckbisInsertSoftwareDB
            // 
            this.ckbisInsertSoftwareDB.AccessibleDescription = null;
            this.ckbisInsertSoftwareDB.AccessibleName = null;
            resources.ApplyResources(this.ckbisInsertSoftwareDB, "ckbisInsertSoftwareDB");
            this.ckbisInsertSoftwareDB.BackgroundImage = null;
            this.ckbisInsertSoftwareDB.Font = null;
            this.ckbisInsertSoftwareDB.Name = "ckbisInsertSoftwareDB";
            this.ckbisInsertSoftwareDB.UseVisualStyleBackColor = true;
            this.ckbisInsertSoftwareDB.CheckedChanged += new System.EventHandler(this.ckbisInsertSoftwareDB_CheckedChanged);
            // 
            // btnSetDBString
            // 
            this.btnSetDBString.AccessibleDescription = null;
            this.btnSetDBString.AccessibleName = null;
            this.btnSetDBString.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.btnSetDBString, "btnSetDBString");
            this.btnSetDBString.BackgroundImage = null;
            this.btnSetDBString.Font = null;
            this.btnSetDBString.Name = "btnSetDBString";
            this.btnSetDBString.UseVisualStyleBackColor = true;
            this.btnSetDBString.Click += new System.EventHandler(this.btnSetDBString_Click);
            // 
            // cmbdefaultUsedSoftwareFlag
            // 
            this.cmbdefaultUsedSoftwareFlag.AccessibleDescription = null;
            this.cmbdefaultUsedSoftwareFlag.AccessibleName = null;
            resources.ApplyResources(this.cmbdefaultUsedSoftwareFlag, "cmbdefaultUsedSoftwareFlag");
            this.cmbdefaultUsedSoftwareFlag.BackgroundImage = null;
            this.cmbdefaultUsedSoftwareFlag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbdefaultUsedSoftwareFlag.Font = null;
            this.cmbdefaultUsedSoftwareFlag.Items.AddRange(new object[] {
            resources.GetString("cmbdefaultUsedSoftwareFlag.Items"),
            resources.GetString("cmbdefaultUsedSoftwareFlag.Items1"),
            resources.GetString("cmbdefaultUsedSoftwareFlag.Items2"),
            resources.GetString("cmbdefaultUsedSoftwareFlag.Items3")});
            this.cmbdefaultUsedSoftwareFlag.Name = "cmbdefaultUsedSoftwareFlag";
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            // 
            // cmbdefaultUsedSoftware
            // 
            this.cmbdefaultUsedSoftware.AccessibleDescription = null;
            this.cmbdefaultUsedSoftware.AccessibleName = null;
            resources.ApplyResources(this.cmbdefaultUsedSoftware, "cmbdefaultUsedSoftware");
            this.cmbdefaultUsedSoftware.BackgroundImage = null;
            this.cmbdefaultUsedSoftware.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbdefaultUsedSoftware.Font = null;
            this.cmbdefaultUsedSoftware.Items.AddRange(new object[] {
            resources.GetString("cmbdefaultUsedSoftware.Items")});
            this.cmbdefaultUsedSoftware.Name = "cmbdefaultUsedSoftware";
            this.cmbdefaultUsedSoftware.SelectedIndexChanged += new System.EventHandler(this.cmbdefaultUsedSoftware_SelectedIndexChanged);
            // 
            // ckbisBarcodeRepeat
            // 
            this.ckbisBarcodeRepeat.AccessibleDescription = null;
            this.ckbisBarcodeRepeat.AccessibleName = null;
            resources.ApplyResources(this.ckbisBarcodeRepeat, "ckbisBarcodeRepeat");
            this.ckbisBarcodeRepeat.BackgroundImage = null;
            this.ckbisBarcodeRepeat.Font = null;
            this.ckbisBarcodeRepeat.Name = "ckbisBarcodeRepeat";
            this.ckbisBarcodeRepeat.UseVisualStyleBackColor = true;
            // 
            // cmbdefaultSkinFile
            // 
            this.cmbdefaultSkinFile.AccessibleDescription = null;
            this.cmbdefaultSkinFile.AccessibleName = null;
            resources.ApplyResources(this.cmbdefaultSkinFile, "cmbdefaultSkinFile");
            this.cmbdefaultSkinFile.BackgroundImage = null;
            this.cmbdefaultSkinFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbdefaultSkinFile.Font = null;
            this.cmbdefaultSkinFile.Items.AddRange(new object[] {
            resources.GetString("cmbdefaultSkinFile.Items"),
            resources.GetString("cmbdefaultSkinFile.Items1"),
            resources.GetString("cmbdefaultSkinFile.Items2"),
            resources.GetString("cmbdefaultSkinFile.Items3"),
            resources.GetString("cmbdefaultSkinFile.Items4"),
            resources.GetString("cmbdefaultSkinFile.Items5")});
            this.cmbdefaultSkinFile.Name = "cmbdefaultSkinFile";
            // 
            // btnFileFormatSet
            // 
            this.btnFileFormatSet.AccessibleDescription = null;
            this.btnFileFormatSet.AccessibleName = null;
            resources.ApplyResources(this.btnFileFormatSet, "btnFileFormatSet");
            this.btnFileFormatSet.BackgroundImage = null;
            this.btnFileFormatSet.Font = null;
            this.btnFileFormatSet.Name = "btnFileFormatSet";
            this.btnFileFormatSet.UseVisualStyleBackColor = true;
            this.btnFileFormatSet.Click += new System.EventHandler(this.button2_Click);
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // cmbdefaultSkinName
            // 
            this.cmbdefaultSkinName.AccessibleDescription = null;
            this.cmbdefaultSkinName.AccessibleName = null;
            resources.ApplyResources(this.cmbdefaultSkinName, "cmbdefaultSkinName");
            this.cmbdefaultSkinName.BackgroundImage = null;
            this.cmbdefaultSkinName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbdefaultSkinName.Font = null;
            this.cmbdefaultSkinName.Items.AddRange(new object[] {
            resources.GetString("cmbdefaultSkinName.Items"),
            resources.GetString("cmbdefaultSkinName.Items1"),
            resources.GetString("cmbdefaultSkinName.Items2"),
            resources.GetString("cmbdefaultSkinName.Items3"),
            resources.GetString("cmbdefaultSkinName.Items4"),
            resources.GetString("cmbdefaultSkinName.Items5")});
            this.cmbdefaultSkinName.Name = "cmbdefaultSkinName";
            // 
            // groupBox2
            // 
            this.groupBox2.AccessibleDescription = null;
            this.groupBox2.AccessibleName = null;
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.BackgroundImage = null;
            this.groupBox2.Controls.Add(this.cmbBarcodeSeparateNum);
            this.groupBox2.Controls.Add(this.cmbBarcodeBetweenSeparateNum);
            this.groupBox2.Controls.Add(this.cmbBarcodeBetweenSeparate);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.cmbBarcodeSeparate);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.rdnBarcode);
            this.groupBox2.Controls.Add(this.rdnBarcodeNum);
            this.groupBox2.Font = null;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // cmbBarcodeSeparateNum
            // 
            this.cmbBarcodeSeparateNum.AccessibleDescription = null;
            this.cmbBarcodeSeparateNum.AccessibleName = null;
            resources.ApplyResources(this.cmbBarcodeSeparateNum, "cmbBarcodeSeparateNum");
            this.cmbBarcodeSeparateNum.BackgroundImage = null;
            this.cmbBarcodeSeparateNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBarcodeSeparateNum.Font = null;
            this.cmbBarcodeSeparateNum.Items.AddRange(new object[] {
            resources.GetString("cmbBarcodeSeparateNum.Items"),
            resources.GetString("cmbBarcodeSeparateNum.Items1"),
            resources.GetString("cmbBarcodeSeparateNum.Items2"),
            resources.GetString("cmbBarcodeSeparateNum.Items3"),
            resources.GetString("cmbBarcodeSeparateNum.Items4"),
            resources.GetString("cmbBarcodeSeparateNum.Items5"),
            resources.GetString("cmbBarcodeSeparateNum.Items6"),
            resources.GetString("cmbBarcodeSeparateNum.Items7"),
            resources.GetString("cmbBarcodeSeparateNum.Items8"),
            resources.GetString("cmbBarcodeSeparateNum.Items9"),
            resources.GetString("cmbBarcodeSeparateNum.Items10")});
            this.cmbBarcodeSeparateNum.Name = "cmbBarcodeSeparateNum";
            // 
            // cmbBarcodeBetweenSeparateNum
            // 
            this.cmbBarcodeBetweenSeparateNum.AccessibleDescription = null;
            this.cmbBarcodeBetweenSeparateNum.AccessibleName = null;
            resources.ApplyResources(this.cmbBarcodeBetweenSeparateNum, "cmbBarcodeBetweenSeparateNum");
            this.cmbBarcodeBetweenSeparateNum.BackgroundImage = null;
            this.cmbBarcodeBetweenSeparateNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBarcodeBetweenSeparateNum.Font = null;
            this.cmbBarcodeBetweenSeparateNum.Items.AddRange(new object[] {
            resources.GetString("cmbBarcodeBetweenSeparateNum.Items"),
            resources.GetString("cmbBarcodeBetweenSeparateNum.Items1"),
            resources.GetString("cmbBarcodeBetweenSeparateNum.Items2"),
            resources.GetString("cmbBarcodeBetweenSeparateNum.Items3"),
            resources.GetString("cmbBarcodeBetweenSeparateNum.Items4"),
            resources.GetString("cmbBarcodeBetweenSeparateNum.Items5"),
            resources.GetString("cmbBarcodeBetweenSeparateNum.Items6"),
            resources.GetString("cmbBarcodeBetweenSeparateNum.Items7"),
            resources.GetString("cmbBarcodeBetweenSeparateNum.Items8"),
            resources.GetString("cmbBarcodeBetweenSeparateNum.Items9"),
            resources.GetString("cmbBarcodeBetweenSeparateNum.Items10")});
            this.cmbBarcodeBetweenSeparateNum.Name = "cmbBarcodeBetweenSeparateNum";
            // 
            // cmbBarcodeBetweenSeparate
            // 
            this.cmbBarcodeBetweenSeparate.AccessibleDescription = null;
            this.cmbBarcodeBetweenSeparate.AccessibleName = null;
            resources.ApplyResources(this.cmbBarcodeBetweenSeparate, "cmbBarcodeBetweenSeparate");
            this.cmbBarcodeBetweenSeparate.BackgroundImage = null;
            this.cmbBarcodeBetweenSeparate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBarcodeBetweenSeparate.Font = null;
            this.cmbBarcodeBetweenSeparate.FormattingEnabled = true;
            this.cmbBarcodeBetweenSeparate.Items.AddRange(new object[] {
            resources.GetString("cmbBarcodeBetweenSeparate.Items"),
            resources.GetString("cmbBarcodeBetweenSeparate.Items1"),
            resources.GetString("cmbBarcodeBetweenSeparate.Items2"),
            resources.GetString("cmbBarcodeBetweenSeparate.Items3"),
            resources.GetString("cmbBarcodeBetweenSeparate.Items4")});
            this.cmbBarcodeBetweenSeparate.Name = "cmbBarcodeBetweenSeparate";
            // 
            // label6
            // 
            this.label6.AccessibleDescription = null;
            this.label6.AccessibleName = null;
            resources.ApplyResources(this.label6, "label6");
            this.label6.Font = null;
            this.label6.Name = "label6";
            // 
            // cmbBarcodeSeparate
            // 
            this.cmbBarcodeSeparate.AccessibleDescription = null;
            this.cmbBarcodeSeparate.AccessibleName = null;
            resources.ApplyResources(this.cmbBarcodeSeparate, "cmbBarcodeSeparate");
            this.cmbBarcodeSeparate.BackgroundImage = null;
            this.cmbBarcodeSeparate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBarcodeSeparate.Font = null;
            this.cmbBarcodeSeparate.FormattingEnabled = true;
            this.cmbBarcodeSeparate.Items.AddRange(new object[] {
            resources.GetString("cmbBarcodeSeparate.Items"),
            resources.GetString("cmbBarcodeSeparate.Items1"),
            resources.GetString("cmbBarcodeSeparate.Items2"),
            resources.GetString("cmbBarcodeSeparate.Items3"),
            resources.GetString("cmbBarcodeSeparate.Items4")});
            this.cmbBarcodeSeparate.Name = "cmbBarcodeSeparate";
            this.cmbBarcodeSeparate.SelectedIndexChanged += new System.EventHandler(this.cmbBarcodeSeparate_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AccessibleDescription = null;
            this.label5.AccessibleName = null;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Font = null;
            this.label5.Name = "label5";
            this.label5.Click += new System.EventHandler(this.label5_Click);
            // 
            // rdnBarcode
            // 
            this.rdnBarcode.AccessibleDescription = null;
            this.rdnBarcode.AccessibleName = null;
            resources.ApplyResources(this.rdnBarcode, "rdnBarcode");
            this.rdnBarcode.BackgroundImage = null;
            this.rdnBarcode.Checked = true;
            this.rdnBarcode.Font = null;
            this.rdnBarcode.Name = "rdnBarcode";
            this.rdnBarcode.TabStop = true;
            this.rdnBarcode.UseVisualStyleBackColor = true;
            this.rdnBarcode.CheckedChanged += new System.EventHandler(this.rdnBarcodeNum_CheckedChanged);
            // 
            // rdnBarcodeNum
            // 
            this.rdnBarcodeNum.AccessibleDescription = null;
            this.rdnBarcodeNum.AccessibleName = null;
            resources.ApplyResources(this.rdnBarcodeNum, "rdnBarcodeNum");
            this.rdnBarcodeNum.BackgroundImage = null;
            this.rdnBarcodeNum.Font = null;
            this.rdnBarcodeNum.Name = "rdnBarcodeNum";
            this.rdnBarcodeNum.UseVisualStyleBackColor = true;
            this.rdnBarcodeNum.CheckedChanged += new System.EventHandler(this.rdnBarcodeNum_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = null;
            this.groupBox1.AccessibleName = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackgroundImage = null;
            this.groupBox1.Controls.Add(this.rdb433);
            this.groupBox1.Controls.Add(this.rdbBluetooth);
            this.groupBox1.Font = null;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // rdb433
            // 
            this.rdb433.AccessibleDescription = null;
            this.rdb433.AccessibleName = null;
            resources.ApplyResources(this.rdb433, "rdb433");
            this.rdb433.BackgroundImage = null;
            this.rdb433.Checked = true;
            this.rdb433.Font = null;
            this.rdb433.Name = "rdb433";
            this.rdb433.TabStop = true;
            this.rdb433.UseVisualStyleBackColor = true;
            // 
            // rdbBluetooth
            // 
            this.rdbBluetooth.AccessibleDescription = null;
            this.rdbBluetooth.AccessibleName = null;
            resources.ApplyResources(this.rdbBluetooth, "rdbBluetooth");
            this.rdbBluetooth.BackgroundImage = null;
            this.rdbBluetooth.Font = null;
            this.rdbBluetooth.Name = "rdbBluetooth";
            this.rdbBluetooth.UseVisualStyleBackColor = true;
            // 
            // cmbdefaultComPort
            // 
            this.cmbdefaultComPort.AccessibleDescription = null;
            this.cmbdefaultComPort.AccessibleName = null;
            resources.ApplyResources(this.cmbdefaultComPort, "cmbdefaultComPort");
            this.cmbdefaultComPort.BackgroundImage = null;
            this.cmbdefaultComPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbdefaultComPort.Font = null;
            this.cmbdefaultComPort.Items.AddRange(new object[] {
            resources.GetString("cmbdefaultComPort.Items"),
            resources.GetString("cmbdefaultComPort.Items1"),
            resources.GetString("cmbdefaultComPort.Items2")});
            this.cmbdefaultComPort.Name = "cmbdefaultComPort";
            this.cmbdefaultComPort.Enter += new System.EventHandler(this.cmbdefaultComPort_Enter);
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // ckbisLocalBackup
            // 
            this.ckbisLocalBackup.AccessibleDescription = null;
            this.ckbisLocalBackup.AccessibleName = null;
            resources.ApplyResources(this.ckbisLocalBackup, "ckbisLocalBackup");
            this.ckbisLocalBackup.BackgroundImage = null;
            this.ckbisLocalBackup.Font = null;
            this.ckbisLocalBackup.Name = "ckbisLocalBackup";
            this.ckbisLocalBackup.UseVisualStyleBackColor = true;
            this.ckbisLocalBackup.CheckedChanged += new System.EventHandler(this.ckbisLocalBackup_CheckedChanged);
            // 
            // ckbisOutputCursorKey
            // 
            this.ckbisOutputCursorKey.AccessibleDescription = null;
            this.ckbisOutputCursorKey.AccessibleName = null;
            resources.ApplyResources(this.ckbisOutputCursorKey, "ckbisOutputCursorKey");
            this.ckbisOutputCursorKey.BackgroundImage = null;
            this.ckbisOutputCursorKey.Font = null;
            this.ckbisOutputCursorKey.Name = "ckbisOutputCursorKey";
            this.ckbisOutputCursorKey.UseVisualStyleBackColor = true;
            this.ckbisOutputCursorKey.CheckedChanged += new System.EventHandler(this.ckbisOutputCursorKey_CheckedChanged);
            // 
            // ckbisAutoRunOnStart
            // 
            this.ckbisAutoRunOnStart.AccessibleDescription = null;
            this.ckbisAutoRunOnStart.AccessibleName = null;
            resources.ApplyResources(this.ckbisAutoRunOnStart, "ckbisAutoRunOnStart");
            this.ckbisAutoRunOnStart.BackgroundImage = null;
            this.ckbisAutoRunOnStart.Font = null;
            this.ckbisAutoRunOnStart.Name = "ckbisAutoRunOnStart";
            this.ckbisAutoRunOnStart.UseVisualStyleBackColor = true;
            this.ckbisAutoRunOnStart.CheckedChanged += new System.EventHandler(this.ckbisAutoRunOnStart_CheckedChanged);
            // 
            // cmbdefaultInterfaceType
            // 
            this.cmbdefaultInterfaceType.AccessibleDescription = null;
            this.cmbdefaultInterfaceType.AccessibleName = null;
            resources.ApplyResources(this.cmbdefaultInterfaceType, "cmbdefaultInterfaceType");
            this.cmbdefaultInterfaceType.BackgroundImage = null;
            this.cmbdefaultInterfaceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbdefaultInterfaceType.Font = null;
            this.cmbdefaultInterfaceType.Name = "cmbdefaultInterfaceType";
            // 
            // lblInterfaceType
            // 
            this.lblInterfaceType.AccessibleDescription = null;
            this.lblInterfaceType.AccessibleName = null;
            resources.ApplyResources(this.lblInterfaceType, "lblInterfaceType");
            this.lblInterfaceType.Font = null;
            this.lblInterfaceType.Name = "lblInterfaceType";
            // 
            // FrmParameter
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = null;
            this.Name = "FrmParameter";
            this.Load += new System.EventHandler(this.FrmParameter_Load);
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.CheckBox ckbisLocalBackup;
        private System.Windows.Forms.CheckBox ckbisOutputCursorKey;
        private System.Windows.Forms.CheckBox ckbisAutoRunOnStart;
        private System.Windows.Forms.ComboBox cmbdefaultInterfaceType;
        private System.Windows.Forms.Label lblInterfaceType;
        private System.Windows.Forms.ComboBox cmbdefaultComPort;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rdb433;
        private System.Windows.Forms.RadioButton rdbBluetooth;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbdefaultSkinName;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton rdnBarcodeNum;
        private System.Windows.Forms.Button btnFileFormatSet;
        private System.Windows.Forms.RadioButton rdnBarcode;
        private System.Windows.Forms.ComboBox cmbdefaultSkinFile;
        private System.Windows.Forms.CheckBox ckbisBarcodeRepeat;
        private System.Windows.Forms.ComboBox cmbdefaultUsedSoftwareFlag;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbdefaultUsedSoftware;
        private System.Windows.Forms.Button btnSetDBString;
        private System.Windows.Forms.CheckBox ckbisInsertSoftwareDB;
        private System.Windows.Forms.Button btnSetup;
        private System.Windows.Forms.ComboBox cmbdefaultNumber;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox ckbhasNumberDigit;
        private System.Windows.Forms.ComboBox cmbdefaultTransFileVer;
        private System.Windows.Forms.CheckBox ckbisLocalQuery;
        private System.Windows.Forms.CheckBox ckbInsertDB;
        private System.Windows.Forms.ComboBox cmbSeparateChar;
        private System.Windows.Forms.ComboBox cmbBarcodeSeparate;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cmbBarcodeBetweenSeparate;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cmbBarcodeBetweenSeparateNum;
        private System.Windows.Forms.ComboBox cmbBarcodeSeparateNum;
        private System.Windows.Forms.CheckBox ckbisAccordingtoBills;
        private System.Windows.Forms.CheckBox ckbSelectDataSetting;
        private System.Windows.Forms.CheckBox ckbUpdateDataFromDB;
    }
}
