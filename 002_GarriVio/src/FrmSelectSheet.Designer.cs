namespace GarriVio
{
    partial class FrmSelectSheet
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
            this.datag = new System.Windows.Forms.DataGridView();
            this.sheetNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.suNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sheetTypeCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnEsc = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.datag)).BeginInit();
            this.SuspendLayout();
            // 
            // datag
            // 
            this.datag.AllowUserToAddRows = false;
            this.datag.AutoGenerateColumns = false;
            this.datag.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.datag.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.sheetNo,
            this.suNo,
            this.sheetTypeCol});
            this.datag.Location = new System.Drawing.Point(1, 2);
            this.datag.MultiSelect = false;
            this.datag.Name = "datag";
            this.datag.ReadOnly = true;
            this.datag.RowTemplate.Height = 23;
            this.datag.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.datag.Size = new System.Drawing.Size(408, 248);
            this.datag.TabIndex = 0;
            this.datag.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.datag_CellDoubleClick);
            // 
            // sheetNo
            // 
            this.sheetNo.DataPropertyName = "sheetNo";
            this.sheetNo.HeaderText = "单号";
            this.sheetNo.Name = "sheetNo";
            this.sheetNo.Width = 150;
            // 
            // suNo
            // 
            this.suNo.DataPropertyName = "suNo";
            this.suNo.HeaderText = "供应商编码";
            this.suNo.Name = "suNo";
            // 
            // sheetTypeCol
            // 
            this.sheetTypeCol.DataPropertyName = "sheetType";
            this.sheetTypeCol.HeaderText = "单据类型";
            this.sheetTypeCol.Name = "sheetTypeCol";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(235, 256);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnEsc
            // 
            this.btnEsc.Location = new System.Drawing.Point(326, 256);
            this.btnEsc.Name = "btnEsc";
            this.btnEsc.Size = new System.Drawing.Size(75, 23);
            this.btnEsc.TabIndex = 2;
            this.btnEsc.Text = "取消";
            this.btnEsc.UseVisualStyleBackColor = true;
            this.btnEsc.Click += new System.EventHandler(this.btnEsc_Click);
            // 
            // FrmSelectSheet
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnEsc;
            this.ClientSize = new System.Drawing.Size(411, 285);
            this.Controls.Add(this.btnEsc);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.datag);
            this.Name = "FrmSelectSheet";
            this.Text = "单据选择";
            this.Load += new System.EventHandler(this.FrmSelectSheet_Load);
            ((System.ComponentModel.ISupportInitialize)(this.datag)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.DataGridView datag;
        private System.Windows.Forms.DataGridViewTextBoxColumn sheetNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn suNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn sheetTypeCol;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnEsc;
    }
}
