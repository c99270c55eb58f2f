using System.Drawing;
using System.Windows.Forms;

namespace FaceRecognition
{
    partial class FrmSetting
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

        private void InitializeComponent()
        {
            this.lblDeviceId = new Label();
            this.txtDeviceId = new TextBox();
            this.lblTimeSpace = new Label();
            this.nudTimeSpace = new NumericUpDown();
            this.lblShopId = new Label();
            this.txtShopId = new TextBox();
            this.lblVipGroupId = new Label();
            this.txtVipGroupId = new TextBox();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudTimeSpace)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDeviceId
            // 
            this.lblDeviceId.AutoSize = true;
            this.lblDeviceId.Location = new Point(20, 24);
            this.lblDeviceId.Name = "lblDeviceId";
            this.lblDeviceId.Text = "硬件编号";
            // 
            // txtDeviceId
            // 
            this.txtDeviceId.Location = new Point(140, 20);
            this.txtDeviceId.Name = "txtDeviceId";
            this.txtDeviceId.Size = new Size(180, 21);
            this.txtDeviceId.TabIndex = 0;
            // 
            // lblTimeSpace
            // 
            this.lblTimeSpace.AutoSize = true;
            this.lblTimeSpace.Location = new Point(20, 58);
            this.lblTimeSpace.Name = "lblTimeSpace";
            this.lblTimeSpace.Text = "数据时间跨度(秒)";
            // 
            // nudTimeSpace
            // 
            this.nudTimeSpace.Location = new Point(140, 54);
            this.nudTimeSpace.Name = "nudTimeSpace";
            this.nudTimeSpace.Size = new Size(180, 21);
            this.nudTimeSpace.TabIndex = 1;
            this.nudTimeSpace.Minimum = 1;
            this.nudTimeSpace.Maximum = 86400;
            this.nudTimeSpace.Value = 30;
            // 
            // lblShopId
            // 
            this.lblShopId.AutoSize = true;
            this.lblShopId.Location = new Point(20, 92);
            this.lblShopId.Name = "lblShopId";
            this.lblShopId.Text = "门店编号";
            // 
            // txtShopId
            // 
            this.txtShopId.Location = new Point(140, 88);
            this.txtShopId.Name = "txtShopId";
            this.txtShopId.Size = new Size(180, 21);
            this.txtShopId.TabIndex = 2;
            // 
            // lblVipGroupId
            // 
            this.lblVipGroupId.AutoSize = true;
            this.lblVipGroupId.Location = new Point(20, 126);
            this.lblVipGroupId.Name = "lblVipGroupId";
            this.lblVipGroupId.Text = "会员分组编号";
            // 
            // txtVipGroupId
            // 
            this.txtVipGroupId.Location = new Point(140, 122);
            this.txtVipGroupId.Name = "txtVipGroupId";
            this.txtVipGroupId.Size = new Size(180, 21);
            this.txtVipGroupId.TabIndex = 3;
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(140, 162);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(85, 28);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "保存";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(235, 162);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(85, 28);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FrmSetting
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(350, 210);
            this.Controls.Add(this.lblDeviceId);
            this.Controls.Add(this.txtDeviceId);
            this.Controls.Add(this.lblTimeSpace);
            this.Controls.Add(this.nudTimeSpace);
            this.Controls.Add(this.lblShopId);
            this.Controls.Add(this.txtShopId);
            this.Controls.Add(this.lblVipGroupId);
            this.Controls.Add(this.txtVipGroupId);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSetting";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "人脸识别设置";
            this.Load += new System.EventHandler(this.FrmSetting_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudTimeSpace)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label lblDeviceId;
        private TextBox txtDeviceId;
        private Label lblTimeSpace;
        private NumericUpDown nudTimeSpace;
        private Label lblShopId;
        private TextBox txtShopId;
        private Label lblVipGroupId;
        private TextBox txtVipGroupId;
        private Button btnSave;
        private Button btnCancel;
    }
}
