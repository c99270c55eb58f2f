/*
 * Collects the auto-message settings from the form's check boxes and text boxes and writes them
 * out, and handles the setup panel that picks the product, the database server and the send type.
 * SaveParam packs each option as a slash-separated string, usually a "1" or "0" flag followed by
 * the related text, and stores it through SIGfunc under a fixed key. SaveConfig writes the
 * product, connection and send-type choices into the XML config file and sets the _send_type and
 * onlySendWx fields. btnSave_Click runs SaveConfig first, then uses those fields to publish the
 * send type to GlobalVar and the system parameters. The frmSelectMsg handlers and KeyPress filters
 * fill and guard the text boxes whose contents SaveParam later reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using EVMETOR.AutoMess.Model;
namespace EVMETOR.AutoMess {
    public partial class AutoSendMsg : Form {
        /// <summary>
        /// Writes every message option in a fixed order, one SIGfunc call per key. Each write is
        /// its own call, so a failure partway leaves the keys written before it in place; nothing
        /// here undoes them.
        /// </summary>
        private void SaveParam() {
            try {
                string value = String.Empty;
                // Flag first, then the text: with the box checked and txtjc holding "30", the
                // stored value is "1/30"; unchecked, it is "0/30". The text is kept even when the
                // option is off.
                if (cbxjc.Checked) {
                    value = "1" + "/" + txtjc.Text.ToString();
                } else {
                    value = "0" + "/" + txtjc.Text.ToString();
                }
                // Trim on the whole string only strips whitespace from the end of the text box
                // content, since the value always starts with the "1" or "0" flag.
                SIGfunc.SetMessSysParm("jc_save", value.Trim());
                string jcendvalue = String.Empty;
                if (cbxqh.Checked) {
                    jcendvalue = "1" + "/" + txtqh.Text.ToString();
                } else {
                    jcendvalue = "0" + "/" + txtqh.Text.ToString();
                }
                SIGfunc.SetMessSysParm("qh_save", jcendvalue.Trim());
                string qckcvalue = String.Empty;
                if (cbxth.Checked) {
                    qckcvalue = "1" + "/" + txtth.Text.ToString();
                } else {
                    qckcvalue = "0" + "/" + txtth.Text.ToString();
                }
                SIGfunc.SetMessSysParm("th_save", qckcvalue.Trim());
                string vipgrade = String.Empty;
                if (cbVipGrade.Checked) {
                    vipgrade = "1" + "/" + txtVipGrade.Text.ToString();
                } else {
                    vipgrade = "0" + "/" + txtVipGrade.Text.ToString();
                }
                SIGfunc.SetMessSysParm("vip_grade", vipgrade.Trim());
                string paraMess1 = String.Empty;
                // Three-part form, flag/threshold/message: checked with txt1 "100" and txtEdit1
                // "Thanks", the value is "1/100/Thanks". Here the middle field is trimmed on its
                // own, while for txt3, txt4, txt6 and txt13 below only the outer Trim applies.
                if (cbx1.Checked) {
                    paraMess1 = "1" + "/" + txt1.Text.Trim().ToString() + "/" + txtEdit1.Text.ToString();
                } else {
                    paraMess1 = "0" + "/" + txt1.Text.Trim().ToString() + "/" + txtEdit1.Text.ToString();
                }
                SIGfunc.SetMessSysParm("consumer_auto", paraMess1.Trim());
                string pldjvalue = String.Empty;
                if (cbxjici.Checked) {//执行
                    pldjvalue = "1" + "/" + txtjici.Text.Trim().ToString() + "/" + txtjici1.Text.ToString();
                } else {
                    pldjvalue = "0" + "/" + txtjici.Text.Trim().ToString() + "/" + txtjici1.Text.ToString();
                }
                SIGfunc.SetMessSysParm("consumer_jici", pldjvalue.Trim());
                string paraMess2 = String.Empty;
                if (cbx2.Checked) {
                    paraMess2 = "1" + "/" + txtEdit2.Text.ToString();
                } else {
                    paraMess2 = "0" + "/" + txtEdit2.Text.ToString();
                }
                SIGfunc.SetMessSysParm("savecard_pay", paraMess2.Trim());
                string paraMess10 = String.Empty;
                if (cbx10.Checked) {
                    paraMess10 = "1" + "/" + tbGiftGrand.Text.ToString();
                } else {
                    paraMess10 = "0" + "/" + tbGiftGrand.Text.ToString();
                }
                SIGfunc.SetMessSysParm("gift_grant", paraMess10.Trim());
                string paraMess19 = String.Empty;
                if (cbxMarkingSend.Checked) {
                    paraMess19 = "1" + "/" + tbMarkingSend.Text.ToString();
                } else {
                    paraMess19 = "0" + "/" + tbMarkingSend.Text.ToString();
                }
                // The flag string is always built, but marking_send is only written when
                // IsVafunc19on() returns true; otherwise the stored value stays as it was.
                if (IsVafunc19on()) {
                    SIGfunc.SetMessSysParm("marking_send", paraMess19.Trim());
                }
                string paraMess3 = String.Empty;
                if (cbx3.Checked) {
                    paraMess3 = "1" + "/" + txt3.Text.ToString() + "/" + txtEdit3.Text.ToString();
                } else {
                    paraMess3 = "0" + "/" + txt3.Text.ToString() + "/" + txtEdit3.Text.ToString();
                }
                SIGfunc.SetMessSysParm("vip", paraMess3.Trim());
                string paraMess13 = String.Empty;
                if (cbx13.Checked) {
                    paraMess13 = "1" + "/" + txt13.Text.ToString() + "/" + txtEdit13.Text.ToString();
                } else {
                    paraMess13 = "0" + "/" + txt13.Text.ToString() + "/" + txtEdit13.Text.ToString();
                }
                SIGfunc.SetMessSysParm("gift_overdate", paraMess13.Trim());
                string paraMessBabyBirthday = String.Empty;
                if (cbBabyBirthday.Checked) {
                    paraMessBabyBirthday = "1" + "/" + txtBabyBirthday.Text.ToString() + "/" + txtEditBabyBirthday.Text.ToString();
                } else {
                    paraMessBabyBirthday = "0" + "/" + txtBabyBirthday.Text.ToString() + "/" + txtEditBabyBirthday.Text.ToString();
                }
                SIGfunc.SetMessSysParm("vipbabybirthday", paraMessBabyBirthday.Trim());
                string paraMess4 = String.Empty;
                if (cbx4.Checked) {
                    paraMess4 = "1" + "/" + txt4.Text.ToString() + "/" + txtEdit4.Text.ToString();
                } else {
                    paraMess4 = "0" + "/" + txt4.Text.ToString() + "/" + txtEdit4.Text.ToString();
                }
                SIGfunc.SetMessSysParm("acc_num", paraMess4.Trim());
                // The two text parts are trimmed one by one before the flag is put in front, so
                // "1/ 5 / msg " can't arise here; with "5" and "msg" the result is "1/5/msg".
                string paraMessRemainderIntegral = txtRemainderIntegral.Text.Trim() + "/" + txtEditRemainderIntegral.Text.Trim();
                if (cbxRemainderIntegral.Checked)
                    paraMessRemainderIntegral = "1" + "/" + paraMessRemainderIntegral;
                else
                    paraMessRemainderIntegral = "0" + "/" + paraMessRemainderIntegral;
                // Unlike its neighbours, this value gets no final Trim, since both parts were
                // already trimmed.
                SIGfunc.SetMessSysParm("remainderIntegral", paraMessRemainderIntegral);

                string paraMess5 = String.Empty;
                if (cbx5.Checked) {
                    paraMess5 = "1" + "/" + txtEdit5.Text.ToString();
                } else {
                    paraMess5 = "0" + "/" + txtEdit5.Text.ToString();
                }
                SIGfunc.SetMessSysParm("card_save", paraMess5.Trim());
                string jicianzhi = String.Empty;
                if (cbxjicicz.Checked) {
                    jicianzhi = "1" + "/" + txtjicicz.Text.ToString();
                } else {
                    jicianzhi = "0" + "/" + txtjicicz.Text.ToString();
                }
                SIGfunc.SetMessSysParm("jici_save", jicianzhi.Trim());
                string fanliamount = String.Empty;
                if (cbx12.Checked) {
                    fanliamount = "1" + "/" + txtfanli.Text.ToString();
                } else {
                    fanliamount = "0" + "/" + txtfanli.Text.ToString();
                }
                SIGfunc.SetMessSysParm("fanli_save", fanliamount.Trim());
                string paraMess6 = String.Empty;
                if (cbx6.Checked) {
                    paraMess6 = "1" + "/" + txt6.Text.ToString() + "/" + txtEdit6.Text.ToString();
                } else {
                    paraMess6 = "0" + "/" + txt6.Text.ToString() + "/" + txtEdit6.Text.ToString();
                }
                SIGfunc.SetMessSysParm("card_little", paraMess6.Trim());
                // Stays empty when cbx7 is unchecked, and that empty string is still written to
                // daysum below. There is no "0" flag for this key.
                string flagValue = String.Empty;
                if (cbx7.Checked) {
                    // AppCode is lowercased before the compare, so the two excluded codes match
                    // whatever their casing in GlobalVar.
                    if (GlobalVar.AppCode.ToLower() != "eshopfs" && GlobalVar.AppCode.ToLower() != "ishopfs") {
                        if (ckbDesFlag.Checked) {//新版
                            // Five-part form for the other products: flag, send time, mobile text,
                            // desFlag bit, detail bit. With dtpTime at 08:30 and
                            // IsSendDetailMessageToDecisionMaker unchecked, the value is
                            // "1/08:30:00/<mobile>/1/0".
                            flagValue = "1" + "/" + dtpTime.Value.ToString("HH:mm:ss").Trim() + "/" + txtMoblie.Text.ToString()
                               + "/" + (ckbDesFlag.Checked ? "1" : "0") + "/" + (IsSendDetailMessageToDecisionMaker.Checked ? "1" : "0");
                        } else {
                            // Four parts here; the trailing "/0" records that ckbDesFlag is off.
                            flagValue = "1" + "/" + dtpTime.Value.ToString("HH:mm:ss").Trim() + "/" + txtMoblie.Text.ToString()
                              + "/0";
                        }
                    } else if (ckbDesFlag.Checked) {
                        flagValue = "1" + "/" + dtpTime.Value.ToString("HH:mm:ss").Trim() + "/" + txtMoblie.Text.ToString();
                    } else {
                        flagValue = "1" + "/" + dtpTime.Value.ToString("HH:mm:ss").Trim() + "/" + txtMoblie.Text.ToString();
                    }
                }
                SIGfunc.SetMessSysParm("daysum", flagValue.Trim());

                string mobile1Value = String.Empty;
                if (chbGift.Checked) {
                    mobile1Value = "1" + "/" + txtGift.Text.ToString();
                } else {
                    mobile1Value = "0" + "/" + txtGift.Text.ToString();
                }
                SIGfunc.SetMessSysParm("vip_giv3", mobile1Value.Trim());

                string mobile2Value = String.Empty;
                if (chbNewCard.Checked) {
                    mobile2Value = "1" + "/" + txtNewCard.Text.ToString();
                } else {
                    mobile2Value = "0" + "/" + txtNewCard.Text.ToString();
                }
                SIGfunc.SetMessSysParm("vip_new", mobile2Value.Trim());

                // Runs after vip_new and before stored_expire_warn. Any exception it throws lands
                // in the catch below, so the keys after it are not written.
                this.SaveParamPart();

                //储值到期提醒
                if (this.ckbVipStoredExpireWarn.Checked) {
                    // Stored as "1/<warn text>/<content>". The text is not trimmed, so surrounding
                    // spaces are kept.
                    SIGfunc.SetMessSysParm("stored_expire_warn", string.Format("1/{0}/{1}", this.txtVipStoredExpireWarn.Text, this.txtVipStoredExpireWarnContent.Text));
                } else {
                    // Unchecking clears the key to an empty string, not to a "0/..." value.
                    SIGfunc.SetMessSysParm("stored_expire_warn", "");
                }


                //save timespan
                SIGfunc.SetSysParm("auto_time", txtInterval.Text.Trim());
                // The same interval goes to both parameter stores, SetSysParm just above and
                // SetMessSysParm here. After this the sending time range is saved as two
                // "yyyy-MM-dd HH:mm" stamps joined by "/".
                SIGfunc.SetMessSysParm("auto_time", txtInterval.Text.Trim());

                //下TM时间段
                SIGfunc.SetMessSysParm("saleSMS_sendTitem", dtpbeginTitem.Value.ToString("yyyy-MM-dd HH:mm") + "/"
                    + dtpendTitem.Value.ToString("yyyy-MM-dd HH:mm"));

                //clear msg
                string clrmsg = String.Empty;
                if (cbxclearmsg.Checked) {
                    clrmsg = "1" + "/" + txtdaymsg.Text.Trim();
                } else {
                    clrmsg = "0" + "/" + txtdaymsg.Text.Trim();
                }
                SIGfunc.SetMessSysParm("clearmsg_save", clrmsg.Trim());

                //生日自动提醒
                string vipbirthday = String.Empty;
                if (cbxVipBirthday.Checked) {
                    vipbirthday = "1" + "/" + txtvipbirthdaytime.Text.Trim();
                } else {
                    vipbirthday = "0" + "/" + txtvipbirthdaytime.Text.Trim();
                }
                SIGfunc.SetMessSysParm("vipbirthday_save", vipbirthday.Trim());

                // Supplier and link_net_* settings go to SetSysParm, not SetMessSysParm, so they
                // live apart from the message options above.
                SIGfunc.SetSysParm("mess_supplier", cbbSupplier.Text.Trim());

                SIGfunc.SetSysParm("link_net_ref", txtAddr.Text.Trim());
                SIGfunc.SetSysParm("link_net_user", txtUser.Text.Trim());
                SIGfunc.SetSysParm("link_net_pass", txtPass.Text.Trim());
                SIGfunc.SetSysParm("link_net_messname", txtMessName.Text.Trim());
                SIGfunc.SetSysParm("link_net_id", txtID.Text.Trim());

                // Marks the message module as set; it is written on every successful pass.
                SIGfunc.SetSysParm("message_module", "1");

            } catch {
                // Any exception from any write ends the method with a generic failure box. The
                // exception detail is dropped, unlike btnSave_Click, which shows it.
                MessageBox.Show("保存失败!", GlobalVar.AppName);
                return;
            }
        }
        /// <summary>
        /// Opens the setup panel that btnSave_Click and btnCancel_Click_1 hide again.
        /// </summary>
        private void picSetting_Click(object sender, EventArgs e) {
            groupBox1.Show();
        }
        /// <summary>
        /// Checks the product and database name before testing. The server field is not checked for
        /// empty here; its trimmed text goes straight to TestConnection.
        /// </summary>
        private void btnTest_Click_1(object sender, EventArgs e) {
            if (string.IsNullOrEmpty(cbbAppName.Text.Trim())) {
                MessageBox.Show("请选择版本!");
                return;
            }
            if (string.IsNullOrEmpty(txtDbName.Text.Trim())) {
                MessageBox.Show("请输入数据库名称!");
                return;
            }
            if (bllDataOfSqlServer.TestConnection(txtIpAdderss.Text.Trim(), txtDbName.Text.Trim())) {
                MessageBox.Show("数据库连接成功");
                return;
            }
            // On failure, focus and selection move to the server box before the message, so the
            // user can retype it at once.
            txtIpAdderss.Focus();
            txtIpAdderss.Select();
            MessageBox.Show("数据库连接失败，请检查服务器名称是否输入正确！");
            return;
        }

        /// <summary>
        /// Maps the selected product text to a product code for InitSettings, fills the database
        /// and server boxes when InitSettings succeeds, and sets which send-type radios may be
        /// used. Text matching no branch leaves all fields and radios unchanged.
        /// </summary>
        private void cbbAppName_SelectedIndexChanged(object sender, EventArgs e) {
            if (cbbAppName.Text == "思迅eShop4服装管理系统") {
                // Database and server names are only filled in when InitSettings returns true. The
                // radio settings after this block apply either way.
                if (InitSettings(EProductEngName.ishopfs.ToString())) {
                    txtDbName.Text = EProductEngName.iShop.ToString();
                    txtIpAdderss.Text = GlobalVar.ServerName;
                }
                // This product is forced to plain messages: rdoMessage is checked and both other
                // send types are disabled.
                rdoMessage.Checked = true;
                rdoWeixin.Enabled = false;
                rdoMessWX.Enabled = false;
            } else if (cbbAppName.Text == "思迅eShop4商业管理系统") {
                if (InitSettings(EProductEngName.eshop4.ToString())) {
                    txtDbName.Text = EProductEngName.eshop4.ToString();
                    txtIpAdderss.Text = GlobalVar.ServerName;
                }
                // Here rdoWeixin is selected and allowed, but rdoMessWX stays disabled.
                rdoWeixin.Checked = true;
                rdoWeixin.Enabled = true;
                rdoMessWX.Enabled = false;
            } else if (cbbAppName.Text == "思迅eShop5美丽管家管理系统") {
                if (InitSettings(EProductEngName.eBeauty5.ToString())) {
                    txtDbName.Text = EProductEngName.eBeauty5.ToString();
                    txtIpAdderss.Text = GlobalVar.ServerName;
                }
                rdoWeixin.Checked = true;
                rdoWeixin.Enabled = true;
                rdoMessWX.Enabled = true;
            } else if (cbbAppName.Text == Constant.ehop_EBEAUTY5_5_Name) {
                if (InitSettings(EProductEngName.ebeauty5_5.ToString())) {
                    txtDbName.Text = Constant.ehop_EBEAUTY5_5_DB_Name;
                    txtIpAdderss.Text = GlobalVar.ServerName;
                }
                rdoWeixin.Checked = true;
                rdoWeixin.Enabled = true;
                rdoMessWX.Enabled = true;
            } else if (cbbAppName.Text == "思迅eShop5商业管理系统") {
                if (InitSettings(EProductEngName.eshop5.ToString())) {
                    txtDbName.Text = EProductEngName.eshop5.ToString();
                    txtIpAdderss.Text = GlobalVar.ServerName;
                }
                rdoWeixin.Checked = true;
                rdoWeixin.Enabled = true;
                rdoMessWX.Enabled = true;
            } else if (cbbAppName.Text == "思迅eShop小象称重管理系统5") {
                if (InitSettings(EProductEngName.eweight5.ToString())) {
                    txtDbName.Text = EProductEngName.eweight5.ToString();
                    txtIpAdderss.Text = GlobalVar.ServerName;
                }
                rdoWeixin.Checked = true;
                rdoWeixin.Enabled = true;
                rdoMessWX.Enabled = true;
            } else if (cbbAppName.Text == ProductInfo.ehopFS5_Product_Name) {
                if (InitSettings(ProductInfo.ehopFS5_DB_Name)) {
                    txtDbName.Text = ProductInfo.ehopFS5_DB_Name;
                    txtIpAdderss.Text = GlobalVar.ServerName;
                }
                rdoWeixin.Checked = true;
                rdoWeixin.Enabled = true;
                rdoMessWX.Enabled = true;
            } else if (cbbAppName.Text == ProductInfo.ehopYYT6_Product_Name) {
                if (InitSettings(ProductInfo.ehopYYT6_DB_Name)) {
                    txtDbName.Text = ProductInfo.ehopYYT6_DB_Name;
                    txtIpAdderss.Text = GlobalVar.ServerName;
                }
                rdoWeixin.Checked = true;
                rdoWeixin.Enabled = true;
                rdoMessWX.Enabled = true;
            }

            // The customer selector is only shown when IsMultiline() is true. GetCoustName is
            // called before it becomes visible, each time the product changes.
            if (IsMultiline()) {
                GetCoustName();
                comboBox1.Visible = true;
                label27.Visible = true;
            } else {
                comboBox1.Visible = false;
                label27.Visible = false;
            }
        }


        /// <summary>
        /// 保存配置文件
        /// </summary>
        public void SaveConfig() {
            // Also blocks when the placeholder item is still selected, so no config is written for
            // a missing product.
            if (cbbAppName.Text.Trim() == "请选择") {
                MessageBox.Show(this, "请选择产品！");
                return;
            }

            // The product name comes from the enum member whose value equals the combo's
            // SelectedIndex, so the combo items must stay in EProducts order. An index with no
            // matching member gives null from Enum.GetName.
            string product_name = Enum.GetName(typeof(EProducts), cbbAppName.SelectedIndex);
            SIXmlEditor.SetXmlNode(System.Windows.Forms.Application.StartupPath + "\\" + GlobalVar.ConfigFile, "MMSSETTINGS", "Product", product_name);
            SIXmlEditor.SetXmlNode(System.Windows.Forms.Application.StartupPath + "\\" + GlobalVar.ConfigFile, "MMSSETTINGS", "ServerName", txtIpAdderss.Text.Trim());
            SIXmlEditor.SetXmlNode(System.Windows.Forms.Application.StartupPath + "\\" + GlobalVar.ConfigFile, "MMSSETTINGS", "DBName", txtDbName.Text.Trim());

            // Sets the _send_type field as well as the file value: rdoWeixin gives "1", rdoMessWX
            // gives "2", anything else "0". btnSave_Click reads _send_type after this runs.
            if (rdoWeixin.Checked) {
                _send_type = "1";
            } else if (rdoMessWX.Checked) {
                _send_type = "2";
            } else {
                _send_type = "0";
            }
            SIXmlEditor.SetXmlNode(System.Windows.Forms.Application.StartupPath + "\\" + GlobalVar.ConfigFile, "MMSSETTINGS", "send_type", _send_type);

            // onlySendWx is kept in a field because btnSave_Click copies it into GlobalVar and the
            // system parameters afterwards.
            onlySendWx = cbOnlySendWx.Checked ? "1" : "0";
            SIXmlEditor.SetXmlNode(System.Windows.Forms.Application.StartupPath + "\\" + GlobalVar.ConfigFile, "MMSSETTINGS", "onlySendWx", onlySendWx);
            // CustomerName is only written in the multi-customer case. In the else branch just
            // IsMiu is reset to "0", and any old CustomerName node is left in the file.
            if (!string.IsNullOrEmpty(comboBox1.Text) && IsMultiline()) {
                SIXmlEditor.SetXmlNode(System.Windows.Forms.Application.StartupPath + "\\" + GlobalVar.ConfigFile, "MMSSETTINGS", "CustomerName", comboBox1.Text.Trim());
                SIXmlEditor.SetXmlNode(System.Windows.Forms.Application.StartupPath + "\\" + GlobalVar.ConfigFile, "MMSSETTINGS", "IsMiu", "1");
            } else {
                SIXmlEditor.SetXmlNode(System.Windows.Forms.Application.StartupPath + "\\" + GlobalVar.ConfigFile, "MMSSETTINGS", "IsMiu", "0");
            }
            SIXmlEditor.SetXmlNode(System.Windows.Forms.Application.StartupPath + "\\" + GlobalVar.ConfigFile, "MMSSETTINGS", "GuId", GlobalVar.GuId);
        }

        /// <summary>
        /// Shows or hides the VIP tab and the jicicz, jici and baby-birthday controls by product.
        /// It does nothing when AppCode is null or empty.
        /// </summary>
        private void showOrHideOtherTabPage(bool isShow = true) {
            if (!string.IsNullOrEmpty(GlobalVar.AppCode)) {
                // Only this one product code hides the extra options; every other code shows them.
                if (GlobalVar.AppCode == ProductInfo.ehopFS5_DB_Name) {
                    // The Contains checks make removing and re-adding the tab repeatable without
                    // errors or duplicate tabs.
                    if (this.tabControl1.TabPages.Contains(this.tabVipSetUse)) {
                        this.tabControl1.TabPages.Remove(this.tabVipSetUse);
                    }
                    // The hidden check boxes are also unchecked, so the next SaveParam stores
                    // their options with a "0" flag instead of a stale "1".
                    this.cbxjicicz.Visible = false;
                    this.cbxjicicz.Checked = false;
                    this.label31.Visible = false;
                    this.txtjicicz.Visible = false;
                    this.btnjicicz.Visible = false;
                    this.txtBabyBirthday.Visible = false;
                    this.txtEditBabyBirthday.Visible = false;
                    this.btnBabyBirthday.Visible = false;
                    this.cbBabyBirthday.Visible = false;
                    this.cbBabyBirthday.Checked = false;
                    this.label25.Visible = false;
                    this.label26.Visible = false;
                    this.label28.Visible = false;
                    this.label30.Visible = false;
                    this.cbxjici.Visible = false;
                    this.cbxjici.Checked = false;
                    this.txtjici1.Visible = false;
                    this.txtjici.Visible = false;
                    this.btnjici.Visible = false;
                } else {
                    // Showing the controls again does not re-check the boxes, so options switched
                    // off while hidden stay off.
                    if (!this.tabControl1.TabPages.Contains(this.tabVipSetUse)) {
                        this.tabControl1.TabPages.Add(this.tabVipSetUse);
                    }
                    this.cbxjicicz.Visible = true;
                    this.label31.Visible = true;
                    this.txtjicicz.Visible = true;
                    this.btnjicicz.Visible = true;
                    this.txtBabyBirthday.Visible = true;
                    this.txtEditBabyBirthday.Visible = true;
                    this.btnBabyBirthday.Visible = true;
                    this.cbBabyBirthday.Visible = true;
                    this.label25.Visible = true;
                    this.label26.Visible = true;
                    this.label28.Visible = true;
                    this.label30.Visible = true;
                    this.cbxjici.Visible = true;
                    this.txtjici1.Visible = true;
                    this.txtjici.Visible = true;
                    this.btnjici.Visible = true;
                }
            }
        }

        /// <summary>
        /// Validates the panel, writes the config file, reloads settings, then tests the
        /// connection. Only after a good test does it apply the send type, restart the sending
        /// thread and close the panel.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e) {
            if (string.IsNullOrEmpty(cbbAppName.Text.Trim()) || cbbAppName.Text.Trim() == "请选择") {
                MessageBox.Show("请选择版本信息！");
                return;
            }

            if (txtIpAdderss.Text.Trim() == "") {
                MessageBox.Show("服务器名称不能为空！");
                txtIpAdderss.Focus();
                return;
            }

            if (txtDbName.Text.Trim() == "") {
                MessageBox.Show("数据库名称不能为空");
                txtDbName.Focus();
                return;
            }
            try {
                // SaveConfig must run first: it sets _send_type and onlySendWx, which the code
                // below relies on.
                SaveConfig();
                // When InitSettings() returns false, nothing else happens and no message is shown.
                if (InitSettings()) {
                    // GlobalVar gets the new server and database before the connection test, so
                    // they keep the new values even when the test fails.
                    GlobalVar.ServerName = txtIpAdderss.Text.Trim();
                    GlobalVar.DataBase = txtDbName.Text.Trim();
                    if (bllDataOfSqlServer.TestConnection(txtIpAdderss.Text.Trim(), txtDbName.Text.Trim())) {
                        if (rdoWeixin.Checked) {
                            _send_type = "1";
                            this.label16.Text = "接收微信人员手机号码：";
                            this.groupBox3.Visible = false;
                            // In rdoWeixin mode, gbxAutoSetting is detached from its tab and
                            // groupBox3 is hidden. The other two modes put it back under
                            // tabAutoSetting and re-attach that tab to tabControl1.
                            this.gbxAutoSetting.Parent = null;
                        }
                        if (rdoMessWX.Checked) {
                            _send_type = "2";
                            this.label16.Text = "接收微信及短信人员手机号码：";
                            this.groupBox3.Visible = true;
                            this.gbxAutoSetting.Parent = tabAutoSetting;
                            this.tabAutoSetting.Parent = tabControl1;
                        }
                        if (rdoMessage.Checked) {
                            _send_type = "0";
                            this.label16.Text = "接收短信人员手机号码：";
                            this.groupBox3.Visible = true;
                            this.gbxAutoSetting.Parent = tabAutoSetting;
                            this.tabAutoSetting.Parent = tabControl1;
                        }

                        // The send type is published in two places: GlobalVar for the running
                        // process and SetSysParm for storage.
                        GlobalVar.SendType = _send_type;

                        SIGfunc.SetSysParm("send_type", _send_type.Trim());
                        GlobalVar.OnlySendWx = onlySendWx == "1" ? true : false;
                        SIGfunc.SetSysParm("onlySendWx", onlySendWx);
                        MessageBox.Show("保存成功！");
                        // The sending thread is restarted with the new settings before the tab
                        // visibility is reapplied and the panel closed.
                        MmsThreadStart(false);
                        showOrHideOtherTabPage(true);
                        groupBox1.Hide();
                    } else {
                        MessageBox.Show("数据库连接失败，请检查服务器名称是否输入正确！");
                        txtIpAdderss.Focus();
                        txtIpAdderss.Select();
                        return;
                    }
                }
            } catch (Exception ex) {
                // Shows the full exception text, stack included, for any failure in the steps
                // above.
                MessageBox.Show("保存异常，原因：" + ex.ToString());
            }
        }


        /// <summary>
        /// Closes the panel without saving anything, then reapplies tab visibility for the current
        /// AppCode.
        /// </summary>
        private void btnCancel_Click_1(object sender, EventArgs e) {
            groupBox1.Visible = false;
            showOrHideOtherTabPage(true);
        }

        /// <summary>
        /// Each click makes a new modal frmSelectMsg and subscribes a handler that copies the
        /// chosen text into one text box. The same pattern repeats below, each time with a
        /// different target box.
        /// </summary>
        private void btnBabyBirthday_Click(object sender, EventArgs e) {
            frmSelectMsg frm = new frmSelectMsg();
            frm.DataArrivalEvent += new frmSelectMsg.DataArrivalEventHandler(frmInput_DataArrivalEventBabyBirthday);
            frm.ShowDialog();
        }

        /// <summary>
        /// Receives the text chosen in frmSelectMsg; SaveParam reads this box as the third part of
        /// vipbabybirthday.
        /// </summary>
        private void frmInput_DataArrivalEventBabyBirthday(string msg) {
            this.txtEditBabyBirthday.Text = msg;
        }

        private void btnEdit1_Click(object sender, EventArgs e) {
            frmSelectMsg frm = new frmSelectMsg();
            frm.DataArrivalEvent += new frmSelectMsg.DataArrivalEventHandler(frmInput_DataArrivalEvent1);
            frm.ShowDialog();
        }

        /// <summary>
        /// Fills txtEdit1, the third part of the consumer_auto value.
        /// </summary>
        private void frmInput_DataArrivalEvent1(string msg) {
            this.txtEdit1.Text = msg;
        }

        private void btnEdit2_Click(object sender, EventArgs e) {
            frmSelectMsg frm = new frmSelectMsg();
            frm.DataArrivalEvent += new frmSelectMsg.DataArrivalEventHandler(frmInput_DataArrivalEvent2);
            frm.ShowDialog();
        }

        /// <summary>
        /// Fills txtEdit2, the second part of savecard_pay.
        /// </summary>
        private void frmInput_DataArrivalEvent2(string msg) {
            this.txtEdit2.Text = msg;
        }

        private void btnEdit3_Click(object sender, EventArgs e) {
            frmSelectMsg frm = new frmSelectMsg();
            frm.DataArrivalEvent += new frmSelectMsg.DataArrivalEventHandler(frmInput_DataArrivalEvent3);
            frm.ShowDialog();
        }

        /// <summary>
        /// Fills txtEdit3, the third part of the vip value.
        /// </summary>
        private void frmInput_DataArrivalEvent3(string msg) {
            this.txtEdit3.Text = msg;
        }

        private void btnEdit4_Click(object sender, EventArgs e) {
            frmSelectMsg frm = new frmSelectMsg();
            frm.DataArrivalEvent += new frmSelectMsg.DataArrivalEventHandler(frmInput_DataArrivalEvent4);
            frm.ShowDialog();
        }

        /// <summary>
        /// Fills txtEdit4, the third part of acc_num.
        /// </summary>
        private void frmInput_DataArrivalEvent4(string msg) {
            this.txtEdit4.Text = msg;
        }

        private void btnEdit5_Click(object sender, EventArgs e) {
            frmSelectMsg frm = new frmSelectMsg();
            frm.DataArrivalEvent += new frmSelectMsg.DataArrivalEventHandler(frmInput_DataArrivalEvent5);
            frm.ShowDialog();
        }

        /// <summary>
        /// Fills txtEdit5, the second part of card_save.
        /// </summary>
        private void frmInput_DataArrivalEvent5(string msg) {
            this.txtEdit5.Text = msg;
        }

        private void btnEdit6_Click(object sender, EventArgs e) {
            frmSelectMsg frm = new frmSelectMsg();
            frm.DataArrivalEvent += new frmSelectMsg.DataArrivalEventHandler(frmInput_DataArrivalEvent6);
            frm.ShowDialog();
        }

        /// <summary>
        /// Fills txtEdit6, the third part of card_little.
        /// </summary>
        private void frmInput_DataArrivalEvent6(string msg) {
            this.txtEdit6.Text = msg;
        }

        private void btnGift_Click(object sender, EventArgs e) {
            frmSelectMsg frm = new frmSelectMsg();
            frm.DataArrivalEvent += new frmSelectMsg.DataArrivalEventHandler(frmInput_DataArrivalEvent7);
            frm.ShowDialog();
        }

        /// <summary>
        /// Fills txtGift, saved under vip_giv3.
        /// </summary>
        private void frmInput_DataArrivalEvent7(string msg) {
            this.txtGift.Text = msg;
        }

        private void btnNewCard_Click(object sender, EventArgs e) {
            frmSelectMsg frm = new frmSelectMsg();
            frm.DataArrivalEvent += new frmSelectMsg.DataArrivalEventHandler(frmInput_DataArrivalEvent8);
            frm.ShowDialog();
        }

        /// <summary>
        /// Fills txtNewCard, saved under vip_new.
        /// </summary>
        private void frmInput_DataArrivalEvent8(string msg) {
            this.txtNewCard.Text = msg;
        }

        private void btnGiftGrant_Click(object sender, EventArgs e) {
            frmSelectMsg frm = new frmSelectMsg();
            frm.DataArrivalEvent += new frmSelectMsg.DataArrivalEventHandler(frmInput_GiftGrantEvent);
            frm.ShowDialog();
        }
        /// <summary>
        /// Fills tbGiftGrand, saved under gift_grant.
        /// </summary>
        private void frmInput_GiftGrantEvent(string msg) {
            this.tbGiftGrand.Text = msg;
        }

        private void btnMarkingSend_Click(object sender, EventArgs e) {
            frmSelectMsg frm = new frmSelectMsg();
            frm.DataArrivalEvent += new frmSelectMsg.DataArrivalEventHandler(frmInput_MarkingSendEvent);
            frm.ShowDialog();
        }
        /// <summary>
        /// Fills tbMarkingSend, which is only saved when IsVafunc19on() is true.
        /// </summary>
        private void frmInput_MarkingSendEvent(string msg) {
            this.tbMarkingSend.Text = msg;
        }

        private void btnRemainderIntegral_Click(object sender, EventArgs e) {
            frmSelectMsg frm = new frmSelectMsg();
            frm.DataArrivalEvent += new frmSelectMsg.DataArrivalEventHandler(frmInput_RemainderIntegralEvent);
            frm.ShowDialog();
        }

        /// <summary>
        /// Fills txtEditRemainderIntegral, which SaveParam trims before saving.
        /// </summary>
        private void frmInput_RemainderIntegralEvent(string msg) {
            this.txtEditRemainderIntegral.Text = msg;
        }

        /// <summary>限制只能输入数字型变量</summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        private void txt1_KeyPress(object sender, KeyPressEventArgs e) {
            #region 校验输入，取得新输入的值
            // Builds the text as it would look after this key, with the selection replaced by the
            // typed char. For "12.5" with the caret at 2 and nothing selected, typing "3" gives
            // "123.5".
            string AllStr = txt1.Text.Substring(0, txt1.SelectionStart) + e.KeyChar.ToString() + txt1.Text.Substring(txt1.SelectionStart + txt1.SelectionLength, txt1.Text.Length - txt1.SelectionStart - txt1.SelectionLength);
            // The byte count uses the system default encoding, so a non-ASCII char can count as
            // more than one byte against ByteCount. Backspace is exempt, so text can always
            // shrink.
            if (e.KeyChar != Convert.ToInt32(Keys.Back) && System.Text.Encoding.Default.GetByteCount(AllStr) > ByteCount) {//如果按的键不是退格键，并且是Text中累计字节数超过限制返回
                e.Handled = true;
                return;
            }
            // Backspace (char 8) skips all later checks; it is accepted as soon as it is within
            // the byte limit.
            if (e.KeyChar == 8) { return; }
            #endregion
            #region start 限制只能输入大小写字母、数字
            // Blocks every char above 128 before the pattern checks, so only ASCII reaches the
            // regex.
            if (e.KeyChar > 128) {
                e.Handled = true;
                return;
            }
            #endregion 限制只能输入大小写字母、数字
            #region start 限制输入的前面可以有一个"."，但是不能再有多余的"."
            if (e.KeyChar == 46) {//输入的为"."  
                // A dot that would make up the whole text is refused. The method goes on after
                // this, but nothing below clears Handled again.
                if (AllStr == e.KeyChar.ToString()) {
                    e.Handled = true;//拒绝输入  
                }
                //查询前面是否已有"."
                int DotIndex = AllStr.IndexOf(".");//返回的是在当前位置的从左到右的位置索引值
                // A second dot after the first is refused. Example: "1.2" becomes "1.2." when a
                // dot is typed at the end, IndexOf finds the later dot, and the key is blocked.
                if (DotIndex >= 0) {
                    if (AllStr.IndexOf(".", DotIndex + 1) > 0) {
                        e.Handled = true;//拒绝输入  
                    }
                }
            } else {
                // Allows up to 12 integer digits and an optional dot with up to 4 decimals.
                // "123456789012" plus "3" gives 13 digits and is refused; "1.2345" plus "6" gives
                // 5 decimals and is refused too.
                Match result = Regex.Match(AllStr, @"^(\d{0,12})(\.\d{0,4})?$");
                if (!result.Success) {
                    e.Handled = true;
                }
            }
            #endregion 限制输入的前面可以有一个"."，但是不能再有多余的"."  
        }
        /// <summary>限制只能输入数字型变量</summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        private void txt3_KeyPress(object sender, KeyPressEventArgs e) {
            #region 校验输入，取得新输入的值
            // Same result-text build as txt1_KeyPress, with the selection replaced by the typed
            // char.
            string AllStr = txt3.Text.Substring(0, txt3.SelectionStart) + e.KeyChar.ToString() + txt3.Text.Substring(txt3.SelectionStart + txt3.SelectionLength, txt3.Text.Length - txt3.SelectionStart - txt3.SelectionLength);
            if (e.KeyChar != Convert.ToInt32(Keys.Back) && System.Text.Encoding.Default.GetByteCount(AllStr) > ByteCount) {//如果按的键不是退格键，并且是Text中累计字节数超过限制返回
                e.Handled = true;
                return;
            }
            if (e.KeyChar == 8) { return; }
            #endregion
            #region start 限制只能输入大小写字母、数字
            // After this ASCII-only check, \d below can only match the digits 0 to 9.
            if (e.KeyChar > 128) {
                e.Handled = true;
                return;
            }
            #endregion 限制只能输入大小写字母、数字

            // Whole-text digits only. "12" plus "a" fails and is blocked; a dot is never allowed
            // in this box.
            Match result = Regex.Match(AllStr, @"^\d+$");
            if (!result.Success) {
                e.Handled = true;
            }
        }
        /// <summary>限制只能输入数字型变量</summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        private void txtBabyBirthday_KeyPress(object sender, KeyPressEventArgs e) {
            #region 校验输入，取得新输入的值
            // Same result-text build for the baby-birthday box; the checks that follow match
            // txt3_KeyPress.
            string AllStr = txtBabyBirthday.Text.Substring(0, txtBabyBirthday.SelectionStart) + e.KeyChar.ToString() + txtBabyBirthday.Text.Substring(txtBabyBirthday.SelectionStart + txtBabyBirthday.SelectionLength, txtBabyBirthday.Text.Length - txtBabyBirthday.SelectionStart - txtBabyBirthday.SelectionLength);
            if (e.KeyChar != Convert.ToInt32(Keys.Back) && System.Text.Encoding.Default.GetByteCount(AllStr) > ByteCount) {//如果按的键不是退格键，并且是Text中累计字节数超过限制返回
                e.Handled = true;
                return;
            }
            if (e.KeyChar == 8) { return; }
            #endregion
            #region start 限制只能输入大小写字母、数字
            if (e.KeyChar > 128) {
                e.Handled = true;
                return;
            }
            #endregion 限制只能输入大小写字母、数字

            // Only all-digit text passes, so the saved value is a plain whole number or empty.
            Match result = Regex.Match(AllStr, @"^\d+$");
            if (!result.Success) {
                e.Handled = true;
            }
        }
        /// <summary>限制只能输入数字型变量</summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        private void txt4_KeyPress(object sender, KeyPressEventArgs e) {
            #region 校验输入，取得新输入的值
            // Same result-text build for txt4, whose value SaveParam stores as the middle part of
            // acc_num.
            string AllStr = txt4.Text.Substring(0, txt4.SelectionStart) + e.KeyChar.ToString() + txt4.Text.Substring(txt4.SelectionStart + txt4.SelectionLength, txt4.Text.Length - txt4.SelectionStart - txt4.SelectionLength);
            if (e.KeyChar != Convert.ToInt32(Keys.Back) && System.Text.Encoding.Default.GetByteCount(AllStr) > ByteCount) {//如果按的键不是退格键，并且是Text中累计字节数超过限制返回
                e.Handled = true;
                return;
            }
            if (e.KeyChar == 8) { return; }
            #endregion
            #region start 限制只能输入大小写字母、数字
            if (e.KeyChar > 128) {
                e.Handled = true;
                return;
            }
            #endregion 限制只能输入大小写字母、数字

            // Refuses any key that would leave a non-digit in the text; deleting down to empty
            // goes through the backspace path above.
            Match result = Regex.Match(AllStr, @"^\d+$");
            if (!result.Success) {
                e.Handled = true;
            }
        }
        /// <summary>校验文本的长度
        /// </summary>
        [DefaultValue(20000), Description("字节长度")]
        public int ByteCount {
            // Upper byte limit for the KeyPress filters above. DefaultValue only informs the
            // designer; the limit actually used is whatever _byteCount holds.
            get {
                return this._byteCount;
            }
            // No range check is done, so a zero or negative value makes every key but backspace
            // fail the byte test.
            set {
                this._byteCount = value;
            }
        }
    }
}
