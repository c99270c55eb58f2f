namespace GarriVio
{
    partial class FrmExistSheet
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmExistSheet));
            this.datag = new System.Windows.Forms.DataGridView();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnEsc = new System.Windows.Forms.Button();
            this.btnAll = new System.Windows.Forms.Button();
            this.sheet_type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sheet_no = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.iPDANo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.datag)).BeginInit();
            this.SuspendLayout();
            // 
            // datag
            // 
            this.datag.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.datag.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.sheet_type,
            this.sheet_no,
            this.iPDANo});
            this.datag.Location = new System.Drawing.Point(1, 2);
            this.datag.Name = "datag";
            this.datag.RowTemplate.Height = 23;
            this.datag.Size = new System.Drawing.Size(408, 248);
            this.datag.TabIndex = 0;
            this.datag.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.datag_CellDoubleClick);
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
            // btnAll
            // 
            this.btnAll.Location = new System.Drawing.Point(146, 256);
            this.btnAll.Name = "btnAll";
            this.btnAll.Size = new System.Drawing.Size(75, 23);
            this.btnAll.TabIndex = 3;
            this.btnAll.Text = "全选";
            this.btnAll.UseVisualStyleBackColor = true;
            this.btnAll.Click += new System.EventHandler(this.btnAll_Click);
            // 
            // sheet_type
            // 
            this.sheet_type.DataPropertyName = "sheet_type";
            this.sheet_type.HeaderText = "单据类型";
            this.sheet_type.Name = "sheet_type";
            this.sheet_type.Width = 80;
            // 
            // sheet_no
            // 
            this.sheet_no.DataPropertyName = "sheet_no";
            this.sheet_no.HeaderText = "单号";
            this.sheet_no.Name = "sheet_no";
            this.sheet_no.Width = 150;
            // 
            // iPDANo
            // 
            this.iPDANo.DataPropertyName = "iPDANo";
            this.iPDANo.HeaderText = "盘点机序号";
            this.iPDANo.Name = "iPDANo";
            // 
            // FrmExistSheet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(411, 285);
            this.Controls.Add(this.btnAll);
            this.Controls.Add(this.btnEsc);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.datag);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmExistSheet";
            this.Text = "单据选择";
            this.Load += new System.EventHandler(this.FrmExistSheet_Load);
            ((System.ComponentModel.ISupportInitialize)(this.datag)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.DataGridView datag;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnEsc;
        private System.Windows.Forms.Button btnAll;
        private System.Windows.Forms.DataGridViewTextBoxColumn sheet_type;
        private System.Windows.Forms.DataGridViewTextBoxColumn sheet_no;
        private System.Windows.Forms.DataGridViewTextBoxColumn iPDANo;
    }
}
