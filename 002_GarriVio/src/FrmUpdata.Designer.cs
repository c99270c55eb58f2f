namespace GarriVio
{
    partial class FrmUpdata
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
            this.cmbSheetType = new System.Windows.Forms.ComboBox();
            this.lblCheckNo = new System.Windows.Forms.Label();
            this.cbbCheckNo = new System.Windows.Forms.ComboBox();
            this.dgvSheet = new System.Windows.Forms.DataGridView();
            this.dgvDetail = new System.Windows.Forms.DataGridView();
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnCreate = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSheet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDetail)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "单据类型：";
            // 
            // cmbSheetType
            // 
            this.cmbSheetType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSheetType.Location = new System.Drawing.Point(80, 11);
            this.cmbSheetType.Name = "cmbSheetType";
            this.cmbSheetType.Size = new System.Drawing.Size(120, 20);
            this.cmbSheetType.TabIndex = 0;
            this.cmbSheetType.SelectedIndexChanged += new System.EventHandler(this.cmbSheetType_SelectedIndexChanged);
            // 
            // lblCheckNo
            // 
            this.lblCheckNo.AutoSize = true;
            this.lblCheckNo.Location = new System.Drawing.Point(220, 15);
            this.lblCheckNo.Name = "lblCheckNo";
            this.lblCheckNo.Text = "盘点批次：";
            // 
            // cbbCheckNo
            // 
            this.cbbCheckNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbCheckNo.Location = new System.Drawing.Point(288, 11);
            this.cbbCheckNo.Name = "cbbCheckNo";
            this.cbbCheckNo.Size = new System.Drawing.Size(150, 20);
            this.cbbCheckNo.TabIndex = 1;
            // 
            // dgvSheet
            // 
            this.dgvSheet.AllowUserToAddRows = false;
            this.dgvSheet.Location = new System.Drawing.Point(12, 42);
            this.dgvSheet.MultiSelect = false;
            this.dgvSheet.Name = "dgvSheet";
            this.dgvSheet.ReadOnly = true;
            this.dgvSheet.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSheet.Size = new System.Drawing.Size(250, 300);
            this.dgvSheet.TabIndex = 2;
            this.dgvSheet.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSheet_CellClick);
            // 
            // dgvDetail
            // 
            this.dgvDetail.AllowUserToAddRows = false;
            this.dgvDetail.Location = new System.Drawing.Point(270, 42);
            this.dgvDetail.Name = "dgvDetail";
            this.dgvDetail.ReadOnly = true;
            this.dgvDetail.Size = new System.Drawing.Size(450, 300);
            this.dgvDetail.TabIndex = 3;
            // 
            // lblMessage
            // 
            this.lblMessage.ForeColor = System.Drawing.Color.Red;
            this.lblMessage.Location = new System.Drawing.Point(12, 355);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(500, 23);
            // 
            // btnCreate
            // 
            this.btnCreate.Location = new System.Drawing.Point(540, 350);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(85, 28);
            this.btnCreate.TabIndex = 4;
            this.btnCreate.Text = "生成单据";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(635, 350);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(85, 28);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FrmUpdata
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(732, 390);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbSheetType);
            this.Controls.Add(this.lblCheckNo);
            this.Controls.Add(this.cbbCheckNo);
            this.Controls.Add(this.dgvSheet);
            this.Controls.Add(this.dgvDetail);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.btnClose);
            this.Name = "FrmUpdata";
            this.Load += new System.EventHandler(this.FrmUpdata_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSheet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDetail)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbSheetType;
        private System.Windows.Forms.Label lblCheckNo;
        private System.Windows.Forms.ComboBox cbbCheckNo;
        private System.Windows.Forms.DataGridView dgvSheet;
        private System.Windows.Forms.DataGridView dgvDetail;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.Button btnClose;
    }
}
