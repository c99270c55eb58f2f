namespace iShopFSMini.EPricePrint
{
    partial class MainForm
    {
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.GetSheet = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pasteImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteOLEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteNewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导出为文件ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导出明细ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.采购ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.采购订单ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.直调入库单ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.直调出库单ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.存货盘点单ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.批发销售单ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.促销单据ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dM促销单据ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.商品调价单ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.会员限量特价单ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.从3700盘点机导入ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tlsItemSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.tlsDesign = new System.Windows.Forms.ToolStripMenuItem();
            this.tlsPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.tlsPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.tlsPrintSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.tlsMore = new System.Windows.Forms.ToolStripMenuItem();
            this.tlsUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.tlsHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tlsReturnLogin = new System.Windows.Forms.ToolStripMenuItem();
            this.tlsExit = new System.Windows.Forms.ToolStripMenuItem();
            this.tlsItemAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.tlsItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tlsItemDeleteAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tlsRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.批量修改打印份数ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tlsViewHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tlsAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.MainMenu = new System.Windows.Forms.MenuStrip();
            this.ribbonMenuButton1 = new RibbonStyle.RibbonMenuButton();
            this.ribbonMenuButton3 = new RibbonStyle.RibbonMenuButton();
            this.ribbonMenuButton5 = new RibbonStyle.RibbonMenuButton();
            this.ribbonMenuButton2 = new RibbonStyle.RibbonMenuButton();
            this.ribbonMenuButton4 = new RibbonStyle.RibbonMenuButton();
            this.ribbonMenuButton6 = new RibbonStyle.RibbonMenuButton();
            this.ribbonMenuButton8 = new RibbonStyle.RibbonMenuButton();
            this.ribbonMenuButton7 = new RibbonStyle.RibbonMenuButton();
            this.panelEx1 = new EVMETOR.ExControls.UControl.PanelEx();
            this.panelEx2 = new EVMETOR.ExControls.UControl.PanelEx();
            this.panelEx3 = new EVMETOR.ExControls.UControl.PanelEx();
            this.panelEx4 = new EVMETOR.ExControls.UControl.PanelEx();
            this.chkSubNo = new System.Windows.Forms.CheckBox();
            this.cbxUseSubName = new System.Windows.Forms.CheckBox();
            this.chkBarcode = new System.Windows.Forms.CheckBox();
            this.chkCZPrice = new System.Windows.Forms.CheckBox();
            this.chkhh = new System.Windows.Forms.CheckBox();
            this.chkEliminate = new System.Windows.Forms.CheckBox();
            this.cbxRandomNum = new System.Windows.Forms.CheckBox();
            this.cbWarnPage = new System.Windows.Forms.CheckBox();
            this.txtRandomNum = new System.Windows.Forms.NumericUpDown();
            this.numWarn = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.dtpTime = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.dtpNewTime = new System.Windows.Forms.DateTimePicker();
            this.dataGridView1 = new iShopFSMini.Window.Forms.MyDataGridView();
            this.GetSheet.SuspendLayout();
            this.MainMenu.SuspendLayout();
            this.panelEx1.SuspendLayout();
            this.panelEx2.SuspendLayout();
            this.panelEx3.SuspendLayout();
            this.panelEx4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRandomNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWarn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // GetSheet
            // 
            this.GetSheet.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pasteImageToolStripMenuItem,
            this.pasteTextToolStripMenuItem,
            this.pasteOLEToolStripMenuItem,
            this.pasteNewToolStripMenuItem,
            this.导出为文件ToolStripMenuItem,
            this.导出明细ToolStripMenuItem});
            this.GetSheet.Name = "GetSheet";
            // 
            // pasteTextToolStripMenuItem
            // 
            this.pasteTextToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.采购ToolStripMenuItem,
            this.采购订单ToolStripMenuItem,
            this.直调入库单ToolStripMenuItem,
            this.直调出库单ToolStripMenuItem,
            this.存货盘点单ToolStripMenuItem,
            this.批发销售单ToolStripMenuItem,
            this.促销单据ToolStripMenuItem,
            this.dM促销单据ToolStripMenuItem,
            this.商品调价单ToolStripMenuItem,
            this.会员限量特价单ToolStripMenuItem,
            this.从3700盘点机导入ToolStripMenuItem});
            this.pasteImageToolStripMenuItem.Name = "pasteImageToolStripMenuItem";
            this.pasteImageToolStripMenuItem.Text = "选择商品";
            this.pasteTextToolStripMenuItem.Name = "pasteTextToolStripMenuItem";
            this.pasteTextToolStripMenuItem.Text = "从单据导入";
            this.pasteOLEToolStripMenuItem.Name = "pasteOLEToolStripMenuItem";
            this.pasteOLEToolStripMenuItem.Text = "从文本导入";
            this.pasteNewToolStripMenuItem.Name = "pasteNewToolStripMenuItem";
            this.pasteNewToolStripMenuItem.Text = "导入新品";
            this.导出为文件ToolStripMenuItem.Name = "导出为文件ToolStripMenuItem";
            this.导出为文件ToolStripMenuItem.Text = "导出货号";
            this.导出明细ToolStripMenuItem.Name = "导出明细ToolStripMenuItem";
            this.导出明细ToolStripMenuItem.Text = "导出明细";
            this.采购ToolStripMenuItem.Name = "采购ToolStripMenuItem";
            this.采购ToolStripMenuItem.Text = "采购单";
            this.采购订单ToolStripMenuItem.Name = "采购订单ToolStripMenuItem";
            this.采购订单ToolStripMenuItem.Text = "采购订单";
            this.直调入库单ToolStripMenuItem.Name = "直调入库单ToolStripMenuItem";
            this.直调入库单ToolStripMenuItem.Text = "直调入库单";
            this.直调出库单ToolStripMenuItem.Name = "直调出库单ToolStripMenuItem";
            this.直调出库单ToolStripMenuItem.Text = "直调出库单";
            this.存货盘点单ToolStripMenuItem.Name = "存货盘点单ToolStripMenuItem";
            this.存货盘点单ToolStripMenuItem.Text = "存货盘点单";
            this.批发销售单ToolStripMenuItem.Name = "批发销售单ToolStripMenuItem";
            this.批发销售单ToolStripMenuItem.Text = "批发销售单";
            this.促销单据ToolStripMenuItem.Name = "促销单据ToolStripMenuItem";
            this.促销单据ToolStripMenuItem.Text = "促销单据";
            this.dM促销单据ToolStripMenuItem.Name = "dM促销单据ToolStripMenuItem";
            this.dM促销单据ToolStripMenuItem.Text = "DM促销单据";
            this.商品调价单ToolStripMenuItem.Name = "商品调价单ToolStripMenuItem";
            this.商品调价单ToolStripMenuItem.Text = "商品调价单";
            this.会员限量特价单ToolStripMenuItem.Name = "会员限量特价单ToolStripMenuItem";
            this.会员限量特价单ToolStripMenuItem.Text = "会员限量特价单";
            this.从3700盘点机导入ToolStripMenuItem.Name = "从3700盘点机导入ToolStripMenuItem";
            this.从3700盘点机导入ToolStripMenuItem.Text = "从3700盘点机导入";
            this.tlsItemSelect.Name = "tlsItemSelect";
            this.tlsItemSelect.Text = "商品";
            this.tlsDesign.Name = "tlsDesign";
            this.tlsDesign.Text = "设计";
            this.tlsPreview.Name = "tlsPreview";
            this.tlsPreview.Text = "预览";
            this.tlsPrint.Name = "tlsPrint";
            this.tlsPrint.Text = "打印";
            this.tlsPrintSetup.Name = "tlsPrintSetup";
            this.tlsPrintSetup.Text = "打印设置";
            this.tlsMore.Name = "tlsMore";
            this.tlsMore.Text = "更多";
            this.tlsUpdate.Name = "tlsUpdate";
            this.tlsUpdate.Text = "升级";
            this.tlsHelp.Name = "tlsHelp";
            this.tlsHelp.Text = "帮助";
            this.tlsReturnLogin.Name = "tlsReturnLogin";
            this.tlsReturnLogin.Text = "返回登录";
            this.tlsExit.Name = "tlsExit";
            this.tlsExit.Text = "退出";
            this.tlsItemAdd.Name = "tlsItemAdd";
            this.tlsItemAdd.Text = "新增行";
            this.tlsItemDelete.Name = "tlsItemDelete";
            this.tlsItemDelete.Text = "删除行";
            this.tlsItemDeleteAll.Name = "tlsItemDeleteAll";
            this.tlsItemDeleteAll.Text = "清空";
            this.tlsRefresh.Name = "tlsRefresh";
            this.tlsRefresh.Text = "刷新";
            this.批量修改打印份数ToolStripMenuItem.Name = "批量修改打印份数ToolStripMenuItem";
            this.批量修改打印份数ToolStripMenuItem.Text = "批量修改打印份数";
            this.tlsViewHelp.Name = "tlsViewHelp";
            this.tlsViewHelp.Text = "查看帮助";
            this.tlsAbout.Name = "tlsAbout";
            this.tlsAbout.Text = "关于";
            // 
            // MainMenu
            // 
            this.MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlsItemSelect,
            this.tlsDesign,
            this.tlsPreview,
            this.tlsPrint,
            this.tlsPrintSetup,
            this.tlsMore,
            this.tlsUpdate,
            this.tlsHelp,
            this.tlsReturnLogin,
            this.tlsExit});
            this.MainMenu.Location = new System.Drawing.Point(0, 0);
            this.MainMenu.Name = "MainMenu";
            this.MainMenu.Size = new System.Drawing.Size(984, 25);
            this.tlsMore.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlsItemAdd,
            this.tlsItemDelete,
            this.tlsItemDeleteAll,
            this.tlsRefresh,
            this.批量修改打印份数ToolStripMenuItem});
            this.tlsHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlsViewHelp,
            this.tlsAbout});
            this.tlsItemSelect.DropDown = this.GetSheet;
            this.tlsDesign.Tag = "design";
            this.tlsPreview.Tag = "preview";
            this.tlsPrint.Tag = "print";
            this.tlsUpdate.Visible = false;
            this.tlsDesign.DropDownOpening += new System.EventHandler(this.printSource_Opening);
            this.tlsPreview.DropDownOpening += new System.EventHandler(this.printSource_Opening);
            this.tlsPrint.DropDownOpening += new System.EventHandler(this.printSource_Opening);
            this.tlsItemAdd.Click += new System.EventHandler(this.tlsItemAdd_Click);
            this.tlsItemDelete.Click += new System.EventHandler(this.ribbonMenuButton3_Click);
            this.tlsItemDeleteAll.Click += new System.EventHandler(this.ribbonMenuButton5_Click);
            this.tlsRefresh.Click += new System.EventHandler(this.tlsRefresh_Click);
            this.tlsPrintSetup.Click += new System.EventHandler(this.ribbonMenuButton7_Click);
            this.tlsAbout.Click += new System.EventHandler(this.tlsAbout_Click);
            this.tlsExit.Click += new System.EventHandler(this.tlsExit_Click);
            // 
            // panelEx1
            // 
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(984, 56);
            this.ribbonMenuButton1.Location = new System.Drawing.Point(8, 8);
            this.ribbonMenuButton1.Name = "ribbonMenuButton1";
            this.ribbonMenuButton1.Size = new System.Drawing.Size(88, 40);
            this.ribbonMenuButton1.Text = "导入";
            this.ribbonMenuButton1.ContextMenuStrip = this.GetSheet;
            this.panelEx1.Controls.Add(this.ribbonMenuButton1);
            this.ribbonMenuButton3.Location = new System.Drawing.Point(100, 8);
            this.ribbonMenuButton3.Name = "ribbonMenuButton3";
            this.ribbonMenuButton3.Size = new System.Drawing.Size(88, 40);
            this.ribbonMenuButton3.Text = "删除";
            this.panelEx1.Controls.Add(this.ribbonMenuButton3);
            this.ribbonMenuButton5.Location = new System.Drawing.Point(192, 8);
            this.ribbonMenuButton5.Name = "ribbonMenuButton5";
            this.ribbonMenuButton5.Size = new System.Drawing.Size(88, 40);
            this.ribbonMenuButton5.Text = "清空";
            this.panelEx1.Controls.Add(this.ribbonMenuButton5);
            this.ribbonMenuButton2.Location = new System.Drawing.Point(284, 8);
            this.ribbonMenuButton2.Name = "ribbonMenuButton2";
            this.ribbonMenuButton2.Size = new System.Drawing.Size(88, 40);
            this.ribbonMenuButton2.Text = "新建模板";
            this.panelEx1.Controls.Add(this.ribbonMenuButton2);
            this.ribbonMenuButton4.Location = new System.Drawing.Point(376, 8);
            this.ribbonMenuButton4.Name = "ribbonMenuButton4";
            this.ribbonMenuButton4.Size = new System.Drawing.Size(88, 40);
            this.ribbonMenuButton4.Text = "设计";
            this.ribbonMenuButton4.Tag = "design";
            this.ribbonMenuButton4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.printSource_Opening);
            this.panelEx1.Controls.Add(this.ribbonMenuButton4);
            this.ribbonMenuButton6.Location = new System.Drawing.Point(468, 8);
            this.ribbonMenuButton6.Name = "ribbonMenuButton6";
            this.ribbonMenuButton6.Size = new System.Drawing.Size(88, 40);
            this.ribbonMenuButton6.Text = "预览";
            this.ribbonMenuButton6.Tag = "preview";
            this.ribbonMenuButton6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.printSource_Opening);
            this.panelEx1.Controls.Add(this.ribbonMenuButton6);
            this.ribbonMenuButton8.Location = new System.Drawing.Point(560, 8);
            this.ribbonMenuButton8.Name = "ribbonMenuButton8";
            this.ribbonMenuButton8.Size = new System.Drawing.Size(88, 40);
            this.ribbonMenuButton8.Text = "打印";
            this.ribbonMenuButton8.Tag = "print";
            this.ribbonMenuButton8.MouseDown += new System.Windows.Forms.MouseEventHandler(this.printSource_Opening);
            this.panelEx1.Controls.Add(this.ribbonMenuButton8);
            this.ribbonMenuButton7.Location = new System.Drawing.Point(652, 8);
            this.ribbonMenuButton7.Name = "ribbonMenuButton7";
            this.ribbonMenuButton7.Size = new System.Drawing.Size(88, 40);
            this.ribbonMenuButton7.Text = "打印设置";
            this.panelEx1.Controls.Add(this.ribbonMenuButton7);
            // 
            // panelEx2
            // 
            this.panelEx2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.Size = new System.Drawing.Size(984, 32);
            this.chkSubNo.AutoSize = true;
            this.chkSubNo.Location = new System.Drawing.Point(8, 7);
            this.chkSubNo.Name = "chkSubNo";
            this.chkSubNo.Text = "打印自编码";
            this.panelEx2.Controls.Add(this.chkSubNo);
            this.cbxUseSubName.AutoSize = true;
            this.cbxUseSubName.Location = new System.Drawing.Point(108, 7);
            this.cbxUseSubName.Name = "cbxUseSubName";
            this.cbxUseSubName.Text = "使用商品简称";
            this.panelEx2.Controls.Add(this.cbxUseSubName);
            this.chkBarcode.AutoSize = true;
            this.chkBarcode.Location = new System.Drawing.Point(208, 7);
            this.chkBarcode.Name = "chkBarcode";
            this.chkBarcode.Text = "打印条码";
            this.panelEx2.Controls.Add(this.chkBarcode);
            this.chkCZPrice.AutoSize = true;
            this.chkCZPrice.Location = new System.Drawing.Point(308, 7);
            this.chkCZPrice.Name = "chkCZPrice";
            this.chkCZPrice.Text = "按称重价";
            this.panelEx2.Controls.Add(this.chkCZPrice);
            this.chkhh.AutoSize = true;
            this.chkhh.Location = new System.Drawing.Point(408, 7);
            this.chkhh.Name = "chkhh";
            this.chkhh.Text = "换行";
            this.panelEx2.Controls.Add(this.chkhh);
            this.chkEliminate.AutoSize = true;
            this.chkEliminate.Location = new System.Drawing.Point(508, 7);
            this.chkEliminate.Name = "chkEliminate";
            this.chkEliminate.Text = "剔除重复";
            this.panelEx2.Controls.Add(this.chkEliminate);
            this.cbxRandomNum.AutoSize = true;
            this.cbxRandomNum.Location = new System.Drawing.Point(608, 7);
            this.cbxRandomNum.Name = "cbxRandomNum";
            this.cbxRandomNum.Text = "条码加随机数";
            this.panelEx2.Controls.Add(this.cbxRandomNum);
            this.txtRandomNum.Location = new System.Drawing.Point(708, 5);
            this.txtRandomNum.Name = "txtRandomNum";
            this.txtRandomNum.Size = new System.Drawing.Size(45, 21);
            this.txtRandomNum.Visible = false;
            this.panelEx2.Controls.Add(this.txtRandomNum);
            this.cbxRandomNum.Visible = false;
            this.cbWarnPage.AutoSize = true;
            this.cbWarnPage.Location = new System.Drawing.Point(758, 7);
            this.cbWarnPage.Name = "cbWarnPage";
            this.cbWarnPage.Text = "超页提醒";
            this.panelEx2.Controls.Add(this.cbWarnPage);
            this.numWarn.Location = new System.Drawing.Point(858, 5);
            this.numWarn.Name = "numWarn";
            this.numWarn.Size = new System.Drawing.Size(50, 21);
            this.panelEx2.Controls.Add(this.numWarn);
            // 
            // panelEx3
            // 
            this.panelEx3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx3.Name = "panelEx3";
            this.panelEx3.Size = new System.Drawing.Size(984, 32);
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 9);
            this.label1.Name = "label1";
            this.label1.Text = "促销日期：";
            this.dtpTime.Location = new System.Drawing.Point(80, 5);
            this.dtpTime.CustomFormat = "yyyy-MM-dd";
            this.dtpTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpTime.Name = "dtpTime";
            this.dtpTime.Size = new System.Drawing.Size(130, 21);
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(230, 9);
            this.label2.Name = "label2";
            this.label2.Text = "新品日期：";
            this.dtpNewTime.Location = new System.Drawing.Point(302, 5);
            this.dtpNewTime.CustomFormat = "yyyy-MM-dd";
            this.dtpNewTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpNewTime.Name = "dtpNewTime";
            this.dtpNewTime.Size = new System.Drawing.Size(130, 21);
            this.panelEx3.Controls.Add(this.label1);
            this.panelEx3.Controls.Add(this.dtpTime);
            this.panelEx3.Controls.Add(this.label2);
            this.panelEx3.Controls.Add(this.dtpNewTime);
            // 
            // panelEx4
            // 
            this.panelEx4.Controls.Add(this.dataGridView1);
            this.panelEx4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx4.Name = "panelEx4";
            // 
            // dataGridView1
            // 
            // No grid-made new row: items are added by hand with 新增行 (AddNewDataRows). Mono's grid,
            // bound to the item list, throws out of its OnUserAddedRow when a row is started there.
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 600);
            this.Controls.Add(this.panelEx4);
            this.Controls.Add(this.panelEx3);
            this.Controls.Add(this.panelEx2);
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.MainMenu);
            this.MainMenuStrip = this.MainMenu;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "价格标签";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.GetSheet.ResumeLayout(false);
            this.MainMenu.ResumeLayout(false);
            this.MainMenu.PerformLayout();
            this.panelEx1.ResumeLayout(false);
            this.panelEx2.ResumeLayout(false);
            this.panelEx2.PerformLayout();
            this.panelEx3.ResumeLayout(false);
            this.panelEx3.PerformLayout();
            this.panelEx4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtRandomNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWarn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
