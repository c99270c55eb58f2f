namespace PubConsole
{
    partial class UCPromData
    {
        private System.ComponentModel.IContainer components;

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCPromData));
            this.rbExtItem = new PubConsole.RadioButtonEx();
            this.rbOnlItem = new PubConsole.RadioButtonEx();
            this.btnChoose = new PubConsole.ButtonEx();
            this.btnAdd = new PubConsole.ButtonEx();
            this.btnImport = new PubConsole.ButtonEx();
            this.btnDel = new PubConsole.ButtonEx();
            this.dgvData = new PubConsole.DataGridViewEx();
            this.btnExport = new PubConsole.ButtonEx();
            this.btnFormaula = new PubConsole.ButtonEx();
            this.pnlGvData = new PubConsole.PanelFrameEx();
            this.lbGivQty = new PubConsole.LabelEx();
            this.txtGivQty = new PubConsole.TextBoxEx();
            this.btnSet = new PubConsole.ButtonEx();
            this.btnRela = new PubConsole.ButtonEx();
            this.ucItemRela = new PubConsole.UCItemRela();
            this.pnlGvData.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbExtItem
            // 
            this.rbExtItem.AutoSize = true;
            this.rbExtItem.Checked = true;
            this.rbExtItem.Location = new System.Drawing.Point(281, 6);
            this.rbExtItem.Name = "rbExtItem";
            this.rbExtItem.Size = new System.Drawing.Size(107, 16);
            this.rbExtItem.TabIndex = 1;
            this.rbExtItem.TabStop = true;
            this.rbExtItem.Text = "同步更改仓库";
            this.rbExtItem.UseVisualStyleBackColor = true;
            // 
            // rbOnlItem
            // 
            this.rbOnlItem.AutoSize = true;
            this.rbOnlItem.Location = new System.Drawing.Point(291, 27);
            this.rbOnlItem.Name = "rbOnlItem";
            this.rbOnlItem.Size = new System.Drawing.Size(107, 16);
            this.rbOnlItem.TabIndex = 2;
            this.rbOnlItem.Text = "不更改仓库号";
            this.rbOnlItem.UseVisualStyleBackColor = true;
            // 
            // btnChoose
            // 
            this.btnChoose.Enabled = ((bool)(resources.GetObject("btnChoose.Enabled")));
            this.btnChoose.EnterToNextCell = false;
            this.btnChoose.HotKey = System.Windows.Forms.Keys.None;
            this.btnChoose.Image = global::PubConsole.Properties.Resources.Choose;
            this.btnChoose.LabelIndent = 0;
            this.btnChoose.Location = new System.Drawing.Point(416, 21);
            this.btnChoose.Name = "btnChoose";
            this.btnChoose.PanelForm = null;
            this.btnChoose.Size = new System.Drawing.Size(66, 28);
            this.btnChoose.TabIndex = 3;
            this.btnChoose.Text = "选择";
            this.btnChoose.UseVisualStyleBackColor = true;
            this.btnChoose.Click += new System.EventHandler(this.btnChoose_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Enabled = ((bool)(resources.GetObject("btnAdd.Enabled")));
            this.btnAdd.EnterToNextCell = false;
            this.btnAdd.HotKey = System.Windows.Forms.Keys.None;
            this.btnAdd.Image = global::PubConsole.Properties.Resources.Add;
            this.btnAdd.LabelIndent = 0;
            this.btnAdd.Location = new System.Drawing.Point(495, 21);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.PanelForm = null;
            this.btnAdd.Size = new System.Drawing.Size(51, 28);
            this.btnAdd.TabIndex = 4;
            this.btnAdd.Text = "新增";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnImport
            // 
            this.btnImport.Enabled = ((bool)(resources.GetObject("btnImport.Enabled")));
            this.btnImport.EnterToNextCell = false;
            this.btnImport.HotKey = System.Windows.Forms.Keys.None;
            this.btnImport.Image = global::PubConsole.Properties.Resources.Import;
            this.btnImport.LabelIndent = 0;
            this.btnImport.Location = new System.Drawing.Point(431, 20);
            this.btnImport.Name = "btnImport";
            this.btnImport.PanelForm = null;
            this.btnImport.Size = new System.Drawing.Size(65, 29);
            this.btnImport.TabIndex = 5;
            this.btnImport.Text = "导入";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnDel
            // 
            this.btnDel.Enabled = ((bool)(resources.GetObject("btnDel.Enabled")));
            this.btnDel.EnterToNextCell = false;
            this.btnDel.HotKey = System.Windows.Forms.Keys.None;
            this.btnDel.Image = global::PubConsole.Properties.Resources.Delete;
            this.btnDel.LabelIndent = 0;
            this.btnDel.Location = new System.Drawing.Point(546, 21);
            this.btnDel.Name = "btnDel";
            this.btnDel.PanelForm = null;
            this.btnDel.Size = new System.Drawing.Size(52, 28);
            this.btnDel.TabIndex = 6;
            this.btnDel.Text = "删除";
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // dgvData
            // 
            this.dgvData.ContextMenuStrip = null;
            this.dgvData.ContextWhenDataEmpty = null;
            this.dgvData.CurrentColumn = null;
            this.dgvData.DataSource = null;
            this.dgvData.DtSource = null;
            this.dgvData.EnterToNextCell = false;
            this.dgvData.IsShowRowNumber = true;
            this.dgvData.ListColumn = null;
            this.dgvData.Location = new System.Drawing.Point(4, 51);
            this.dgvData.Name = "dgvData";
            this.dgvData.ReadOnly = false;
            this.dgvData.RowTemplate.Height = 23;
            this.dgvData.ShowRowNumer = true;
            this.dgvData.Size = new System.Drawing.Size(956, 462);
            this.dgvData.TabIndex = 7;
            this.dgvData.Text = "dgvDataBalance";
            // 
            // btnExport
            // 
            this.btnExport.Enabled = ((bool)(resources.GetObject("btnExport.Enabled")));
            this.btnExport.EnterToNextCell = false;
            this.btnExport.HotKey = System.Windows.Forms.Keys.None;
            this.btnExport.Image = global::PubConsole.Properties.Resources.Export;
            this.btnExport.LabelIndent = 0;
            this.btnExport.Location = new System.Drawing.Point(354, 21);
            this.btnExport.Name = "btnExport";
            this.btnExport.PanelForm = null;
            this.btnExport.Size = new System.Drawing.Size(68, 28);
            this.btnExport.TabIndex = 8;
            this.btnExport.Text = "导出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnFormaula
            // 
            this.btnFormaula.Enabled = ((bool)(resources.GetObject("btnFormaula.Enabled")));
            this.btnFormaula.EnterToNextCell = false;
            this.btnFormaula.HotKey = System.Windows.Forms.Keys.None;
            this.btnFormaula.Image = global::PubConsole.Properties.Resources.SetForm;
            this.btnFormaula.LabelIndent = 0;
            this.btnFormaula.Location = new System.Drawing.Point(608, 21);
            this.btnFormaula.Name = "btnFormaula";
            this.btnFormaula.PanelForm = null;
            this.btnFormaula.Size = new System.Drawing.Size(92, 28);
            this.btnFormaula.TabIndex = 9;
            this.btnFormaula.Text = "赋值公式";
            this.btnFormaula.UseVisualStyleBackColor = true;
            this.btnFormaula.Click += new System.EventHandler(this.btnFormaula_Click);
            // 
            // pnlGvData
            // 
            this.pnlGvData.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.pnlGvData.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.pnlGvData.BackColor = System.Drawing.Color.Gray;
            this.pnlGvData.Controls.Add(this.lbGivQty);
            this.pnlGvData.Controls.Add(this.btnChoose);
            this.pnlGvData.Controls.Add(this.txtGivQty);
            this.pnlGvData.Controls.Add(this.btnFormaula);
            this.pnlGvData.Controls.Add(this.btnAdd);
            this.pnlGvData.Controls.Add(this.rbExtItem);
            this.pnlGvData.Controls.Add(this.btnImport);
            this.pnlGvData.Controls.Add(this.btnExport);
            this.pnlGvData.Controls.Add(this.rbOnlItem);
            this.pnlGvData.Controls.Add(this.btnDel);
            this.pnlGvData.Controls.Add(this.btnSet);
            this.pnlGvData.Controls.Add(this.dgvData);
            this.pnlGvData.Controls.Add(this.btnRela);
            this.pnlGvData.Location = new System.Drawing.Point(3, 52);
            this.pnlGvData.Name = "pnlGvData";
            this.pnlGvData.PicIndex = 0;
            this.pnlGvData.PicLocation = PubConsole.PanelFrameEx.PicLocationDefine.框内底部;
            this.pnlGvData.Size = new System.Drawing.Size(959, 519);
            this.pnlGvData.TabIndex = 10;
            this.pnlGvData.TileOrBorderPic = false;
            // 
            // lbGivQty
            // 
            this.lbGivQty.AutoSize = true;
            this.lbGivQty.Location = new System.Drawing.Point(11, 24);
            this.lbGivQty.Name = "lbGivQty";
            this.lbGivQty.Size = new System.Drawing.Size(53, 12);
            this.lbGivQty.TabIndex = 11;
            this.lbGivQty.Text = "赠送总量:";
            // 
            // txtGivQty
            // 
            this.txtGivQty.EnterToNextCell = false;
            this.txtGivQty.HotKey = System.Windows.Forms.Keys.None;
            this.txtGivQty.Location = new System.Drawing.Point(71, 22);
            this.txtGivQty.Name = "txtGivQty";
            this.txtGivQty.NumericScale = null;
            this.txtGivQty.Size = new System.Drawing.Size(80, 21);
            this.txtGivQty.TabIndex = 10;
            // 
            // btnSet
            // 
            this.btnSet.Enabled = ((bool)(resources.GetObject("btnSet.Enabled")));
            this.btnSet.EnterToNextCell = false;
            this.btnSet.HotKey = System.Windows.Forms.Keys.None;
            this.btnSet.Image = global::PubConsole.Properties.Resources.SetForm;
            this.btnSet.LabelIndent = 0;
            this.btnSet.Location = new System.Drawing.Point(708, 21);
            this.btnSet.Name = "btnSet";
            this.btnSet.PanelForm = null;
            this.btnSet.Size = new System.Drawing.Size(145, 28);
            this.btnSet.TabIndex = 9;
            this.btnSet.Text = "赋值公式(无门槛)";
            this.btnSet.UseVisualStyleBackColor = true;
            this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
            // 
            // btnRela
            // 
            this.btnRela.Enabled = ((bool)(resources.GetObject("btnRela.Enabled")));
            this.btnRela.EnterToNextCell = false;
            this.btnRela.HotKey = System.Windows.Forms.Keys.None;
            this.btnRela.Image = global::PubConsole.Properties.Resources.SetForm;
            this.btnRela.LabelIndent = 0;
            this.btnRela.Location = new System.Drawing.Point(863, 21);
            this.btnRela.Name = "btnRela";
            this.btnRela.PanelForm = null;
            this.btnRela.Size = new System.Drawing.Size(92, 28);
            this.btnRela.TabIndex = 9;
            this.btnRela.Text = "调价参考";
            this.btnRela.UseVisualStyleBackColor = true;
            this.btnRela.Click += new System.EventHandler(this.btnRela_Click);
            // 
            // ucItemRela
            // 
            this.ucItemRela.BackColor = System.Drawing.SystemColors.Control;
            this.ucItemRela.Location = new System.Drawing.Point(8, 435);
            this.ucItemRela.Name = "ucItemRela";
            this.ucItemRela.Size = new System.Drawing.Size(955, 86);
            this.ucItemRela.TabIndex = 10;
            this.ucItemRela.Visible = false;
            // 
            // UCPromData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlGvData);
            this.Controls.Add(this.ucItemRela);
            this.Name = "UCPromData";
            this.Size = new System.Drawing.Size(968, 577);
            this.SizeChanged += new System.EventHandler(this.UCPromData_SizeChanged);
            this.Load += new System.EventHandler(this.UCPromData_Load);
            this.pnlGvData.ResumeLayout(false);
            this.pnlGvData.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private RadioButtonEx rbExtItem;
        private RadioButtonEx rbOnlItem;
        private ButtonEx btnChoose;
        private ButtonEx btnAdd;
        private ButtonEx btnImport;
        private ButtonEx btnDel;
        private DataGridViewEx dgvData;
        private ButtonEx btnExport;
        private ButtonEx btnFormaula;
        private PanelFrameEx pnlGvData;
        private LabelEx lbGivQty;
        private TextBoxEx txtGivQty;
        private ButtonEx btnSet;
        private ButtonEx btnRela;
        private UCItemRela ucItemRela;
    }
}
