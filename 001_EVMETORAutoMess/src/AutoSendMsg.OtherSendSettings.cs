/*
 * Adds the tab of extra member send settings to the AutoSendMsg form and moves those settings
 * between the UI, the message parameter store and the send loop. InitializeComponentPart builds
 * the controls. OnValidatePart checks them before SaveParamPart writes each group through
 * SIGfunc.SetMessSysParm as a slash-separated string such as "1/days/text". SetUiByDataBasePart
 * splits the same strings back into the controls. SendMessageToCustomerPart reads these strings
 * from the dtSetting row, selects members through bllDataOfSqlServer, fills the message
 * placeholders and sends by SMS, by WeChat record or both as GlobalVar.SendType decides, then runs
 * the item-instructions reminder. PLUS settings are handled only when GlobalVar.AppCode equals
 * ProductInfo.ehopYYT6_DB_Name.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using EVMETOR.AutoMess.Comm;
using EVMETOR.AutoMess.Model;

namespace EVMETOR.AutoMess
{
    public partial class AutoSendMsg : Form
    {
        #region 控件初始化
        /// <summary>
        /// Creates the controls for this tab, nests them in three group boxes on tabVipSetUse and
        /// adds that tab to tabControl1, so tabControl1 must already exist when this runs. The tab
        /// page and the PLUS controls take their tab order from a running counter. The other
        /// controls use fixed indexes.
        /// </summary>
        public void InitializeComponentPart()
        {
            // Counter for tab indexes. The tab page takes 201, and each PLUS control then takes
            // the next value through ++tabIndex, so cbxPlusVip gets 202 and btnPlusVipLess ends at
            // 211.
            int tabIndex = 200;
            // 会员其他发送设置
            this.tabVipSetUse = new System.Windows.Forms.TabPage();
            // 会员商品提醒
            this.gbxVipUseDay = new System.Windows.Forms.GroupBox();
            this.cbxVipUseDay = new System.Windows.Forms.CheckBox();
            this.labLeftUseDay = new System.Windows.Forms.Label();
            this.txtVipUseDay = new System.Windows.Forms.TextBox();
            this.labRightUseDay = new System.Windows.Forms.Label();
            this.txtEditVipUseDay = new System.Windows.Forms.TextBox();
            this.btnEditVipUseDay = new System.Windows.Forms.Button();
            // PLUS会员提醒
            this.gbxPlusVip = new System.Windows.Forms.GroupBox();
            this.btnPlusVip = new System.Windows.Forms.Button();
            this.txtPlusVip = new System.Windows.Forms.TextBox();
            this.labPlusVip = new System.Windows.Forms.Label();
            this.cbxPlusVip = new System.Windows.Forms.CheckBox();
            this.btnPlusVipLess = new System.Windows.Forms.Button();
            this.txtPlusVipLess = new System.Windows.Forms.TextBox();
            this.labPlusVipLess = new System.Windows.Forms.Label();
            this.cbxPlusVipLess = new System.Windows.Forms.CheckBox();
            this.txtPlusVipLess2 = new System.Windows.Forms.TextBox();
            this.labPlusVipLess2 = new System.Windows.Forms.Label();
            // Layout stays suspended while the controls are added and positioned, and it is
            // resumed at the end of the method.
            this.tabVipSetUse.SuspendLayout();
            this.SuspendLayout();

            //
            // gbxVipSale
            //
            this.gbxVipSale = new System.Windows.Forms.GroupBox();
            this.cbxVipSale = new System.Windows.Forms.CheckBox();
            // The new tab page is added to the form's existing tab control, and the three group
            // boxes go onto it.
            this.tabControl1.Controls.Add(this.tabVipSetUse);
            this.tabVipSetUse.Controls.Add(this.gbxVipUseDay);
            this.tabVipSetUse.Controls.Add(this.gbxVipSale);
            this.tabVipSetUse.Controls.Add(this.gbxPlusVip);
            // 
            // gbxVipUseDay
            // 
            this.gbxVipUseDay.Controls.Add(this.cbxVipUseDay);
            this.gbxVipUseDay.Controls.Add(this.labLeftUseDay);
            this.gbxVipUseDay.Controls.Add(this.txtVipUseDay);
            this.gbxVipUseDay.Controls.Add(this.labRightUseDay);
            this.gbxVipUseDay.Controls.Add(this.txtEditVipUseDay);
            this.gbxVipUseDay.Controls.Add(this.btnEditVipUseDay);
            this.gbxVipSale.Controls.Add(this.cbxVipSale);
            // 
            // cbxVipUseDay
            // 
            this.cbxVipUseDay.AutoSize = true;
            this.cbxVipUseDay.Location = new System.Drawing.Point(10, 0x17);
            this.cbxVipUseDay.Name = "cbxVipUseDay";
            this.cbxVipUseDay.Size = new System.Drawing.Size(15, 14);
            this.cbxVipUseDay.TabIndex = 12;
            this.cbxVipUseDay.UseVisualStyleBackColor = true;
            // 
            // labLeftUseDay
            // 
            this.labLeftUseDay.AutoSize = true;
            this.labLeftUseDay.Location = new System.Drawing.Point(0x1f, 24);
            this.labLeftUseDay.Name = "labLeftUseDay";
            this.labLeftUseDay.Size = new System.Drawing.Size(0x71, 12);
            this.labLeftUseDay.TabIndex = 13;
            this.labLeftUseDay.Text = "会员购买的商品根据使用天数，提前";
            // 
            // txtVipUseDay
            // 
            this.txtVipUseDay.Location = new System.Drawing.Point(230, 0x12);
            this.txtVipUseDay.Name = "txtVipUseDay";
            this.txtVipUseDay.Size = new System.Drawing.Size(0x2e, 0x15);
            this.txtVipUseDay.TabIndex = 14;
            this.txtVipUseDay.TextAlign = HorizontalAlignment.Center;
            // The key filter keeps the day count numeric and within _byteCount bytes.
            this.txtVipUseDay.KeyPress += txtVipUseDay_KeyPress;
            // 
            // labRightUseDay
            // 
            this.labRightUseDay.AutoSize = true;
            this.labRightUseDay.Location = new System.Drawing.Point(280, 0x17);
            this.labRightUseDay.Name = "labRightUseDay";
            this.labRightUseDay.Size = new System.Drawing.Size(0x7d, 12);
            this.labRightUseDay.TabIndex = 15;
            this.labRightUseDay.Text = "天自动发送短信提醒";
            // 
            // txtEditVipUseDay
            // 
            this.txtEditVipUseDay.Location = new System.Drawing.Point(0x193, 0x12);
            this.txtEditVipUseDay.Name = "txtEditVipUseDay";
            this.txtEditVipUseDay.Size = new System.Drawing.Size(150, 0x15);
            this.txtEditVipUseDay.TabIndex = 0x10;
            this.txtEditVipUseDay.Leave += new System.EventHandler(txtEdit_Leave);
            // 
            // btnEditVipUseDay
            // 
            this.btnEditVipUseDay.Location = new System.Drawing.Point(0x22f, 0x10);
            this.btnEditVipUseDay.Name = "btnEditVipUseDay";
            this.btnEditVipUseDay.Size = new System.Drawing.Size(0x3b, 0x17);
            this.btnEditVipUseDay.TabIndex = 0x11;
            this.btnEditVipUseDay.Text = "常用语";
            this.btnEditVipUseDay.UseVisualStyleBackColor = true;
            // Opens the phrase picker, and the chosen phrase replaces the text in
            // txtEditVipUseDay.
            this.btnEditVipUseDay.Click += new System.EventHandler(this.btnEditVipUseDay_Click);
            // 
            // gbxVipUseDay
            // 
            this.gbxVipUseDay.Location = new System.Drawing.Point(10, 10);
            this.gbxVipUseDay.Name = "gbxVipPrompt";
            this.gbxVipUseDay.Size = new System.Drawing.Size(0x270, 0x2f);
            this.gbxVipUseDay.TabIndex = 1;
            this.gbxVipUseDay.TabStop = false;
            this.gbxVipUseDay.Text = "会员商品提醒";

            // 
            // cbxVipSale
            // 
            this.cbxVipSale.AutoSize = true;
            this.cbxVipSale.Location = new System.Drawing.Point(10, 23);
            this.cbxVipSale.Name = "cbxVipSale";
            this.cbxVipSale.Size = new System.Drawing.Size(100, 24);
            this.cbxVipSale.TabIndex = 18;
            this.cbxVipSale.UseVisualStyleBackColor = true;
            // When checked, SaveParamPart stores vip_sale_single as "1", otherwise as "0".
            this.cbxVipSale.Text = "会员买单后消费金额与会员储值卡消费后同时生效时，只提示会员买单后消费金额";
            // 
            // gbxVipSale
            // 
            this.gbxVipSale.Location = new System.Drawing.Point(10, 60);
            this.gbxVipSale.Name = "gbxVipPrompt";
            this.gbxVipSale.Size = new System.Drawing.Size(0x270, 50);
            this.gbxVipSale.TabIndex = 1;
            this.gbxVipSale.TabStop = false;
            this.gbxVipSale.Text = "储值卡与会员消费提醒";

            // 
            // tabVipSetUse
            // 
            tabIndex++;
            this.tabVipSetUse.Name = "tabVipSetUse";
            this.tabVipSetUse.Padding = new System.Windows.Forms.Padding(3);
            this.tabVipSetUse.TabIndex = tabIndex;
            this.tabVipSetUse.Text = "会员其他发送设置";
            this.tabVipSetUse.UseVisualStyleBackColor = true;
            // 
            // gbxPlusVip
            // 
            this.gbxPlusVip.Controls.Add(this.btnPlusVip);
            this.gbxPlusVip.Controls.Add(this.txtPlusVip);
            this.gbxPlusVip.Controls.Add(this.labPlusVip);
            this.gbxPlusVip.Controls.Add(this.cbxPlusVip);
            this.gbxPlusVip.Controls.Add(this.btnPlusVipLess);
            this.gbxPlusVip.Controls.Add(this.txtPlusVipLess);
            this.gbxPlusVip.Controls.Add(this.txtPlusVipLess2);
            this.gbxPlusVip.Controls.Add(this.labPlusVipLess);
            this.gbxPlusVip.Controls.Add(this.labPlusVipLess2);
            this.gbxPlusVip.Controls.Add(this.cbxPlusVipLess);
            // Placed below gbxVipSale, which sits at y 60 with height 50, so the three group boxes
            // stack vertically.
            this.gbxPlusVip.Location = new System.Drawing.Point(10, 113);
            this.gbxPlusVip.Name = "gbxPlusVip";
            this.gbxPlusVip.Size = new System.Drawing.Size(0x270, 70);
            this.gbxPlusVip.TabIndex = 2;
            this.gbxPlusVip.TabStop = false;
            this.gbxPlusVip.Text = "PLUS会员提醒";
            // 
            // cbxPlusVip
            // 
            this.cbxPlusVip.AutoSize = true;
            this.cbxPlusVip.Location = new System.Drawing.Point(10, 20);
            this.cbxPlusVip.Name = "cbxPlusVip";
            // The PLUS check boxes and labels set no Size, so AutoSize sizes them from their
            // content.
            this.cbxPlusVip.TabIndex = ++tabIndex;
            this.cbxPlusVip.UseVisualStyleBackColor = true;
            // 
            // labPlusVip
            // 
            this.labPlusVip.AutoSize = true;
            this.labPlusVip.Location = new System.Drawing.Point(0x1f, 20);
            this.labPlusVip.Name = "labPlusVip";
            this.labPlusVip.TabIndex = ++tabIndex;
            this.labPlusVip.Text = "会员购买PLUS会员后，自动发送短信提醒";
            // 
            // txtPlusVip
            // 
            this.txtPlusVip.Location = new System.Drawing.Point(0x193, 14);
            this.txtPlusVip.Name = "txtPlusVip";
            this.txtPlusVip.Size = new System.Drawing.Size(150, 0x15);
            this.txtPlusVip.TabIndex = ++tabIndex;
            // 
            // btnPlusVip
            // 
            this.btnPlusVip.Location = new System.Drawing.Point(0x22f, 14);
            this.btnPlusVip.Name = "btnPlusVip";
            this.btnPlusVip.Size = new System.Drawing.Size(0x3b, 0x17);
            this.btnPlusVip.TabIndex = ++tabIndex;
            this.btnPlusVip.Text = "常用语";
            this.btnPlusVip.UseVisualStyleBackColor = true;
            this.btnPlusVip.Click += btnPlusVip_Click;
            // 
            // cbxPlusVipLess
            // 
            this.cbxPlusVipLess.AutoSize = true;
            this.cbxPlusVipLess.Location = new System.Drawing.Point(10, 0x2e);
            this.cbxPlusVipLess.Name = "cbxPlusVipLess";
            this.cbxPlusVipLess.TabIndex = ++tabIndex;
            this.cbxPlusVipLess.UseVisualStyleBackColor = true;
            // 
            // labPlusVipLess
            // 
            this.labPlusVipLess.AutoSize = true;
            this.labPlusVipLess.Location = new System.Drawing.Point(0x1f, 0x2e);
            this.labPlusVipLess.Name = "labPlusVipLess";
            this.labPlusVipLess.TabIndex = ++tabIndex;
            this.labPlusVipLess.Text = "PLUS会员有效期小于";
            // 
            // txtPlusVipLess2
            // 
            this.txtPlusVipLess2.Location = new System.Drawing.Point(0x92, 40);
            this.txtPlusVipLess2.Name = "txtPlusVipLess2";
            this.txtPlusVipLess2.Size = new System.Drawing.Size(50, 0x15);
            this.txtPlusVipLess2.TabIndex = ++tabIndex;
            // 
            // labPlusVipLess2
            // 
            this.labPlusVipLess2.AutoSize = true;
            this.labPlusVipLess2.Location = new System.Drawing.Point(200, 0x2e);
            this.labPlusVipLess2.Name = "labPlusVipLess2";
            this.labPlusVipLess2.TabIndex = ++tabIndex;
            this.labPlusVipLess2.Text = "天时，自动发送短信提醒";
            // 
            // txtPlusVipLess
            // 
            this.txtPlusVipLess.Location = new System.Drawing.Point(0x193, 40);
            this.txtPlusVipLess.Name = "txtPlusVipLess";
            this.txtPlusVipLess.Size = new System.Drawing.Size(150, 0x15);
            this.txtPlusVipLess.TabIndex = ++tabIndex;
            // 
            // btnPlusVipLess
            // 
            this.btnPlusVipLess.Location = new System.Drawing.Point(0x22f, 0x28);
            this.btnPlusVipLess.Name = "btnPlusVipLess";
            this.btnPlusVipLess.Size = new System.Drawing.Size(0x3b, 0x17);
            this.btnPlusVipLess.TabIndex = ++tabIndex;
            this.btnPlusVipLess.Text = "常用语";
            this.btnPlusVipLess.UseVisualStyleBackColor = true;
            this.btnPlusVipLess.Click += btnPlusVipLess_Click;

            // Layout is resumed once every control has been placed.
            this.tabVipSetUse.ResumeLayout(false);
            this.gbxVipUseDay.SuspendLayout();
            this.gbxPlusVip.SuspendLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region 控件验证
        /// <summary>
        /// Shows a message, moves focus and returns false at the first required field that is
        /// empty. Returns true once every enabled reminder has its fields. Only emptiness after
        /// trimming is checked, not whether a day count is a valid number.
        /// </summary>
        public bool OnValidatePart()
        {
            if (cbxVipUseDay.Checked)
            {
                if (txtVipUseDay.Text.Trim() == "")
                {
                    MessageBox.Show("选择了会员购买的商品根据推算使用天数，提前N天自动发送短信提醒，天数不能为空！", GlobalVar.AppName);
                    this.txt1.Focus();
                    return false;
                }
                if (txtEditVipUseDay.Text.Trim() == "")
                {
                    MessageBox.Show("选择了会员购买的商品根据推算使用天数，提前N天自动发送短信提醒,短信用语不能为空！", GlobalVar.AppName);
                    this.txtEdit1.Focus();
                    return false;
                }
            }

            // The PLUS fields are validated only for the product whose AppCode equals
            // ehopYYT6_DB_Name, the same condition used when they are saved and loaded.
            if (GlobalVar.AppCode == EVMETOR.AutoMess.Model.ProductInfo.ehopYYT6_DB_Name)
            {
                if (cbxPlusVip.Checked)
                {
                    if (txtPlusVip.Text.Trim() == "")
                    {
                        MessageBox.Show("选择了会员购买PLUS会员后，自动发送短信，短信用语不能为空！", GlobalVar.AppName);
                        this.txtPlusVip.Focus();
                        return false;
                    }
                }
                if (cbxPlusVipLess.Checked)
                {
                    if (txtPlusVipLess2.Text.Trim() == "")
                    {
                        MessageBox.Show("选择了PLUS会员有效期小于X天时，自动发送短信，天数不能为空！", GlobalVar.AppName);
                        this.txtPlusVipLess2.Focus();
                        return false;
                    }
                    if (txtPlusVipLess.Text.Trim() == "")
                    {
                        MessageBox.Show("选择了PLUS会员有效期小于X天时，自动发送短信，短信用语不能为空！", GlobalVar.AppName);
                        this.txtPlusVipLess.Focus();
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Checks the stored-value expiry warning. When it is enabled, the day count read through
        /// SIGfunc.TryInt must be greater than zero, so 0 or a negative number is rejected with a
        /// message and focus moves to the days box.
        /// </summary>
        public bool OnVipCare()
        {
            if (ckbVipStoredExpireWarn.Checked && SIGfunc.TryInt(txtVipStoredExpireWarn.Text) <= 0)
            {
                MessageBox.Show("选择了计次充值即将到期前提醒，请填写相应的天数！", GlobalVar.AppName);
                this.txtVipStoredExpireWarn.Focus();
                return false;
            }
            return true;
        }
        #endregion

        #region 保存系统参数
        /// <summary>
        /// Writes each setting group as one parameter string: the flag first ("1" when checked, "0"
        /// when not), then the fields, joined by '/'. Unchecked groups still save their text, so it
        /// shows again on reload. Example: checked, 3 days, text "Hi" gives vip_useday = "1/3/Hi".
        /// </summary>
        public void SaveParamPart()
        {
            string param = string.Empty;
            if (cbxVipUseDay.Checked)
            {
                // The loader and the sender read only parts 0 to 2. Text "a/b" is stored as
                // "1/3/a/b" and comes back as just "a".
                param = "1/" + txtVipUseDay.Text.ToString() + "/" + txtEditVipUseDay.Text.ToString();
            }
            else
            {
                param = "0/" + txtVipUseDay.Text.ToString() + "/" + txtEditVipUseDay.Text.ToString();
            }
            // Trim acts only on the two ends of the joined string, not on each part.
            SIGfunc.SetMessSysParm("vip_useday", param.Trim());

            SIGfunc.SetMessSysParm("vip_sale_single", cbxVipSale.Checked ? "1" : "0");

            // The item-instructions setting is written only when IsVafunc19on returns true.
            // Otherwise the stored value is not touched.
            if (this.IsVafunc19on())
            {
                SIGfunc.SetMessSysParm("vip_iteminstructions"
                    , String.Format("{0}/{1}"
                    , this.cbxVipItemInstructions.Checked ? "1" : "0"
                    , this.txtVipItemInstructions.Text.ToString()));
            }
            // This call returns without writing anything when IsFaceFuncOn is false.
            SaveParamPartStoreSetting();

            #region PLUS会员
            // PLUS settings are saved only for the ehopYYT6_DB_Name product.
            if (GlobalVar.AppCode == EVMETOR.AutoMess.Model.ProductInfo.ehopYYT6_DB_Name)
            {
                if (cbxPlusVip.Checked)
                {
                    param = "1/" + txtPlusVip.Text.ToString();
                }
                else
                {
                    param = "0/" + txtPlusVip.Text.ToString();
                }
                // plusvip_save has two parts, flag/text, e.g. "0/Welcome".
                SIGfunc.SetMessSysParm("plusvip_save", param.Trim());

                string param1 = string.Empty;

                if (cbxPlusVipLess.Checked)
                {
                    param1 = "1/" + txtPlusVipLess2.Text.ToString() + "/" + txtPlusVipLess.Text.ToString();
                }
                else
                {
                    param1 = "0/" + txtPlusVipLess2.Text.ToString() + "/" + txtPlusVipLess.Text.ToString();
                }
                // plusvip_overdate is flag/days/text. The days come from txtPlusVipLess2 and go
                // before the text from txtPlusVipLess.
                SIGfunc.SetMessSysParm("plusvip_overdate", param1.Trim());
            }
            #endregion
        }
        #endregion

        #region DataBase 转移到UI
        /// <summary>
        /// Reverses SaveParamPart: it splits each stored string on '/' and fills the controls by
        /// position. Defaults such as "//" split into three empty parts, so an unset parameter
        /// gives empty text boxes and unchecked boxes. A stored value with fewer separators than
        /// expected throws IndexOutOfRangeException.
        /// </summary>
        public void SetUiByDataBasePart()
        {
            // Example: the default "//" splits into ["", "", ""], and "1/3/Hi" splits into ["1",
            // "3", "Hi"].
            string param = SIGfunc.GetMessSysParm("vip_useday", "//");
            string[] param1 = param.Split('/');
            this.txtVipUseDay.Text = param1[1].ToString();
            this.txtEditVipUseDay.Text = param1[2].ToString();
            // Only the exact string "1" checks the box. "0", an empty string or anything else
            // leaves it unchecked.
            this.cbxVipUseDay.Checked = param1[0].ToString().Equals("1") ? true : false;
            this.cbxVipSale.Checked = (SIGfunc.GetMessSysParm("vip_sale_single", "0").Equals("1")) ? true : false;
            #region PLUS会员
            if (GlobalVar.AppCode == EVMETOR.AutoMess.Model.ProductInfo.ehopYYT6_DB_Name)
            {
                string param2 = SIGfunc.GetMessSysParm("plusvip_save", "//");
                string[] array = param2.Split('/');
                this.txtPlusVip.Text = array[1].ToString();
                this.cbxPlusVip.Checked = (array[0].ToString().Equals("1") ? true : false);

                // Same layout as in SaveParamPart: [0] flag, [1] days into txtPlusVipLess2, [2]
                // text into txtPlusVipLess.
                string param3 = SIGfunc.GetMessSysParm("plusvip_overdate", "//");
                string[] array4 = param3.Split('/');
                this.txtPlusVipLess2.Text = array4[1].ToString();
                this.txtPlusVipLess.Text = array4[2].ToString();
                this.cbxPlusVipLess.Checked = (array4[0].ToString().Equals("1") ? true : false);
            }
            #endregion

            // These two loaders run for every product, after the PLUS block.
            setUiByDataBasePartItemInstructionsSetting();
            setUiByDataBasePartStoreSetting();
        }
        #endregion

        #region 会员提醒
        /// <summary>
        /// 会员提醒
        /// </summary>
        /// <param name="dtSetting"></param>
        /// <param name="dtMessLink"></param>
        public void SendMessageToCustomerPart(DataTable dtSetting, DataTable dtMessLink)
        {
            // Reads the send window from saleSMS_sendTitem as "start/end" on the first dtSetting
            // row. When either part is empty, both ends fall back to the two date pickers.
            String saleSMS_sendTitem = dtSetting.Rows[0]["saleSMS_sendTitem"].ToString();
            string[] arrTime = saleSMS_sendTitem.Split('/');
            string strTime1 = arrTime[0];
            string strTime2 = arrTime[1];
            if (string.IsNullOrEmpty(arrTime[0]) || string.IsNullOrEmpty(arrTime[1]))
            {
                strTime1 = this.dtpbeginTitem.Value.ToString("yyy-MM-dd HH:mm");
                strTime2 = this.dtpendTitem.Value.ToString("yyy-MM-dd HH:mm");
            }
            DateTime s = Convert.ToDateTime(strTime1);
            DateTime e = Convert.ToDateTime(strTime2);
            DateTime n = DateTime.Now;
            // Only the time of day is kept. Both ends are rebuilt on today's date, so a start
            // stored with any date at 08:30 becomes today at 08:30.
            s = new DateTime(n.Year, n.Month, n.Day, s.Hour, s.Minute, s.Second);
            e = new DateTime(n.Year, n.Month, n.Day, e.Hour, e.Minute, e.Second);
            // Only the first row of dtMessLink is read. mess_name gets brackets when it is not
            // empty, so "Shop" becomes "[Shop]", and it is appended to the logged text after a
            // successful send.
            String mess_supplier = dtMessLink.Rows[0]["mess_supplier"].ToString();
            String user = dtMessLink.Rows[0]["link_net_user"].ToString();
            String pass = dtMessLink.Rows[0]["link_net_pass"].ToString();
            String mess_name = string.IsNullOrEmpty(dtMessLink.Rows[0]["link_net_messname"].ToString()) ? dtMessLink.Rows[0]["link_net_messname"].ToString() : "[" + dtMessLink.Rows[0]["link_net_messname"].ToString() + "]";
            String link_net_ref = dtMessLink.Rows[0]["link_net_ref"].ToString();
            String link_net_id = dtMessLink.Rows[0]["link_net_id"].ToString();
            try
            {
                ErrorLog.WriteOtherLog("main_run", string.Format("会员购买的商品根据推算使用天数，提前N天自动发送短信提醒 ...... 时间:{0}" + Environment.NewLine, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                DataTable oldVipNextPay = new DataTable();
                // vip_useday as stored by SaveParamPart: [0] flag, [1] days ahead, [2] message
                // template.
                String param = dtSetting.Rows[0]["vip_useday"].ToString();
                String[] array = param.Split('/');
                if (array[0].ToString().Equals("1"))
                {
                    DateTime strTime1_Fen = s;
                    DateTime strTime2_Fen = e;
                    // startSendTime is taken once before the loop, so every row is checked against
                    // the same moment.
                    DateTime startSendTime = DateTime.Now;
                    // Convert.ToInt32 throws on an empty day count, a decimal such as "1.5" or any
                    // other non-integer text. The outer catch then logs the error and restarts the
                    // timer, and the item-instructions reminder below still runs.
                    int i1overdays = Convert.ToInt32(array[1]);
                    // Each returned row supplies mobile, card_id, item_no, item_name, use_day and
                    // vip_name, which the loop below reads.
                    oldVipNextPay = bllDataOfSqlServer.GetVipUseDays(i1overdays);
                    ErrorLog.WriteOtherLog("main_run", string.Format("会员购买的商品根据推算使用天数，提前N天自动发送短信提醒 本次处理数据行数：{0}...... 时间:{1}" + Environment.NewLine, oldVipNextPay.Rows.Count, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                    for (Int32 i = 0; i <= oldVipNextPay.Rows.Count - 1; i++)
                    {
                        var mobile = oldVipNextPay.Rows[i]["mobile"].ToString();
                        var card_id = oldVipNextPay.Rows[i]["card_id"].ToString();
                        var iteno = oldVipNextPay.Rows[i]["item_no"].ToString();
                        var itemn = oldVipNextPay.Rows[i]["item_name"].ToString();
                        // Rows with a blank mobile are skipped entirely, including the WeChat
                        // record.
                        if (mobile.Trim() != "")
                        {
                            // SetParamtes fills the general placeholders first. #use_item and
                            // #use_day are then replaced here, so item "Soap" with number "A01"
                            // becomes "Soap(A01)".
                            String xfMsg = bllDataOfSqlServer.SetParamtes(array[2].ToString(), mobile, "", card_id, 0, "");

                            if (xfMsg.Contains("#use_item")) { xfMsg = xfMsg.Replace("#use_item", string.Format("{0}({1})", itemn, iteno)); }
                            if (xfMsg.Contains("#use_day")) { xfMsg = xfMsg.Replace("#use_day", oldVipNextPay.Rows[i]["use_day"].ToString()); }
                            try
                            {
                                // SMS is skipped when OnlySendWx is set, SendType is "2" and
                                // IsOpenID(card_id) returns true. Those members get only the
                                // WeChat record.
                                if (!(GlobalVar.OnlySendWx && GlobalVar.SendType == "2" && bllDataOfSqlServer.IsOpenID(card_id)))
                                {
                                    // SendType "0" sends SMS only, "1" writes the WeChat record
                                    // only, and "2" does both. The SMS goes out only when the
                                    // current time lies strictly between the window start and end.
                                    // Outside the window the row gets no SMS this run and nothing
                                    // is recorded for it.
                                    if (GlobalVar.SendType == "0" || GlobalVar.SendType == "2")
                                    {
                                        //判断短消息发送时间
                                        if (DateTime.Compare(strTime1_Fen, startSendTime) < 0 && DateTime.Compare(strTime2_Fen, startSendTime) > 0)
                                        {
                                            String err2;
                                            bool blRes = this.sendMessage.SendMessageByJxt(xfMsg, mobile, out err2);
                                            if (blRes)
                                            {
                                                // The use-day record with status "N" and the send
                                                // log are written only when the send succeeds. A
                                                // failed send is only written to the error log.
                                                bllDataOfSqlServer.Eshop5InsertUseDay(card_id, xfMsg, "N", iteno);
                                                bllDataOfSqlServer.InsertLog(xfMsg + mess_name.ToString(), mobile, "会员购买的商品根据推算使用天数，提前N天自动发送短信提醒", oldVipNextPay.Rows[i]["vip_name"].ToString(), card_id);
                                            }
                                            else
                                            {
                                                EVMETOR.AutoMess.Comm.ErrorLog.WriteErrorLog("发送【会员购买的商品根据推算使用天数，提前N天自动发送短信提醒】短信给运营商时报错："+err2);
                                            }
                                        }
                                    }
                                }
                                // The WeChat record is written even when the SMS window is closed
                                // or the SMS was skipped, because this check sits outside those
                                // conditions.
                                if (GlobalVar.SendType == "1" || GlobalVar.SendType == "2")
                                {
                                    //添加写入微信
                                    bllDataOfSqlServer.Eshop5InsertUseDayWX(card_id, xfMsg, "N", iteno);
                                }
                            }
                            catch (Exception er)
                            {
                                EVMETOR.AutoMess.Comm.ErrorLog.WriteErrorLog("发送【会员购买的商品根据推算使用天数，提前N天自动发送短信提醒】短信给运营商时报错：" + er.ToString());
                                // An exception in one row is logged and the timer is restarted,
                                // then the loop goes on with the next row.
                                _myTimer.Start();
                            }
                        }
                    }
                }
            }
            catch (Exception er)
            {
                EVMETOR.AutoMess.Comm.ErrorLog.WriteErrorLog("发送【会员购买的商品根据推算使用天数，提前N天自动发送短信提醒】短信报错：" + er.ToString());
                _myTimer.Start();
            }

            // Runs after the use-day block whatever its outcome, with the same window rebuilt on
            // today's date.
            sendMessageToCustomerPartVipItemInstructions(dtSetting, s, e);
        }
        #endregion

        #region 公共
        /// <summary>
        /// Formats the shared error text: the reminder title in the brackets, followed by the
        /// provider's error or stack trace.
        /// </summary>
        private void writeErrorLog(String msg, String err)
        {
            EVMETOR.AutoMess.Comm.ErrorLog.WriteErrorLog(string.Format("发送【{0}】短信给运营商时报错：{1}", msg, err));
        }
        #endregion

        #region 事件
        /// <summary>
        /// Opens the phrase picker modally. The chosen text comes back through DataArrivalEvent to
        /// frmInput_btnEditVipUseDay, which overwrites txtEditVipUseDay.
        /// </summary>
        private void btnEditVipUseDay_Click(object sender, EventArgs e)
        {
            frmSelectMsg frm = new frmSelectMsg();
            frm.DataArrivalEvent += new frmSelectMsg.DataArrivalEventHandler(frmInput_btnEditVipUseDay);
            //会员购买的商品根据使用天数
            frm.ShowDialog();
        }

        private void frmInput_btnEditVipUseDay(string msg)
        {
            this.txtEditVipUseDay.Text = msg;
        }
        /// <summary>
        /// Builds the text as it would look after the key replaces the current selection, then
        /// rejects the key if that result is too long or is not a number. Example: text "12" with
        /// the caret after "1" and key '5' gives "152".
        /// </summary>
        private void txtVipUseDay_KeyPress(object sender, KeyPressEventArgs e)
        {
            String tmpValue = this.txtVipUseDay.Text.Substring(0, this.txtVipUseDay.SelectionStart) + e.KeyChar.ToString() + this.txtVipUseDay.Text.Substring(this.txtVipUseDay.SelectionStart + this.txtVipUseDay.SelectionLength, this.txtVipUseDay.Text.Length - this.txtVipUseDay.SelectionStart - this.txtVipUseDay.SelectionLength);
            // (int)Keys.Back is 8, and an int's hash code is the int itself, so backspace skips
            // the byte-length check. The byte count uses the system's default ANSI code page.
            if (e.KeyChar != ((int)Keys.Back).GetHashCode())
            {
                if (System.Text.Encoding.Default.GetByteCount(tmpValue) > _byteCount)
                {
                    e.Handled = true;
                    return;
                }
            }
            // Backspace is always allowed.
            if (e.KeyChar == 8) { return; }
            // Characters above 128 are rejected, including full-width digits.
            if (e.KeyChar > 128) { e.Handled = true; return; }
            switch (e.KeyChar)
            {
                case '.':
                    // A dot that would be the whole text is rejected, and so is a dot that would
                    // be the second one. "1.2" plus '.' gives "1.2.", where the second dot is
                    // found at index 3. The regex below is not applied to dots.
                    if (tmpValue.Equals(e.KeyChar.ToString())) { e.Handled = true; }
                    int i = tmpValue.IndexOf(".");

                    if (i >= 0)
                    {
                        int j = tmpValue.IndexOf(".", i + 1);
                        if (tmpValue.IndexOf(".", i + 1) > 0) { e.Handled = true; }

                    }
                    break;
                default:
                    Match result;
                    // Allows up to 12 digits, then optionally a dot and up to 4 digits. "12.345"
                    // passes, while "1a" and "1.23456" fail.
                    result = System.Text.RegularExpressions.Regex.Match(tmpValue, @"^(\d{0,12})(\.\d{0,4})?$");
                    if (!result.Success)
                    { e.Handled = true; }
                    break;
            }
        }
        /// <summary>
        /// Opens the phrase picker, and the chosen phrase replaces the text in txtPlusVip.
        /// </summary>
        private void btnPlusVip_Click(object sender, EventArgs e)
        {
            frmSelectMsg frm = new frmSelectMsg();
            frm.DataArrivalEvent += new frmSelectMsg.DataArrivalEventHandler(frmInput_DataArrivalEventPlusVip);
            frm.ShowDialog();
        }

        private void frmInput_DataArrivalEventPlusVip(string msg)
        {
            this.txtPlusVip.Text = msg;
        }
        /// <summary>
        /// Opens the phrase picker, and the chosen phrase replaces the text in txtPlusVipLess, the
        /// message box of the expiry reminder.
        /// </summary>
        private void btnPlusVipLess_Click(object sender, EventArgs e)
        {
            frmSelectMsg frm = new frmSelectMsg();
            frm.DataArrivalEvent += new frmSelectMsg.DataArrivalEventHandler(frmInput_DataArrivalEventPlusVipLess);
            frm.ShowDialog();
        }

        private void frmInput_DataArrivalEventPlusVipLess(string msg)
        {
            this.txtPlusVipLess.Text = msg;
        }
        #endregion

        /// <summary>
        /// Sends item usage instructions to members whose purchases the query finds within the
        /// given window. Returns at once, after a log entry, when IsVafunc19on is false. Each row
        /// with a mobile gets #item_name and #item_instructions filled in and is sent by SMS under
        /// the same SendType and OnlySendWx rules as the use-day reminder. A successful send is
        /// marked through UpdateStatus1 and logged. No WeChat record is written here, and the
        /// window is applied by the query, not checked here.
        /// </summary>
        private void sendMessageToCustomerPartVipItemInstructions(DataTable dtSetting, DateTime saveStartSendTiem, DateTime saveEndSendTiem)
        {
            String titleLog = "会员买单后自动发送商品使用说明短信提醒";

            bool blRes = true;

            try
            {
                ErrorLog.WriteOtherLog("main_run", string.Format("{1} ...... 时间:{0}" + Environment.NewLine, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), titleLog));

                if (!this.IsVafunc19on())
                {
                    ErrorLog.WriteOtherLog("main_run", string.Format("营销功能未开启" ));
                    return;
                }
                DataTable dataTable = new DataTable();
                // vip_iteminstructions as SaveParamPart writes it: [0] flag, [1] message template.
                String param = dtSetting.Rows[0]["vip_iteminstructions"].ToString();
                String[] array = param.Split('/');
                if (array[0].ToString().Equals("1"))
                {
                    // The window is passed as DateTime.ToString() text, so its format follows the
                    // current culture.
                    dataTable = bllDataOfSqlServer.GetVipConsumeItemInstructions(saveStartSendTiem.ToString(), saveEndSendTiem.ToString());
                    for (Int32 i = 0; i < dataTable.Rows.Count; i++)
                    {
                        var mobile = dataTable.Rows[i]["mobile"].ToString();
                        if (mobile.Trim() != "")
                        {
                            String err = string.Empty;

                            #region Set信息
                            String flow_id = dataTable.Rows[i]["flow_id"].ToString();
                            String card_id = dataTable.Rows[i]["card_id"].ToString();

                            String nickname = dataTable.Rows[i]["vip_name"].ToString();

                            String item_name = dataTable.Rows[i]["item_name"].ToString().Trim();
                            String item_instructions = dataTable.Rows[i]["item_instructions"].ToString().Trim();

                            // Unlike the use-day reminder, the placeholders are replaced without a
                            // Contains check. Replace leaves the text unchanged when there is no
                            // match.
                            String xfMsg = bllDataOfSqlServer.SetParamtes(array[1].ToString(), mobile, err, card_id, 0, "");

                            xfMsg = xfMsg.Replace("#item_name", item_name);
                            xfMsg = xfMsg.Replace("#item_instructions", item_instructions);
                            #endregion
                            try
                            {
                                if (!(GlobalVar.OnlySendWx && GlobalVar.SendType == "2" && bllDataOfSqlServer.IsOpenID(card_id)))
                                {
                                    if (GlobalVar.SendType == "0" || GlobalVar.SendType == "2")
                                    {
                                        String err3 = string.Empty;
                                        blRes = this.sendMessage.SendMessageByJxt(xfMsg, mobile, out err3);
                                        if (blRes)
                                        {
                                            // Runs only after a successful send and marks the row
                                            // by card_id and flow_id.
                                            bllDataOfSqlServer.UpdateStatus1(card_id, flow_id);
                                            bllDataOfSqlServer.InsertLog(xfMsg.ToString(), mobile, titleLog, nickname, card_id);
                                        }
                                        else
                                        {
                                            this.writeErrorLog(titleLog, err3);
                                        }

                                    }
                                }
                            }
                            catch (Exception er)
                            {
                                // Only the stack trace goes to the log here, not the exception
                                // message.
                                this.writeErrorLog(titleLog, er.StackTrace);
                                _myTimer.Start();
                            }
                        }
                    }
                }
            }
            catch (Exception er)
            {
                this.writeErrorLog(titleLog, er.StackTrace);
                _myTimer.Start();
            }
        }

        /// <summary>
        /// The default "/" splits into two empty parts, so an unset value gives an empty text box
        /// and an unchecked box.
        /// </summary>
        private void setUiByDataBasePartItemInstructionsSetting()
        {
            string param = SIGfunc.GetMessSysParm("vip_iteminstructions", "/");
            string[] array = param.Split('/');
            this.txtVipItemInstructions.Text = array[1].ToString();
            this.cbxVipItemInstructions.Checked = ("1".Equals(array[0].ToString()) ? true : false);
        }

        /// <summary>
        /// Opens the phrase picker, and the chosen phrase replaces the text in
        /// txtVipItemInstructions.
        /// </summary>
        private void btnVipItemInstructions_Click(object sender, EventArgs e)
        {
            frmSelectMsg frm = new frmSelectMsg();
            frm.DataArrivalEvent += new frmSelectMsg.DataArrivalEventHandler(frmInput_btnVipItemInstructions);
            frm.ShowDialog();
        }

        private void frmInput_btnVipItemInstructions(string msg)
        {
            this.txtVipItemInstructions.Text = msg;
        }

        /// <summary>
        /// Returns true only when the system parameter is_UseFace is exactly "1". A missing value
        /// defaults to "0".
        /// </summary>
        private bool IsFaceFuncOn()
        {
            bool r = "1".Equals(SIGfunc.GetSysParm("is_UseFace", "0"));
            var tmp = SIGfunc.GetSysParm("branchnovafunc_24", "");
            return r;
        }

        /// <summary>
        /// Loads four store-arrival settings: vip_comein and vipcome_man as flag/text,
        /// vip_discounts and vipoften_man as a single flag. Unlike saving, loading runs whatever
        /// IsFaceFuncOn returns.
        /// </summary>
        private void setUiByDataBasePartStoreSetting()
        {
            string param = SIGfunc.GetMessSysParm("vip_comein", "/");
            string[] array = param.Split('/');
            this.txtStoreSendVipMsg.Text = array[1].ToString();
            this.cbxStoreSendVipMsg.Checked = ("1".Equals(array[0].ToString()) ? true : false);

            string storeSendVipProMsg = SIGfunc.GetMessSysParm("vip_discounts", "0");
            this.cbxStoreSendVipProMsg.Checked = "1".Equals(storeSendVipProMsg.ToString()) ? true : false;

            param = SIGfunc.GetMessSysParm("vipcome_man", "/");
            array = param.Split('/');
            this.txtStoreSendSaleManMsg.Text = array[1].ToString();
            this.cbxStoreSendSaleManMsg.Checked = ("1".Equals(array[0].ToString()) ? true : false);

            var storeSendSaleManClsMsg = SIGfunc.GetMessSysParm("vipoften_man", "0");
            this.cbxStoreSendSaleManClsMsg.Checked = "1".Equals(storeSendSaleManClsMsg.ToString()) ? true : false;
        }

        /// <summary>
        /// Saves only when IsFaceFuncOn is true, and otherwise leaves the stored values unchanged.
        /// Text is trimmed before saving, so a checked box with " Hi " stores "1/Hi".
        /// </summary>
        private void SaveParamPartStoreSetting()
        {
            if (!IsFaceFuncOn())
            {
                return;
            }
            SIGfunc.SetMessSysParm("vip_comein"
                , String.Format("{0}/{1}"
                , this.cbxStoreSendVipMsg.Checked ? "1" : "0"
                , this.txtStoreSendVipMsg.Text.ToString().Trim()));

            SIGfunc.SetMessSysParm("vip_discounts"
                , String.Format("{0}"
                , this.cbxStoreSendVipProMsg.Checked ? "1" : "0"));

            SIGfunc.SetMessSysParm("vipcome_man"
                , String.Format("{0}/{1}"
                , this.cbxStoreSendSaleManMsg.Checked ? "1" : "0"
                , this.txtStoreSendSaleManMsg.Text.ToString().Trim()));

            SIGfunc.SetMessSysParm("vipoften_man"
                , String.Format("{0}"
                , this.cbxStoreSendSaleManClsMsg.Checked ? "1" : "0"));
        }

        /// <summary>
        /// Opens the phrase picker, and the chosen phrase replaces the text in txtStoreSendVipMsg.
        /// </summary>
        private void btnStoreSendVipMsg_Click(object sender, EventArgs e)
        {
            frmSelectMsg frm = new frmSelectMsg();
            frm.DataArrivalEvent += new frmSelectMsg.DataArrivalEventHandler(txtStoreSendVipMsg_DataArrivalEventHandler);
            frm.ShowDialog();
        }

        private void txtStoreSendVipMsg_DataArrivalEventHandler(string msg)
        {
            this.txtStoreSendVipMsg.Text = msg;
        }
    }
}
