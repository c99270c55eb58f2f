using System;
using System.Drawing;
using System.Windows.Forms;
using FaceRecognition.Model;

namespace FaceRecognition
{
    partial class FrmFace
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            Panel plBottom = new Panel();

            this.btnCancel = new System.Windows.Forms.Button();
            this.btnDo = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.flpMain = new System.Windows.Forms.FlowLayoutPanel();

            this.fpic1 = new FacePictureBox();
            this.fpic2 = new FacePictureBox();
            this.fpic3 = new FacePictureBox();
            this.fpic4 = new FacePictureBox();
            this.fpic5 = new FacePictureBox();
            this.fpic6 = new FacePictureBox();

            plBottom.SuspendLayout();
            flpMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(fpic1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(fpic2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(fpic3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(fpic4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(fpic5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(fpic6)).BeginInit();
            this.SuspendLayout();
            // 
            // plBottom
            // 
            plBottom.BackColor = System.Drawing.Color.FromArgb(225, 243, 255);
            plBottom.Controls.Add(this.btnCancel);
            plBottom.Controls.Add(this.btnDo);
            plBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            plBottom.Location = new System.Drawing.Point(2, 283);
            plBottom.Name = "plBottom";
            plBottom.Size = new System.Drawing.Size(446, 45);
            plBottom.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(204, 204, 205);
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.Location = new System.Drawing.Point(368, 6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(70, 30);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnDo
            // 
            this.btnDo.BackColor = System.Drawing.Color.FromArgb(45, 159, 230);
            this.btnDo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDo.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnDo.Location = new System.Drawing.Point(289, 6);
            this.btnDo.Name = "btnDo";
            this.btnDo.Size = new System.Drawing.Size(70, 30);
            this.btnDo.TabIndex = 0;
            this.btnDo.Text = "识别";
            this.btnDo.UseVisualStyleBackColor = false;
            this.btnDo.Click += new System.EventHandler(this.btnDo_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(92, 192, 254);
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 14.25F);
            this.label1.Location = new System.Drawing.Point(2, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(446, 30);
            this.label1.TabIndex = 0;
            this.label1.Text = "人脸识别";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // flpMain
            // 
            this.flpMain.BackColor = System.Drawing.Color.FromArgb(225, 243, 255);
            this.flpMain.Controls.Add(fpic1);
            this.flpMain.Controls.Add(fpic2);
            this.flpMain.Controls.Add(fpic3);
            this.flpMain.Controls.Add(fpic4);
            this.flpMain.Controls.Add(fpic5);
            this.flpMain.Controls.Add(fpic6);
            this.flpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpMain.Location = new System.Drawing.Point(2, 32);
            this.flpMain.Name = "flpMain";
            this.flpMain.Padding = new System.Windows.Forms.Padding(50, 10, 0, 0);
            this.flpMain.Size = new System.Drawing.Size(446, 251);
            this.flpMain.TabIndex = 2;
            this.flpMain.Paint += new System.Windows.Forms.PaintEventHandler(this.flpMain_Paint);
            // 
            // fpic1
            // 
            fpic1.BorderColor = System.Drawing.Color.FromArgb(92, 192, 254);
            fpic1.CurrentData = null;
            fpic1.IsSelected = false;
            fpic1.Location = new System.Drawing.Point(58, 18);
            fpic1.Margin = new System.Windows.Forms.Padding(8);
            fpic1.Name = "fpic1";
            fpic1.Padding = new System.Windows.Forms.Padding(2);
            fpic1.Size = new System.Drawing.Size(100, 100);
            fpic1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            fpic1.TabIndex = 0;
            fpic1.TabStop = false;
            fpic1.Click += new System.EventHandler(fpic_Click);
            // 
            // fpic2
            // 
            fpic2.BorderColor = System.Drawing.Color.FromArgb(92, 192, 254);
            fpic2.CurrentData = null;
            fpic2.IsSelected = false;
            fpic2.Location = new System.Drawing.Point(174, 18);
            fpic2.Margin = new System.Windows.Forms.Padding(8);
            fpic2.Name = "fpic2";
            fpic2.Padding = new System.Windows.Forms.Padding(2);
            fpic2.Size = new System.Drawing.Size(100, 100);
            fpic2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            fpic2.TabIndex = 1;
            fpic2.TabStop = false;
            fpic2.Visible = false;
            fpic2.Click += new System.EventHandler(fpic_Click);
            // 
            // fpic3
            // 
            fpic3.BorderColor = System.Drawing.Color.FromArgb(92, 192, 254);
            fpic3.CurrentData = null;
            fpic3.IsSelected = false;
            fpic3.Location = new System.Drawing.Point(290, 18);
            fpic3.Margin = new System.Windows.Forms.Padding(8);
            fpic3.Name = "fpic3";
            fpic3.Padding = new System.Windows.Forms.Padding(2);
            fpic3.Size = new System.Drawing.Size(100, 100);
            fpic3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            fpic3.TabIndex = 2;
            fpic3.TabStop = false;
            fpic3.Visible = false;
            fpic3.Click += new System.EventHandler(fpic_Click);
            // 
            // fpic4
            // 
            fpic4.BorderColor = System.Drawing.Color.FromArgb(92, 192, 254);
            fpic4.CurrentData = null;
            fpic4.IsSelected = false;
            fpic4.Location = new System.Drawing.Point(58, 134);
            fpic4.Margin = new System.Windows.Forms.Padding(8);
            fpic4.Name = "fpic4";
            fpic4.Padding = new System.Windows.Forms.Padding(2);
            fpic4.Size = new System.Drawing.Size(100, 100);
            fpic4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            fpic4.TabIndex = 3;
            fpic4.TabStop = false;
            fpic4.Visible = false;
            fpic4.Click += new System.EventHandler(fpic_Click);
            // 
            // fpic5
            // 
            fpic5.BorderColor = System.Drawing.Color.FromArgb(92, 192, 254);
            fpic5.CurrentData = null;
            fpic5.IsSelected = false;
            fpic5.Location = new System.Drawing.Point(174, 134);
            fpic5.Margin = new System.Windows.Forms.Padding(8);
            fpic5.Name = "fpic5";
            fpic5.Padding = new System.Windows.Forms.Padding(2);
            fpic5.Size = new System.Drawing.Size(100, 100);
            fpic5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            fpic5.TabIndex = 4;
            fpic5.TabStop = false;
            fpic5.Visible = false;
            fpic5.Click += new System.EventHandler(fpic_Click);
            // 
            // fpic6
            // 
            fpic6.BorderColor = System.Drawing.Color.FromArgb(92, 192, 254);
            fpic6.CurrentData = null;
            fpic6.IsSelected = false;
            fpic6.Location = new System.Drawing.Point(290, 134);
            fpic6.Margin = new System.Windows.Forms.Padding(8);
            fpic6.Name = "fpic6";
            fpic6.Padding = new System.Windows.Forms.Padding(2);
            fpic6.Size = new System.Drawing.Size(100, 100);
            fpic6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            fpic6.TabIndex = 5;
            fpic6.TabStop = false;
            fpic6.Visible = false;
            fpic6.Click += new System.EventHandler(fpic_Click);
            // 
            // FrmFace
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(92, 192, 254);
            this.ClientSize = new System.Drawing.Size(450, 330);
            this.Controls.Add(this.flpMain);
            this.Controls.Add(plBottom);
            this.Controls.Add(this.label1);
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmFace";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmFace";
            this.Load += new System.EventHandler(this.FrmFace_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FrmFace_Paint);
            plBottom.ResumeLayout(false);
            flpMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(fpic1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(fpic2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(fpic3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(fpic4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(fpic5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(fpic6)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Label label1;
        private FlowLayoutPanel flpMain;
        private Button btnCancel;
        private Button btnDo;

        private FacePictureBox fpic1;
        private FacePictureBox fpic2;
        private FacePictureBox fpic3;
        private FacePictureBox fpic4;
        private FacePictureBox fpic5;
        private FacePictureBox fpic6;
    }
}
