namespace iShopFSMini.Main
{
    partial class MainForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.picClose = new System.Windows.Forms.PictureBox();
            this.picMin = new System.Windows.Forms.PictureBox();
            this.pnTitle = new System.Windows.Forms.Panel();
            this.picCardMake = new System.Windows.Forms.PictureBox();
            this.picStorage = new System.Windows.Forms.PictureBox();
            this.picBarTag = new System.Windows.Forms.PictureBox();
            this.picPriTag = new System.Windows.Forms.PictureBox();
            this.lbStatus = new System.Windows.Forms.Label();
            this.picUpTag = new System.Windows.Forms.PictureBox();
            this.picItemInput = new System.Windows.Forms.PictureBox();
            this.picUpVipPwd = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.picBarTag2 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblItemInput = new System.Windows.Forms.Label();
            this.lblStorage = new System.Windows.Forms.Label();
            this.lblUpdateVipPwd = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lb_auto_print = new System.Windows.Forms.Label();
            this.picAutoPrint = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMin)).BeginInit();
            this.pnTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCardMake)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStorage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBarTag)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPriTag)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUpTag)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItemInput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUpVipPwd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBarTag2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAutoPrint)).BeginInit();
            this.SuspendLayout();
            // 
            // picClose
            // 
            this.picClose.BackColor = System.Drawing.Color.Transparent;
            this.picClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picClose.Location = new System.Drawing.Point(509, 2);
            this.picClose.Name = "picClose";
            this.picClose.Size = new System.Drawing.Size(23, 15);
            this.picClose.TabIndex = 3;
            this.picClose.TabStop = false;
            this.picClose.Click += new System.EventHandler(this.picStatus_Click);
            this.picClose.MouseEnter += new System.EventHandler(this.picStatus_MouseEnter);
            this.picClose.MouseLeave += new System.EventHandler(this.picStatus_MouseLeave);
            // 
            // picMin
            // 
            this.picMin.BackColor = System.Drawing.Color.Transparent;
            this.picMin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picMin.Location = new System.Drawing.Point(494, 3);
            this.picMin.Name = "picMin";
            this.picMin.Size = new System.Drawing.Size(17, 14);
            this.picMin.TabIndex = 2;
            this.picMin.TabStop = false;
            this.picMin.Click += new System.EventHandler(this.picStatus_Click);
            this.picMin.MouseEnter += new System.EventHandler(this.picStatus_MouseEnter);
            this.picMin.MouseLeave += new System.EventHandler(this.picStatus_MouseLeave);
            // 
            // pnTitle
            // 
            this.pnTitle.BackColor = System.Drawing.Color.Transparent;
            this.pnTitle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnTitle.Controls.Add(this.picMin);
            this.pnTitle.Controls.Add(this.picClose);
            this.pnTitle.Location = new System.Drawing.Point(2, 0);
            this.pnTitle.Name = "pnTitle";
            this.pnTitle.Size = new System.Drawing.Size(532, 39);
            this.pnTitle.TabIndex = 4;
            this.pnTitle.Paint += new System.Windows.Forms.PaintEventHandler(this.pnTitle_Paint);
            this.pnTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnTitle_MouseDown);
            this.pnTitle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnTitle_MouseMove);
            this.pnTitle.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnTitle_MouseUp);
            // 
            // picCardMake
            // 
            this.picCardMake.BackColor = System.Drawing.Color.Transparent;
            this.picCardMake.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picCardMake.Image = global::iShopFSMini.Main.Properties.Resources.card_make;
            this.picCardMake.Location = new System.Drawing.Point(78, 134);
            this.picCardMake.Name = "picCardMake";
            this.picCardMake.Size = new System.Drawing.Size(48, 48);
            this.picCardMake.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picCardMake.TabIndex = 5;
            this.picCardMake.TabStop = false;
            this.picCardMake.Click += new System.EventHandler(this.picCardMake_Click);
            // 
            // picStorage
            // 
            this.picStorage.BackColor = System.Drawing.Color.Transparent;
            this.picStorage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picStorage.Image = global::iShopFSMini.Main.Properties.Resources.stor_money;
            this.picStorage.Location = new System.Drawing.Point(302, 134);
            this.picStorage.Name = "picStorage";
            this.picStorage.Size = new System.Drawing.Size(48, 48);
            this.picStorage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picStorage.TabIndex = 5;
            this.picStorage.TabStop = false;
            this.picStorage.Click += new System.EventHandler(this.picStorage_Click);
            // 
            // picBarTag
            // 
            this.picBarTag.BackColor = System.Drawing.Color.Transparent;
            this.picBarTag.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picBarTag.Image = global::iShopFSMini.Main.Properties.Resources.bar_tag;
            this.picBarTag.Location = new System.Drawing.Point(192, 240);
            this.picBarTag.Name = "picBarTag";
            this.picBarTag.Size = new System.Drawing.Size(48, 48);
            this.picBarTag.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picBarTag.TabIndex = 5;
            this.picBarTag.TabStop = false;
            this.picBarTag.Visible = false;
            this.picBarTag.Click += new System.EventHandler(this.picBarTag_Click);
            // 
            // picPriTag
            // 
            this.picPriTag.BackColor = System.Drawing.Color.Transparent;
            this.picPriTag.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picPriTag.Image = global::iShopFSMini.Main.Properties.Resources.nomal_tag;
            this.picPriTag.Location = new System.Drawing.Point(75, 240);
            this.picPriTag.Name = "picPriTag";
            this.picPriTag.Size = new System.Drawing.Size(48, 48);
            this.picPriTag.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picPriTag.TabIndex = 5;
            this.picPriTag.TabStop = false;
            this.picPriTag.Visible = false;
            this.picPriTag.Click += new System.EventHandler(this.picPriTag_Click);
            // 
            // lbStatus
            // 
            this.lbStatus.AutoSize = true;
            this.lbStatus.BackColor = System.Drawing.Color.Transparent;
            this.lbStatus.Font = new System.Drawing.Font("宋体", 9F);
            this.lbStatus.ForeColor = System.Drawing.Color.White;
            this.lbStatus.Location = new System.Drawing.Point(6, 551);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(0, 12);
            this.lbStatus.TabIndex = 7;
            // 
            // picUpTag
            // 
            this.picUpTag.BackColor = System.Drawing.Color.Transparent;
            this.picUpTag.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picUpTag.Image = global::iShopFSMini.Main.Properties.Resources.brand_tag;
            this.picUpTag.Location = new System.Drawing.Point(302, 240);
            this.picUpTag.Name = "picUpTag";
            this.picUpTag.Size = new System.Drawing.Size(48, 48);
            this.picUpTag.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picUpTag.TabIndex = 5;
            this.picUpTag.TabStop = false;
            this.picUpTag.Visible = false;
            this.picUpTag.Click += new System.EventHandler(this.picUpTag_Click);
            // 
            // picItemInput
            // 
            this.picItemInput.BackColor = System.Drawing.Color.Transparent;
            this.picItemInput.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picItemInput.Image = global::iShopFSMini.Main.Properties.Resources.item_input;
            this.picItemInput.Location = new System.Drawing.Point(404, 134);
            this.picItemInput.Name = "picItemInput";
            this.picItemInput.Size = new System.Drawing.Size(48, 48);
            this.picItemInput.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picItemInput.TabIndex = 5;
            this.picItemInput.TabStop = false;
            this.picItemInput.Click += new System.EventHandler(this.picItemInput_Click);
            // 
            // picUpVipPwd
            // 
            this.picUpVipPwd.BackColor = System.Drawing.Color.Transparent;
            this.picUpVipPwd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picUpVipPwd.Image = global::iShopFSMini.Main.Properties.Resources.card_make;
            this.picUpVipPwd.Location = new System.Drawing.Point(192, 134);
            this.picUpVipPwd.Name = "picUpVipPwd";
            this.picUpVipPwd.Size = new System.Drawing.Size(48, 48);
            this.picUpVipPwd.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picUpVipPwd.TabIndex = 8;
            this.picUpVipPwd.TabStop = false;
            this.picUpVipPwd.Click += new System.EventHandler(this.picUpVipPwd_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(427, 366);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 12);
            this.label1.TabIndex = 10;
            this.label1.Text = "版本：V20200228";
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox2.Image = global::iShopFSMini.Main.Properties.Resources.nomal_tag;
            this.pictureBox2.Location = new System.Drawing.Point(75, 240);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(48, 48);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 5;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Visible = false;
            this.pictureBox2.Click += new System.EventHandler(this.picPriTag_Click);
            // 
            // picBarTag2
            // 
            this.picBarTag2.BackColor = System.Drawing.Color.Transparent;
            this.picBarTag2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picBarTag2.Image = ((System.Drawing.Image)(resources.GetObject("picBarTag2.Image")));
            this.picBarTag2.Location = new System.Drawing.Point(75, 240);
            this.picBarTag2.Name = "picBarTag2";
            this.picBarTag2.Size = new System.Drawing.Size(48, 48);
            this.picBarTag2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picBarTag2.TabIndex = 11;
            this.picBarTag2.TabStop = false;
            this.picBarTag2.Click += new System.EventHandler(this.picBarTag_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(66, 296);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 12);
            this.label2.TabIndex = 13;
            this.label2.Text = "标签打印2.0";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(299, 298);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 14;
            this.label3.Text = "挂牌标签";
            this.label3.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(188, 298);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 15;
            this.label4.Text = "条码标签";
            this.label4.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(73, 298);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 16;
            this.label5.Text = "价格标签";
            this.label5.Visible = false;
            // 
            // lblItemInput
            // 
            this.lblItemInput.AutoSize = true;
            this.lblItemInput.BackColor = System.Drawing.Color.Transparent;
            this.lblItemInput.Location = new System.Drawing.Point(404, 195);
            this.lblItemInput.Name = "lblItemInput";
            this.lblItemInput.Size = new System.Drawing.Size(53, 12);
            this.lblItemInput.TabIndex = 17;
            this.lblItemInput.Text = "商品录入";
            // 
            // lblStorage
            // 
            this.lblStorage.AutoSize = true;
            this.lblStorage.BackColor = System.Drawing.Color.Transparent;
            this.lblStorage.Location = new System.Drawing.Point(295, 195);
            this.lblStorage.Name = "lblStorage";
            this.lblStorage.Size = new System.Drawing.Size(65, 12);
            this.lblStorage.TabIndex = 18;
            this.lblStorage.Text = "储值卡充值";
            // 
            // lblUpdateVipPwd
            // 
            this.lblUpdateVipPwd.AutoSize = true;
            this.lblUpdateVipPwd.BackColor = System.Drawing.Color.Transparent;
            this.lblUpdateVipPwd.Location = new System.Drawing.Point(184, 195);
            this.lblUpdateVipPwd.Name = "lblUpdateVipPwd";
            this.lblUpdateVipPwd.Size = new System.Drawing.Size(65, 12);
            this.lblUpdateVipPwd.TabIndex = 19;
            this.lblUpdateVipPwd.Text = "卡密码管理";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Location = new System.Drawing.Point(76, 195);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 12);
            this.label9.TabIndex = 20;
            this.label9.Text = "会员发卡";
            // 
            // lb_auto_print
            // 
            this.lb_auto_print.AutoSize = true;
            this.lb_auto_print.BackColor = System.Drawing.Color.Transparent;
            this.lb_auto_print.Location = new System.Drawing.Point(402, 298);
            this.lb_auto_print.Name = "lb_auto_print";
            this.lb_auto_print.Size = new System.Drawing.Size(77, 12);
            this.lb_auto_print.TabIndex = 14;
            this.lb_auto_print.Text = "自动打印服务";
            // 
            // picAutoPrint
            // 
            this.picAutoPrint.BackColor = System.Drawing.Color.Transparent;
            this.picAutoPrint.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picAutoPrint.Image = global::iShopFSMini.Main.Properties.Resources.card_make;
            this.picAutoPrint.Location = new System.Drawing.Point(409, 240);
            this.picAutoPrint.Name = "picAutoPrint";
            this.picAutoPrint.Size = new System.Drawing.Size(48, 48);
            this.picAutoPrint.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picAutoPrint.TabIndex = 5;
            this.picAutoPrint.TabStop = false;
            this.picAutoPrint.Click += new System.EventHandler(this.picAutoPrint_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Desktop;
            this.BackgroundImage = global::iShopFSMini.Main.Properties.Resources.main_bg;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.ClientSize = new System.Drawing.Size(537, 383);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.lblUpdateVipPwd);
            this.Controls.Add(this.lblStorage);
            this.Controls.Add(this.lblItemInput);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lb_auto_print);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.picBarTag2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.picUpVipPwd);
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.picPriTag);
            this.Controls.Add(this.picBarTag);
            this.Controls.Add(this.picItemInput);
            this.Controls.Add(this.picUpTag);
            this.Controls.Add(this.picStorage);
            this.Controls.Add(this.picAutoPrint);
            this.Controls.Add(this.picCardMake);
            this.Controls.Add(this.pnTitle);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MainForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "示例eShop辅助工具";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMin)).EndInit();
            this.pnTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picCardMake)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStorage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBarTag)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPriTag)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUpTag)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItemInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUpVipPwd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBarTag2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAutoPrint)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.PictureBox picClose;
        private System.Windows.Forms.PictureBox picMin;
        private System.Windows.Forms.Panel pnTitle;
        private System.Windows.Forms.PictureBox picCardMake;
        private System.Windows.Forms.PictureBox picStorage;
        private System.Windows.Forms.PictureBox picBarTag;
        private System.Windows.Forms.PictureBox picPriTag;
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.PictureBox picUpTag;
        private System.Windows.Forms.PictureBox picItemInput;
        private System.Windows.Forms.PictureBox picUpVipPwd;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox picBarTag2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblItemInput;
        private System.Windows.Forms.Label lblStorage;
        private System.Windows.Forms.Label lblUpdateVipPwd;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lb_auto_print;
        private System.Windows.Forms.PictureBox picAutoPrint;
    }
}
