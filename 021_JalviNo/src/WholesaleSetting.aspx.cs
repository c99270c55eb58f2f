/*
 * Code-behind for a Web Forms page that edits wholesale and customer settings. On first load, Show
 * reads each key through one SettingConverter and sets the radio pairs, check boxes and text
 * boxes. Most keys are "0"/"1" flags shown as Y/N radio pairs; the low-price control, the chain
 * customer mode and the customer code rule are slash-separated strings. Save reads the controls
 * back in a fixed order, calling SetSystemValue and GetOperLog per key, checks the customer code
 * rule, then calls SaveSystemValues once and alerts the result. SetDefault writes a subset of
 * defaults, saves and reruns Show. The postback handlers only change which dependent controls are
 * enabled, visible or checked.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Domain;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using JalviNo.CalteNo.Common;
public class ProCode_Wsm_WholesaleSetting : BasePage
{
    protected RadioButton rdoSupNoY;
    protected RadioButton rdoSupNoN;
    protected TextBox txtSubNo;
    protected TextBox txtSubNum;
    /// <summary>
    /// Picks the customer code prefix rule. Show and Save treat index 0 as the fixed prefix ("gd",
    /// text in txtPreNum2) and index 1 as the area prefix ("cls", length in txtPreNum1).
    /// </summary>
    protected DropDownList ddlPris;
    /// <summary>
    /// Panel for the area prefix length (txtPreNum1). It is shown when ddlPris has value "1" and
    /// hidden while divSub2 is shown.
    /// </summary>
    protected HtmlGenericControl divSub1;
    protected TextBox txtPreNum1;
    protected HtmlGenericControl divSub2;
    protected TextBox txtPreNum2;
    protected RadioButton rdoBuyerDefaultY;
    protected RadioButton rdoBuyerDefaultN;
    protected TextBox txtSheetDate;
    protected RadioButton rdoSheetExitY;
    protected RadioButton rdoSheetExitN;
    protected RadioButton rdoSheetPurY;
    protected RadioButton rdoSheetPurN;
    protected RadioButton rdoPrice2Y;
    protected RadioButton rdoPrice2N;
    /// <summary>
    /// These three check boxes hold positions two to four of the wm_lowsale_tip string. They are
    /// only visible while rdoPrice2Y is checked.
    /// </summary>
    protected CheckBox chkTip;
    protected CheckBox chkNoSave;
    protected CheckBox chkNoApprove;
    protected RadioButton rdoShopCard2Y;
    protected RadioButton rdoShopCard2N;
    protected RadioButton rdoNum1Y;
    protected RadioButton rdoNum1N;
    protected RadioButton rdoStockNumY;
    protected RadioButton rdoStockNumN;
    protected RadioButton rdozidongSupY;
    protected RadioButton rdozidongSupN;
    protected RadioButton rdopresellqtyY;
    protected RadioButton rdopresellqtyN;
    protected RadioButton rdoAdmCustomer1;
    protected RadioButton rdoAdmCustomer2;
    protected RadioButton rdoAdmCustomer3;
    /// <summary>
    /// Second part of the adm_customer_type string. It is enabled only for customer modes 1 and 3.
    /// </summary>
    protected CheckBox cbxJMD;
    protected RadioButton rdoHeadquartersY;
    protected RadioButton rdoHeadquartersN;
    protected RadioButton rdoAllowEditWMY;
    protected RadioButton rdoAllowEditWMN;
    protected RadioButton rdoApproveForLowerLevelY;
    protected RadioButton rdoApproveForLowerLevelN;
    protected RadioButton rdoChangeWeiXinSheetY;
    protected RadioButton rdoChangeWeiXinSheetN;
    protected RadioButton rdoImportWXOrderForVipY;
    protected RadioButton rdoImportWXOrderForVipN;
    protected RadioButton rdoImportWXOrderForCusY;
    protected RadioButton rdoImportWXOrderForCusN;
    protected RadioButton rdoWMusevipY;
    protected RadioButton rdoWMusevipN;
    protected RadioButton rdoUnPromitOnLessCreditY;
    protected RadioButton rdoUnPromitOnLessCreditN;
    protected RadioButton rdoAdmManageCustomerY;
    protected RadioButton rdoAdmManageCustomerN;
    protected RadioButton rdoSoCheckY;
    protected RadioButton rdoSoCheckN;
    protected RadioButton rdoRateY;
    protected RadioButton rdoRateN;
    protected Button btnSave;
    protected Button btnDefault;
    protected Button Button2;

    /// <summary>
    /// One converter per page instance, shared by Show, Save and SetDefault. Every read and write
    /// on this page goes through it, and staged writes are committed by SaveSystemValues.
    /// </summary>
    private SettingConverter _settingConverter = new SettingConverter(SysList); 
    /// <summary>
    /// Page_Load,SaveCheck
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Controls are filled from stored settings only on the first request. On postbacks they
        // keep what the user entered, so Save reads the edited values rather than reloading.
        if (!IsPostBack)
        {
            // Show must run before any postback handler relies on the radio buttons, because it
            // sets the initial checked and enabled states those handlers change.
            Show();
            SaveCheck();
        }
        //调整浏览器高度后 点击返回  展现左边树图
        RegisterJs("SetDivHegith(2, '', 'divQuery',50);$('#divTree').height(window.screen.availHeight-window.screenTop - 80);", this.Page);
    }

    #region subBtn
    /// <summary>
    /// Runs the whole validate-and-store routine. A validation alert inside Save ends it before
    /// SaveSystemValues is reached.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        Save();
    }
    /// <summary>
    /// Writes the fixed defaults and reloads the form from them.
    /// </summary>
    protected void btnDefault_Click(object sender, EventArgs e)
    {
        SetDefault();
    }
    /// <summary>
    /// Turning automatic customer codes on enables the code inputs and the prefix panel that
    /// matches the current ddlPris value.
    /// </summary>
    protected void rdoSupNoY_CheckedChanged(object sender, EventArgs e)
    {
        ShowEnable1();
    }
    /// <summary>
    /// Turning automatic customer codes off disables the code inputs but leaves their text, which
    /// Save then ignores.
    /// </summary>
    protected void rdoSupNoN_CheckedChanged(object sender, EventArgs e)
    {
        ShowUnEnable1();
    }
    /// <summary>
    /// Shows one prefix panel at a time. Value "1" (area prefix) uses txtPreNum1; any other value
    /// uses the fixed prefix in txtPreNum2.
    /// </summary>
    protected void ddlPris_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ddlPris.SelectedValue == "1")
        {
            divSub1.Visible = true;
            divSub2.Visible = false;
            txtPreNum1.Enabled = true;
        }
        else
        {
            divSub2.Visible = true;
            divSub1.Visible = false;
            txtPreNum2.Enabled = true;
        }
    }
    /// <summary>
    /// These are the setting keys the converter is created with. Some keys used on this page, such
    /// as so_negative, are not in this list.
    /// </summary>
    private static List<string> SysList = new List<string>() {"WS_BUYER_DEFAULT", "WS_PROMIT_LESSCREDIT", "WS_ORDER_VALIDITY", "WS_BACK_BY_ORDER", "WS_BY_ORDER", "WM_LOWSALE_TIP", "WM_SHOP_CARD", 
                                                              "PAY_ATONCE", "WM_STOCK_NUM", "ALLOW_EDIT_WM", "COL_PRESELL_QTY", "ADM_CUSTOMER_TYPE", "HQ_WHOLESALE", "APP_FOR_LOWERLEVEL", 
                                                              "WMUSEVIP","CHANGEWEIXINSHEET","SOIMPORTWXFORVIP","SOIMPORTWXFORCUS","ADMMANAGECUSTOMER","SO_CHECK","SO_RATE_MORE","BI_AUTO_CUST_SET","SH_SELLPRC_WITH_AMT"};
    /// <summary>
    /// Adds a data-id HTML attribute carrying the setting key name to the Y button of a pair. Later
    /// calls on the same control with the same key replace the value.
    /// </summary>
    private void setAttribute(RadioButton control, string value, string key = "data-id")
    {
        control.Attributes.Add(key, value);
    }
    #endregion
    /// <summary>
    /// 展示数据
    /// </summary>
    public void Show()
    {
        // Any exception in the blocks below stops the rest of the loading and shows a single
        // alert. Controls set before the failure keep their new state.
        try
        {
            #region 业务员
            setAttribute(rdoBuyerDefaultY, "ws_buyer_default");
            // An unset key reads as the default "0", so the page shows N. Any stored value other
            // than "0" shows Y.
            if (_settingConverter.GetSystemValue("ws_buyer_default", "0").Equals("0"))
            {
                rdoBuyerDefaultN.Checked = true;
                rdoBuyerDefaultY.Checked = false;
            }
            else
            {
                rdoBuyerDefaultY.Checked = true;
                rdoBuyerDefaultN.Checked = false;
            }
            #endregion

            #region 客户授信额度
            setAttribute(rdoUnPromitOnLessCreditY, SystemKeyConstants.ws_promit_lesscredit);
            if (_settingConverter.GetSystemValue(SystemKeyConstants.ws_promit_lesscredit, "0").Equals("0"))
            {
                rdoUnPromitOnLessCreditN.Checked = true;
                rdoUnPromitOnLessCreditY.Checked = false;
            }
            else
            {
                rdoUnPromitOnLessCreditY.Checked = true;
                rdoUnPromitOnLessCreditN.Checked = false;
            }
            #endregion

            #region 单据有效期
            // No default is passed here, so an unset key shows whatever GetSystemValue returns for
            // a missing value.
            txtSheetDate.Text = _settingConverter.GetSystemValue(SystemKeyConstants.ws_order_validity);
            #endregion

            #region 按批发订单退货
            setAttribute(rdoSheetExitY, "ws_back_by_order");
            if (_settingConverter.GetSystemValue(SystemKeyConstants.ws_back_by_order, "0").Equals("0"))
            {
                rdoSheetExitN.Checked = true;
                rdoSheetExitY.Checked = false;
            }
            else
            {
                rdoSheetExitY.Checked = true;
                rdoSheetExitN.Checked = false;
            }
            #endregion

            #region 按批发订单销售
            setAttribute(rdoSheetPurY, "ws_by_order");
            if (_settingConverter.GetSystemValue(SystemKeyConstants.ws_by_order, "0").Equals("0"))
            {
                rdoSheetPurN.Checked = true;
                rdoSheetPurY.Checked = false;
            }
            else
            {
                rdoSheetPurY.Checked = true;
                rdoSheetPurN.Checked = false;
            }
            #endregion

            #region 销售价低于成本价控制
            // Stored as "0" when off. When on, Save writes "1/t/s/a/", with each of t, s and a
            // being "1" or "0" for the three check boxes.
            string Price2 = _settingConverter.GetSystemValue(SystemKeyConstants.wm_lowsale_tip, "0");
            if (Price2.Equals("0"))
            {
                rdoPrice2N.Checked = true;
                rdoPrice2Y.Checked = false;
                chkTip.Checked = false;
                chkNoSave.Checked = false;
                chkNoApprove.Checked = false;
                chkTip.Visible = false;
                chkNoSave.Visible = false;
                chkNoApprove.Visible = false;
            }
            else
            {
                // RemoveEmptyEntries drops the trailing empty piece. For example, "1/1/0/1/"
                // splits into four parts: tip on, no-save off, no-approve on.
                string[] split = Price2.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                chkTip.Visible = true;
                chkNoSave.Visible = true;
                chkNoApprove.Visible = true;
                rdoPrice2Y.Checked = true;
                rdoPrice2N.Checked = false;
                if (split != null && split.Length == 4 && split[0] == "1")
                {
                    chkTip.Checked = split[1] == "1";
                    chkNoSave.Checked = split[2] == "1";
                    chkNoApprove.Checked = split[3] == "1";
                }
                else
                {
                    chkTip.Checked = true;
                    chkNoSave.Checked = false;
                    chkNoApprove.Checked = false;
                }
            }
            #endregion

            #region 营业执照号可重复
            setAttribute(rdoShopCard2Y, "wm_shop_card");
            // This key defaults to "1" (allowed) when unset, unlike most others here, which
            // default to "0".
            if (_settingConverter.GetSystemValue("wm_shop_card", "1").Equals("1"))
            {
                rdoShopCard2Y.Checked = true;
                rdoShopCard2N.Checked = false;
            }
            else
            {
                rdoShopCard2N.Checked = true;
                rdoShopCard2Y.Checked = false;
            }
            #endregion

            #region 自动带出批发价
            setAttribute(rdoNum1Y, "sh_sellprc_with_amt");
            if (_settingConverter.GetSystemValue("sh_sellprc_with_amt", "0").Equals("0"))
            {
                rdoNum1N.Checked = true;
                rdoNum1Y.Checked = false;
            }
            else
            {
                rdoNum1Y.Checked = true;
                rdoNum1N.Checked = false;
            }
            #endregion

            #region 审核后提示立即收款
            setAttribute(rdozidongSupY, "pay_atonce");
            if (_settingConverter.GetSystemValue(SystemKeyConstants.pay_atonce, "0").Equals("0"))
            {
                rdozidongSupN.Checked = true;
                rdozidongSupY.Checked = false;
            }
            else
            {
                rdozidongSupN.Checked = false;
                rdozidongSupY.Checked = true;
            }
            #endregion

            #region 销售库存不足不允许审核
            setAttribute(rdoStockNumY, "wm_stock_num");
            // Only an exact "1" selects Y. An empty, missing or other value shows N.
            if (_settingConverter.GetSystemValue("wm_stock_num").Equals("1"))
            {
                rdoStockNumY.Checked = true;
                rdoStockNumN.Checked = false;
            }
            else
            {
                rdoStockNumY.Checked = false;
                rdoStockNumN.Checked = true;
            }
            #endregion

            #region 启用预售允许批发大于预售数量销售
            setAttribute(rdopresellqtyY, "col_presell_qty");
            // Both "0" and an empty value count as off. Anything else, such as "1", shows Y.
            if (_settingConverter.GetSystemValue(SystemKeyConstants.col_presell_qty).Equals("0") || string.IsNullOrEmpty(_settingConverter.GetSystemValue(SystemKeyConstants.col_presell_qty)))
            {
                rdopresellqtyN.Checked = true;
                rdopresellqtyY.Checked = false;
            }
            else
            {
                rdopresellqtyN.Checked = false;
                rdopresellqtyY.Checked = true;
            }
            #endregion

            #region 连锁客户管理方式
            // All three modes and the franchise box are cleared first, because the switch below
            // sets at most one of them. Without this, a reload after SetDefault could leave an old
            // mode checked.
            rdoAdmCustomer1.Checked = rdoAdmCustomer2.Checked = rdoAdmCustomer3.Checked = cbxJMD.Enabled = cbxJMD.Checked = false;
            string s = _settingConverter.GetSystemValue("adm_customer_type", string.Empty);
            if (!string.IsNullOrWhiteSpace(s))
            {
                string[] ss = s.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                // The franchise box is checked only when a second part exists and equals "1". For
                // example, "3/1" gives true, while "3" or "3/0" gives false.
                bool isCheckJmd = ss.Length >= 2 && ss[1].Equals("1");
                // Mode "2" leaves the franchise box disabled and unchecked. A first part outside
                // 1–3, such as the "0/0" that Save writes when no mode is chosen, leaves every
                // mode unchecked.
                switch (ss[0])
                {
                    case "1":
                        rdoAdmCustomer1.Checked = true;
                        cbxJMD.Enabled = true;
                        cbxJMD.Checked = isCheckJmd;
                        break;
                    case "2":
                        rdoAdmCustomer2.Checked = true;
                        break;
                    case "3":
                        rdoAdmCustomer3.Checked = true;
                        cbxJMD.Enabled = true;
                        cbxJMD.Checked = isCheckJmd;
                        break;
                }
            }
            #endregion

            #region 批发业务可使用会员卡余额
            string s2 = _settingConverter.GetSystemValue("wmusevip", "0");
            if (s2.Equals("0"))
            {
                rdoWMusevipN.Checked = true;
                rdoWMusevipY.Checked = false;
            }
            else
            {
                rdoWMusevipY.Checked = true;
                rdoWMusevipN.Checked = false;
            }
            #endregion

            #region 总部门店允许审核下属门店单据
            setAttribute(rdoApproveForLowerLevelY, "app_for_lowerlevel");
            string s3 = _settingConverter.GetSystemValue("app_for_lowerlevel", "0");
            if (s3.Equals("0"))
            {
                rdoApproveForLowerLevelN.Checked = true;
                rdoApproveForLowerLevelY.Checked = false;
            }
            else
            {
                rdoApproveForLowerLevelY.Checked = true;
                rdoApproveForLowerLevelN.Checked = false;
            }
            #endregion

            #region 总部直接为门店批发出库或退货
            setAttribute(rdoHeadquartersY, "hq_wholesale");
            // An unset or "0" value shows N. Any other value shows Y.
            if ((_settingConverter.GetSystemValue("hq_wholesale").Equals("0")) || (string.IsNullOrEmpty(_settingConverter.GetSystemValue("hq_wholesale"))))
            {
                rdoHeadquartersN.Checked = true;
                rdoHeadquartersY.Checked = false;
            }
            else
            {
                rdoHeadquartersN.Checked = false;
                rdoHeadquartersY.Checked = true;
            }
            #endregion

            #region 门店可编辑总部为门店创建的单据
            setAttribute(rdoAllowEditWMY, "allow_edit_wm");
            if (_settingConverter.GetSystemValue("allow_edit_wm", "0").Equals("0"))
            {
                rdoAllowEditWMN.Checked = true;
                rdoAllowEditWMY.Checked = false;
            }
            else
            {
                rdoAllowEditWMY.Checked = true;
                rdoAllowEditWMN.Checked = false;
            }
            #endregion

            #region 批发销售单关联微订单允许修改原单信息
            setAttribute(rdoChangeWeiXinSheetY, "changeWeiXinSheet");
            string sChangeWeiXinSheet = _settingConverter.GetSystemValue("changeWeiXinSheet", "0");
            if ("0".Equals(sChangeWeiXinSheet))
            {
                rdoChangeWeiXinSheetN.Checked = true;
                rdoChangeWeiXinSheetY.Checked = false;
            }
            else
            {
                rdoChangeWeiXinSheetN.Checked = false;
                rdoChangeWeiXinSheetY.Checked = true;
            }
            #endregion

            #region 批发销售单引入微订单自动加载对应会员
            // The customer-binding pair depends on this one. When VIP import is off, the customer
            // pair is forced to N and disabled, and its own stored value is not read.
            setAttribute(rdoImportWXOrderForVipY, "SOImportWXForVip");
            string sImportWXOrderForVip = _settingConverter.GetSystemValue("SOImportWXForVip", "0");
            if ("0".Equals(sImportWXOrderForVip))
            {
                rdoImportWXOrderForVipN.Checked = true;
                rdoImportWXOrderForVipY.Checked = false;

                rdoImportWXOrderForCusN.Checked = true;
                rdoImportWXOrderForCusY.Checked = false;
                rdoImportWXOrderForCusY.Enabled = false;
                rdoImportWXOrderForCusN.Enabled = false;
            }
            else
            {
                rdoImportWXOrderForVipN.Checked = false;
                rdoImportWXOrderForVipY.Checked = true;
                rdoImportWXOrderForCusY.Enabled = true;
                rdoImportWXOrderForCusN.Enabled = true;

                //引入的会员有客户限制
                setAttribute(rdoImportWXOrderForCusY, "SOImportWXForCus");
                // Read only when VIP import is on. This matches
                // ImportWXOrderForVip_CheckedChanged, which applies the same dependency on
                // postback.
                string sImportWXOrderForCus = _settingConverter.GetSystemValue("SOImportWXForCus", "0");
                if ("0".Equals(sImportWXOrderForCus))
                {
                    rdoImportWXOrderForCusN.Checked = true;
                    rdoImportWXOrderForCusY.Checked = false;
                }
                else
                {
                    rdoImportWXOrderForCusN.Checked = false;
                    rdoImportWXOrderForCusY.Checked = true;
                }
            }
            #endregion

            #region	总部可修改客户所属机构(门店修改总部客户信息，不堤醒修改客户已发生业务跨越多个机构)
            setAttribute(rdoAdmManageCustomerY, "AdmManageCustomer");
            // Only "1" selects Y. A missing value counts as N.
            if (_settingConverter.GetSystemValue("AdmManageCustomer").Equals("1"))
            {
                rdoAdmManageCustomerY.Checked = true;
                rdoAdmManageCustomerN.Checked = false;
            }
            else
            {
                rdoAdmManageCustomerY.Checked = false;
                rdoAdmManageCustomerN.Checked = true;
            }
            #endregion

            #region    批发销售单必须进行出库复核
            setAttribute(rdoSoCheckY, "so_check");
            if (_settingConverter.GetSystemValue("so_check", "0").Equals("1"))
            {
                rdoSoCheckY.Checked = true;
                rdoSoCheckN.Checked = false;
            }
            else
            {
                rdoSoCheckN.Checked = true;
                rdoSoCheckY.Checked = false;
            }
            #endregion

            #region    批发销售，批发订单折扣率允许大于1
            setAttribute(rdoRateY, "so_rate_more");
            if (_settingConverter.GetSystemValue("so_rate_more", "0").Equals("1"))
            {
                rdoRateY.Checked = true;
                rdoRateN.Checked = false;
            }
            else
            {
                rdoRateN.Checked = true;
                rdoRateY.Checked = false;
            }
            #endregion

            #region 自动生成客户编码
            // The rule is on when the stored value is neither "0" nor empty.
            if (!_settingConverter.GetSystemValue("bi_auto_cust_set").Equals("0") && !string.IsNullOrEmpty(_settingConverter.GetSystemValue("bi_auto_cust_set")))
            {
                rdoSupNoY.Checked = true;
                // No RemoveEmptyEntries here, so the part positions match what Save writes. For
                // example, "cls/2/1/6" gives prefix type cls, prefix length 2, step 1 and 6 code
                // digits.
                string[] settings = _settingConverter.GetSystemValue("bi_auto_cust_set").Split(new char[] { '/' });
                // A "gd" rule selects index 0 and puts the fixed prefix text into txtPreNum2. A
                // "cls" rule selects index 1 and puts the area prefix length into txtPreNum1.
                if (settings[0].Trim().Equals("gd"))
                {
                    ddlPris.SelectedIndex = 0;
                    txtPreNum2.Text = settings[1];
                }
                else if (settings[0].Trim().Equals("cls"))
                {
                    ddlPris.SelectedIndex = 1;
                    txtPreNum1.Text = settings[1];
                }
                // Index 3 holds the total code digits and index 2 the sequence step, the reverse
                // of how the text boxes appear in the rule.
                txtSubNo.Text = settings[3];
                txtSubNum.Text = settings[2];
                // Runs after ddlPris is set so that the matching prefix panel is shown and
                // enabled.
                ShowEnable1();
            }
            else
            {
                rdoSupNoY.Checked = false;
                rdoSupNoN.Checked = true;
                ShowUnEnable1();
            }
            #endregion
        }
        catch
        {
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOWd", "<script>alert('数据展示出错!');</script>", false);
        }
    }

    /// <summary>
    /// 保存
    /// </summary>
    public void Save()
    {
        try
        {
            //操作事项
            string OperItem = "批发设置";
            //日志参数
            string Describe = "";
            string Describe2 = "";
            // Every log entry in this method uses the same item name, the "U" operation code and
            // the same table name. Only the description and the key change between entries.
            string oper = "U";

            #region	 业务员
            string tablename = "t_rm_vip_reference";
            // When neither button of a pair is checked, no value is written and the stored setting
            // stays as it was. The same holds for every Y/N pair below.
            if (rdoBuyerDefaultN.Checked)
            {
                _settingConverter.SetSystemValue("ws_buyer_default", "0");
            }
            else if (rdoBuyerDefaultY.Checked)
            {
                _settingConverter.SetSystemValue("ws_buyer_default", "1");
            }
            #endregion

            #region 客户授信额度
            if (rdoUnPromitOnLessCreditN.Checked)
            {
                _settingConverter.SetSystemValue(SystemKeyConstants.ws_promit_lesscredit, "0");
            }
            else if (rdoUnPromitOnLessCreditY.Checked)
            {
                _settingConverter.SetSystemValue(SystemKeyConstants.ws_promit_lesscredit, "1");
            }
            #endregion

            Describe = "批发单业务员默认当前登陆员：" + (rdoBuyerDefaultY.Checked ? "启用" : "不启用");
            Describe2 = rdoBuyerDefaultY.Checked ? "启用" : "不启用";
            // A single log entry here covers the buyer default. The credit-limit key just set
            // above gets no separate entry.
            _settingConverter.GetOperLog(OperItem, Describe, oper, Describe2, tablename, "ws_buyer_default");

            #region 单据有效期
            // An empty box is refilled with 30 on the form and stored as 30. Any other text is
            // stored trimmed, without a numeric check on the server.
            if (txtSheetDate.Text != "")
            {
                _settingConverter.SetSystemValue(SystemKeyConstants.ws_order_validity, txtSheetDate.Text.Trim());
            }
            else
            {
                txtSheetDate.Text = "30";
                _settingConverter.SetSystemValue(SystemKeyConstants.ws_order_validity, txtSheetDate.Text.Trim());
            }
            Describe = "批发订单有效天数：" + txtSheetDate.Text.Trim();
            Describe2 = txtSheetDate.Text.Trim();
            _settingConverter.GetOperLog(OperItem, Describe, oper, Describe2, tablename, SystemKeyConstants.ws_order_validity);
            #endregion

            #region  按批发订单退货
            if (rdoSheetExitN.Checked)
            {
                _settingConverter.SetSystemValue(SystemKeyConstants.ws_back_by_order, "0");
            }
            else if (rdoSheetExitY.Checked)
            {
                _settingConverter.SetSystemValue(SystemKeyConstants.ws_back_by_order, "1");
            }
            Describe = "按批发销售单退货：" + (rdoSheetExitY.Checked ? "启用" : "不启用");
            Describe2 = rdoSheetExitY.Checked ? "启用" : "不启用";
            _settingConverter.GetOperLog(OperItem, Describe, oper, Describe2, tablename, SystemKeyConstants.ws_back_by_order);
            #endregion

            #region  按批发订单销售
            if (rdoSheetPurN.Checked)
            {
                _settingConverter.SetSystemValue(SystemKeyConstants.ws_by_order, "0");
            }
            else if (rdoSheetPurY.Checked)
            {
                _settingConverter.SetSystemValue(SystemKeyConstants.ws_by_order, "1");
            }
            Describe = "按批发订单销售：" + (rdoSheetPurY.Checked ? "启用" : "不启用");
            Describe2 = rdoSheetPurY.Checked ? "启用" : "不启用";
            _settingConverter.GetOperLog(OperItem, Describe, oper, Describe2, tablename, SystemKeyConstants.ws_by_order);
            #endregion


            #region 销售价低于成本价控制
            // The leading "1/" marks the control as on. Each check box then adds "1/" or "0/". For
            // example, tip and no-approve checked with no-save unchecked gives "1/1/0/1/", which
            // Show splits back into four parts.
            string r = "1/";
            if (rdoPrice2N.Checked)
            {
                _settingConverter.SetSystemValue(SystemKeyConstants.wm_lowsale_tip, "0");
            }
            else if (rdoPrice2Y.Checked)
            {
                if (chkTip.Checked)
                {
                    r += "1/";
                }
                else
                {
                    r += "0/";
                }

                if (chkNoSave.Checked)
                {
                    r += "1/";
                }
                else
                {
                    r += "0/";
                }

                if (chkNoApprove.Checked)
                {
                    r += "1/";
                }
                else
                {
                    r += "0/";
                }
                _settingConverter.SetSystemValue(SystemKeyConstants.wm_lowsale_tip, r);
            }
            Describe = "销售价低于成本价控制：" + (rdoPrice2Y.Checked ? "启用" : "不启用") + r;
            Describe2 = rdoPrice2Y.Checked ? "启用" : "不启用" + r;
            _settingConverter.GetOperLog(OperItem, Describe, oper, Describe2, tablename, SystemKeyConstants.wm_lowsale_tip);
            #endregion

            #region 允许营业执照号重复
            if (rdoShopCard2N.Checked)
            {
                _settingConverter.SetSystemValue("wm_shop_card", "0");
            }
            else if (rdoShopCard2Y.Checked)
            {
                _settingConverter.SetSystemValue("wm_shop_card", "1");
            }
            Describe = "允许营业执号重复：" + (rdoShopCard2Y.Checked ? "启用" : "不启用");
            Describe2 = (rdoShopCard2Y.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(OperItem, Describe, oper, Describe2, tablename, "wm_shop_card");
            #endregion

            #region 自动带出批发价
            // This pair is stored without an operation log entry, unlike the other Y/N pairs.
            if (rdoNum1N.Checked)
            {
                _settingConverter.SetSystemValue("sh_sellprc_with_amt", "0");
            }
            else if (rdoNum1Y.Checked)
            {
                _settingConverter.SetSystemValue("sh_sellprc_with_amt", "1");
            }
            #endregion


            #region 审核后提示立即付款
            if (rdozidongSupN.Checked)
            {
                _settingConverter.SetSystemValue(SystemKeyConstants.pay_atonce, "0");
            }
            else if (rdozidongSupY.Checked)
            {
                _settingConverter.SetSystemValue(SystemKeyConstants.pay_atonce, "1");
            }
            Describe = "审核后提示立即付款：" + (rdozidongSupY.Checked ? "启用" : "不启用");
            Describe2 = (rdozidongSupY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(OperItem, Describe, oper, Describe2, tablename, SystemKeyConstants.pay_atonce);
            #endregion

            #region 销售库存不足不允许审核
            if (rdoStockNumN.Checked)
            {
                _settingConverter.SetSystemValue("wm_stock_num", "0");
            }
            else if (rdoStockNumY.Checked)
            {
                _settingConverter.SetSystemValue("wm_stock_num", "1");
            }
            Describe = "批发销售库存不足时不允许审核：" + (rdoStockNumY.Checked ? "启用" : "不启用");
            Describe2 = (rdoStockNumY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(OperItem, Describe, oper, Describe2, tablename, "wm_stock_num");
            #endregion

            #region 批发销售是否显示[预售数量]
            if (rdopresellqtyN.Checked)
            {
                _settingConverter.SetSystemValue(SystemKeyConstants.col_presell_qty, "0");
            }
            else if (rdopresellqtyY.Checked)
            {
                _settingConverter.SetSystemValue(SystemKeyConstants.col_presell_qty, "1");
            }
            Describe = string.Format("批发销售是否显示[预售数量]：{0}", (rdopresellqtyY.Checked ? "启用" : "不启用"));
            Describe2 = (rdopresellqtyY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(OperItem, Describe, oper, Describe2, tablename, SystemKeyConstants.col_presell_qty);
            #endregion

            #region 连锁客户管理方式
            // The franchise flag is attached only to modes 1 and 3. Mode 2 always stores "2/0",
            // whatever the check box shows.
            string sJmd = cbxJMD.Checked ? "1" : "0";
            if (rdoAdmCustomer1.Checked)
            {

                _settingConverter.SetSystemValue("adm_customer_type", string.Format("{0}/{1}", "1", sJmd));
                Describe = "连锁客户管理方式：共享所有客户信息：加盟店除外：" + sJmd;
                Describe2 = "共享所有客户信息：加盟店除外：" + sJmd;
            }
            else if (rdoAdmCustomer2.Checked)
            {
                _settingConverter.SetSystemValue("adm_customer_type", "2/0");
                Describe = "连锁客户管理方式：独立管理客户信息";
                Describe2 = "独立管理客户信息";
            }
            else if (rdoAdmCustomer3.Checked)
            {
                _settingConverter.SetSystemValue("adm_customer_type", string.Format("{0}/{1}", "3", sJmd));
                Describe = "连锁客户管理方式：共享总部客户信息：加盟店除外：" + sJmd;
                Describe2 = "共享总部客户信息：加盟店除外：" + sJmd;
            }
            else
            {
                _settingConverter.SetSystemValue("adm_customer_type", "0/0");
                Describe = "连锁客户管理方式：未进行连锁客户管理";
                Describe2 = "未进行连锁客户管理";
            }
            _settingConverter.GetOperLog(OperItem, Describe, oper, Describe2, tablename, "adm_customer_type");
            #endregion

            #region 总部直接为门店批发出库或退货
            if (rdoHeadquartersN.Checked)
            {
                _settingConverter.SetSystemValue("hq_wholesale", "0");
            }
            else if (rdoHeadquartersY.Checked)
            {
                _settingConverter.SetSystemValue("hq_wholesale", "1");
            }
            Describe = "总部可直接为门店批发出库或退货：" + (rdoHeadquartersY.Checked ? "启用" : "不启用");
            Describe2 = (rdoHeadquartersY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(OperItem, Describe, oper, Describe2, tablename, "hq_wholesale");
            #endregion

            #region 门店可编辑总部为门店创建的单据
            if (rdoAllowEditWMN.Checked)
            {
                _settingConverter.SetSystemValue("allow_edit_wm", "0");
            }
            else if (rdoAllowEditWMY.Checked)
            {
                _settingConverter.SetSystemValue("allow_edit_wm", "1");
            }
            Describe = "门店可以编辑总部为门店做的批发出库或退货单据：" + (rdoAllowEditWMY.Checked ? "启用" : "不启用");
            Describe2 = (rdoAllowEditWMY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(OperItem, Describe, oper, Describe2, tablename, "allow_edit_wm");
            #endregion

            #region 总部可为下属门店所做客户结算单进行审核
            if (rdoApproveForLowerLevelN.Checked)
            {
                _settingConverter.SetSystemValue("app_for_lowerlevel", "0");
            }
            else if (rdoApproveForLowerLevelY.Checked)
            {
                _settingConverter.SetSystemValue("app_for_lowerlevel", "1");
            }
            Describe = "总部可为下属门店所做客户结算单进行审核：" + (rdoApproveForLowerLevelY.Checked ? "启用" : "不启用");
            Describe2 = (rdoApproveForLowerLevelY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(OperItem, Describe, oper, Describe2, tablename, "app_for_lowerlevel");
            #endregion

            #region 批发业务是否可使用会员卡余额
            if (rdoWMusevipN.Checked)
            {
                _settingConverter.SetSystemValue("wmusevip", "0");
            }
            else if (rdoWMusevipY.Checked)
            {
                _settingConverter.SetSystemValue("wmusevip", "1");
            }
            Describe = "批发业务可使用会员卡积分：" + (rdoWMusevipY.Checked ? "启用" : "不启用");
            Describe2 = (rdoWMusevipY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(OperItem, Describe, oper, Describe2, tablename, "wmusevip");
            #endregion

            #region 批发销售单关联微订单允许修改原单信息
            if (rdoChangeWeiXinSheetN.Checked)
            {
                _settingConverter.SetSystemValue("changeWeiXinSheet", "0");
            }
            else if (rdoChangeWeiXinSheetY.Checked)
            {
                _settingConverter.SetSystemValue("changeWeiXinSheet", "1");
            }
            Describe = string.Format("批发销售单引入微订单允许修改原单信息：{0}", (rdoChangeWeiXinSheetY.Checked ? "启用" : "不启用"));
            Describe2 = (rdoChangeWeiXinSheetY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(OperItem, Describe, oper, Describe2, tablename, "changeWeiXinSheet");
            #endregion

            #region 批发销售单引入微订单自动加载对应会员
            // Turning VIP import off also forces the customer-binding pair to N. Because the next
            // block reads that pair afterwards, SOImportWXForCus is then stored as "0". Swapping
            // these two blocks would let a stale Y be saved.
            if (rdoImportWXOrderForVipN.Checked)
            {
                _settingConverter.SetSystemValue("SOImportWXForVip", "0");
                rdoImportWXOrderForCusN.Checked = true;
                rdoImportWXOrderForCusY.Checked = false;
            }
            else if (rdoImportWXOrderForVipY.Checked)
            {
                _settingConverter.SetSystemValue("SOImportWXForVip", "1");
            }
            Describe = string.Format("批发销售单引入微订单自动加载对应会员：{0}", (rdoImportWXOrderForVipY.Checked ? "启用" : "不启用"));
            Describe2 = (rdoImportWXOrderForVipY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(OperItem, Describe, oper, Describe2, tablename, "SOImportWXForVip");
            #endregion

            #region 批发销售单引入微订单自动加载对应会员绑定的客户
            if (rdoImportWXOrderForCusN.Checked)
            {
                _settingConverter.SetSystemValue("SOImportWXForCus", "0");
            }
            else if (rdoImportWXOrderForCusY.Checked)
            {
                _settingConverter.SetSystemValue("SOImportWXForCus", "1");
            }
            Describe = string.Format("批发销售单引入微订单自动加载对应会员绑定的客户：{0}", (rdoImportWXOrderForCusY.Checked ? "启用" : "不启用"));
            Describe2 = (rdoImportWXOrderForCusY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(OperItem, Describe, oper, Describe2, tablename, "SOImportWXForCus");
            #endregion

            #region	总部可修改客户所属机构(门店修改总部客户信息，不堤醒修改客户已发生业务跨越多个机构)
            if (rdoAdmManageCustomerY.Checked)
            {
                _settingConverter.SetSystemValue("AdmManageCustomer", "1");
            }
            else if (rdoAdmManageCustomerN.Checked)
            {
                _settingConverter.SetSystemValue("AdmManageCustomer", "0");
            }
            Describe = string.Format("总部可修改客户所属机构：{0}", (rdoAdmManageCustomerY.Checked ? "启用" : "不启用"));
            Describe2 = (rdoAdmManageCustomerY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(OperItem, Describe, oper, Describe2, tablename, "AdmManageCustomer");
            #endregion

            #region  批发销售单必须进行出库复核
            if (rdoSoCheckY.Checked)
            {
                _settingConverter.SetSystemValue("so_check", "1");
            }
            else if (rdoSoCheckN.Checked)
            {
                _settingConverter.SetSystemValue("so_check", "0");
            }
            Describe = string.Format("批发销售单必须进行出库复核：{0}", (rdoSoCheckY.Checked ? "启用" : "不启用"));
            Describe2 = (rdoSoCheckY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(OperItem, Describe, oper, Describe2, tablename, "so_check");
            #endregion

            #region 批发销售，批发订单折扣率允许大于1
            if (rdoRateY.Checked)
            {
                _settingConverter.SetSystemValue("so_rate_more", "1");
            }
            else if (rdoRateN.Checked)
            {
                _settingConverter.SetSystemValue("so_rate_more", "0");
            }
            Describe = string.Format("批发销售，批发订单折扣率允许大于1：{0}", (rdoRateY.Checked ? "启用" : "不启用"));
            Describe2 = (rdoRateY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(OperItem, Describe, oper, Describe2, tablename, "so_rate_more");
            #endregion

            #region 自动生成客户编码
            // Stays "0" when the rule is off. It also stays "0" if ddlPris has neither index 0 nor
            // index 1 selected.
            string sResult = "0";
            if (rdoSupNoY.Checked)
            {
                // Re-enables the code inputs on this postback so the user can correct them if a
                // check below fails.
                ShowEnable1();
                // Each failed check below alerts, focuses the field and returns. Settings passed
                // to SetSystemValue above are not followed by a SaveSystemValues call in that
                // case.
                if (string.IsNullOrEmpty(txtSubNo.Text.Trim()))
                {
                    Alert("请输入编码位数！",this.Page);
                    txtSubNo.Focus();
                    return;
                }
                #region 检查输入的编码位数格式
                int dSubNoNum;
                if (!int.TryParse(txtSubNo.Text.Trim(), out dSubNoNum))
                {
                    Alert("编码位数请输入1-8之间的正整数！",this.Page);
                    txtSubNo.Focus();
                    return;
                }
                if (dSubNoNum < 0 || dSubNoNum > 8)
                {
                    Alert("编码位数不能大于8位！",this.Page);
                    txtSubNo.Focus();
                    return;
                }
                #endregion


                if (string.IsNullOrEmpty(txtSubNum.Text.Trim()))
                {
                    Alert("请输入顺序号步长！",this.Page);
                    txtSubNum.Focus();
                    return;
                }
                #region 检查顺序号位数格式
                int subnumdigit;
                if (!int.TryParse(txtSubNum.Text.Trim(), out subnumdigit))
                {
                    Alert("顺序号步长必须为1-100之间的正整数！",this.Page);
                    txtSubNum.Focus();
                    return;
                }
                #endregion

                //创规则
                if (ddlPris.SelectedIndex == 1)
                {
                    sResult = "cls/";
                    if (string.IsNullOrEmpty(txtPreNum1.Text.Trim()))
                    {
                        Alert("请输入区域编码前缀位数！",this.Page);
                        txtPreNum1.Focus();
                        return;
                    }

                    #region 检查区域编码前缀位数是否为1-2之间的整数
                    int purlen;
                    if (!int.TryParse(txtPreNum1.Text.Trim(), out purlen))
                    {
                        Alert("区域编码前缀位数必须为1-2之间的正整数！",this.Page);
                        txtPreNum1.Focus();
                        return;
                    }
                    if (purlen <= 0 || purlen > 2)
                    {
                        Alert("区域编码前缀位数必须为1-2之间的正整数！",this.Page);
                        txtPreNum1.Focus();
                        return;
                    }
                    // The area prefix has to leave room for the sequence part. For example, 6
                    // digits with a 2-digit prefix passes, while 2 digits with a 2-digit prefix is
                    // rejected.
                    if (dSubNoNum <= purlen)
                    {
                        Alert("前缀使用区域编码位数必须小于编码位数！",this.Page);
                        txtPreNum1.Focus();
                        return;
                    } 
                    #endregion

                    // Built as "cls/prefixLength/step/digits". For example, a prefix length of 2,
                    // step 1 and 6 digits gives "cls/2/1/6".
                    sResult += (purlen + "/" + subnumdigit + "/" + dSubNoNum);
                }
                else if (ddlPris.SelectedIndex == 0)
                {
                    if (string.IsNullOrEmpty(txtPreNum2.Text) || txtPreNum2.Text.Trim() == "")
                    {
                        Alert("请输入固定编码值！",this.Page);
                        txtPreNum2.Focus();
                        return;
                    }
                    // The fixed prefix text must be shorter than the total digits. For example,
                    // "KH" with 6 digits passes, while "KHABCD" with 6 digits is rejected.
                    if (txtPreNum2.Text.Trim().Length >= dSubNoNum)
                    {
                        Alert("固定编码位数不能大于或等于编码位数！",this.Page);
                        txtPreNum2.Focus();
                        return;
                    }
                    sResult = "gd/";
                    // Built as "gd/prefix/step/digits". For example, "KH", step 1 and 6 digits
                    // gives "gd/KH/1/6", which Show splits back by position.
                    sResult += (txtPreNum2.Text.Trim() + "/" + subnumdigit + "/" + dSubNoNum);
                }
                _settingConverter.SetSystemValue("bi_auto_cust_set", sResult);
                Describe = string.Format("自动生成客户编码:启用,编码位数:{0},顺序号位数:{1}", txtSubNo.Text, txtSubNum.Text);
                Describe2 = (txtSheetDate.Text.Trim());
                _settingConverter.GetOperLog(OperItem, Describe, oper, Describe2, tablename, "bi_auto_cust_set");
            }
            else
            {
                _settingConverter.SetSystemValue("bi_auto_cust_set", "0");
                Describe = "自动生成客户编码：不启用";
                Describe2 = "不启用";
                _settingConverter.GetOperLog(OperItem, Describe, oper, Describe2, tablename, "bi_auto_cust_set");
            }
            #endregion

            // All values staged by the SetSystemValue calls above are committed here in one call.
            // A failure result shows the converter's own message instead of the success alert.
            ResultResponse<Boolean> result = _settingConverter.SaveSystemValues();
            if (!result.IsSuccess)
            {
                Alert(result.Message,this.Page);
                return;
            }
            string reSul = "保存成功!";
            Alert(reSul,this.Page);
        }
        catch
        {
            Alert("保存失败！", this.Page);
        }
    }

    /// <summary>
    /// Writes defaults for only some keys. The other flags on the page keep their stored values and
    /// are shown unchanged after the reload.
    /// </summary>
    public void SetDefault()
    {
        try
        {
            _settingConverter.SetSystemValue(SystemKeyConstants.ws_order_validity, "30");
            _settingConverter.SetSystemValue(SystemKeyConstants.ws_back_by_order, "1");
            _settingConverter.SetSystemValue(SystemKeyConstants.ws_by_order, "1");
            _settingConverter.SetSystemValue("so_negative", "0");
            // "1" has no check-box part, so Show displays the control as on with only the tip box
            // checked.
            _settingConverter.SetSystemValue(SystemKeyConstants.wm_lowsale_tip, "1");
            _settingConverter.SetSystemValue(SystemKeyConstants.pay_atonce, "0");
            _settingConverter.SetSystemValue("wm_stock_num", "0");
            // Mode 3 with the franchise flag off. Show checks rdoAdmCustomer3 and enables cbxJMD
            // unchecked.
            _settingConverter.SetSystemValue("adm_customer_type", "3/0");
            // "0" turns automatic customer codes off. Show then disables the code inputs.
            _settingConverter.SetSystemValue("bi_auto_cust_set", "0");
            // SaveSystemValues stores the defaults set just above and Show reloads the controls
            // from them. Keys not listed here keep their current values.
            _settingConverter.SaveSystemValues();
            Show();
            Alert("还原默认成功！",this.Page);
        }
        catch (Exception e)
        {
            Alert("还原默认失败！\n" + e.Message.ToString(),this.Page);
        }
    }
    /// <summary>
    /// 页面展示时 文本框value验证
    /// </summary>
    public void SaveCheck()
    {
        // Adds client-side onblur checks to the validity-days and area-prefix boxes. It is called
        // only on the first load, together with Show.
        txtSheetDate.Attributes.Add("onblur", "checkObject(this,2)");
        txtPreNum1.Attributes.Add("onblur", "checkObject(this,2)");
    }
    /// <summary>
    /// 客户编码
    /// </summary>
    public void ShowEnable1()
    {
        txtSubNo.Enabled = true;
        txtSubNum.Enabled = true;
        ddlPris.Enabled = true;
        // Value "0" means the fixed prefix, so its panel and txtPreNum2 are shown and enabled. Any
        // other value uses the area prefix panel and txtPreNum1.
        if (ddlPris.SelectedValue == "0")
        {
            txtPreNum2.Enabled = true;
            txtPreNum1.Enabled = false;
            divSub1.Visible = false;
            divSub2.Visible = true;
        }
        else
        {
            txtPreNum1.Enabled = true;
            txtPreNum2.Enabled = false;
            divSub1.Visible = true;
            divSub2.Visible = false;

        }
    }
    /// <summary>
    /// 客户编码
    /// </summary>
    public void ShowUnEnable1()
    {
        txtSubNo.Enabled = false;
        txtSubNum.Enabled = false;
        // Disabling ddlPris as well keeps the prefix type from changing while the rule is off.
        // Both prefix boxes end up disabled whichever value is selected.
        ddlPris.Enabled = false;
        if (ddlPris.SelectedValue == "0")
        {
            txtPreNum2.Enabled = false;
            txtPreNum1.Enabled = false;
        }
        else
        {
            txtPreNum1.Enabled = false;
            txtPreNum2.Enabled = false;
        }
    }


    protected void AdmCustomer_CheckedChanged(object sender, EventArgs e)
    {
        // Only mode 2 disables the franchise box. Any mode change also clears it, so the user must
        // tick it again after switching between modes 1 and 3.
        cbxJMD.Enabled = rdoAdmCustomer2.Checked ? false : true;
        cbxJMD.Checked = false;
    }
    protected void Price2_CheckedChanged(object sender, EventArgs e)
    {
        // Only visibility changes here. The three boxes keep their checked state, and Save ignores
        // them while N is checked.
        if (rdoPrice2Y.Checked)
        {
            chkTip.Visible = true;
            chkNoSave.Visible = true;
            chkNoApprove.Visible = true;
        }
        else
        {
            chkTip.Visible = false;
            chkNoSave.Visible = false;
            chkNoApprove.Visible = false;
        }
    }
    protected void ImportWXOrderForVip_CheckedChanged(object sender, EventArgs e)
    {
        // Mirrors the dependency in Show. Turning VIP import off forces the customer-binding pair
        // to N and disables it. Turning it on re-enables the pair without changing its selection.
        if (rdoImportWXOrderForVipY.Checked)
        {
            rdoImportWXOrderForCusY.Enabled = true;
            rdoImportWXOrderForCusN.Enabled = true;
        }
        else
        {
            rdoImportWXOrderForCusY.Checked = false;
            rdoImportWXOrderForCusN.Checked = true;
            rdoImportWXOrderForCusY.Enabled = false;
            rdoImportWXOrderForCusN.Enabled = false;
        }
    }
}
