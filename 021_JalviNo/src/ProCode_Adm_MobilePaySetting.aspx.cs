/*
 * Admin page that shows and saves the mobile payment settings: Alipay (version 1.0 or 2.0), WeChat
 * Pay, and a third group keyed "syz". All values are stored as named system settings read through
 * PubClass.GetSystemValue and written through PubClass.SetSystemValue, so those settings are the
 * only state shared between loading and saving. Page_Load fills the controls from storage on the
 * first request only. Save writes the controls back, logging each change with PubClass.GetOperLog.
 * After saving, the button handler reads the stored Alipay version and registers matching client
 * script.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EVMETOR.ISHOP4.DAL;
using JalviNo.CalteNo.Common;
/// <summary>
///功能：移动支付设置
/// </summary> 
public partial class ProCode_Adm_MobilePaySetting : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The syz_yzf flag is checked on every request, postbacks included, so Div6 and Div7
        // follow the stored value at once. Only "1" shows them; a missing key falls back to "0"
        // and hides them.
        if (PubClass.GetSystemValue("syz_yzf", "0") == "1")
        {
            Div6.Visible = true;
            Div7.Visible = true;
        }
        else
        {
            Div6.Visible = false;
            Div7.Visible = false;
        }

        // Controls are filled only on the first request. On a postback, refilling them here would
        // replace the user's edits before the Save handler reads them.
        if (!IsPostBack)
        {
            Show();
        }
        // This script is registered on every request, not just the first load.
        BasePage.RegisterJs("SetDivHegith(0, '', 'divQuery',50);", Page);
    }

    public void Show()
    {
        try
        {
            this.txtPartnerID.Text = PubClass.GetSystemValue("zfb_partner", "");
            this.txtMD5KEY.Text = PubClass.GetSystemValue("zfb_md5key", "");
            // Only the exact stored value "1.0" checks rdoZfb1. Anything else, such as "2.0" or an
            // unexpected string, checks rdoZfb2 through the next line, so exactly one radio is
            // checked.
            this.rdoZfb1.Checked = PubClass.GetSystemValue("alipay_version", "1.0") == "1.0";
            this.rdoZfb2.Checked = !this.rdoZfb1.Checked;
            this.UseAliPayAuthorization.Checked = PubClass.GetSystemValue("alipay_UseAuthoriza", "0") == "1";
            // When Alipay authorization is enabled, the private and public key boxes are disabled.
            this.txtPrivateKey.Enabled = !this.UseAliPayAuthorization.Checked;
            this.txtPublicKey.Enabled = !this.UseAliPayAuthorization.Checked;
            // The stored value is trimmed and mapped to "3", "2" or "1". A stored " 2 " becomes
            // "2", and "5" or an empty value becomes "1".
            String dismode = PubClass.GetSystemValue("alipay_dis_mode", "3").Trim();
            if (dismode == "3")
            {
                this.ddlDisMode.SelectedValue = "3";
            }
            else if (dismode == "2")
            {
                this.ddlDisMode.SelectedValue = "2";
            }
            else
            {
                this.ddlDisMode.SelectedValue = "1";
            }
            this.txtAppID.Text = PubClass.GetSystemValue("alipay_appid", "");
            this.txtPrivateKey.Text = PubClass.GetSystemValue("alipay_key", "");
            this.txtPublicKey.Text = PubClass.GetSystemValue("alipay_public_key", "");

            this.txtWGZH.Text = PubClass.GetSystemValue("wzf_appid", "");
            this.txtWSHH.Text = PubClass.GetSystemValue("wzf_mch_id", "");
            this.txtWAPI.Text = PubClass.GetSystemValue("wzf_paternerkey", "");
            this.txtWAddr.Text = PubClass.GetSystemValue("wzf_wxpay_serverip", "");
            this.txtWZSHH.Text = PubClass.GetSystemValue("wzf_sub_mch_id", "");
            this.txtFaceAppId.Text = PubClass.GetSystemValue("wzf_sub_appid", "");

            this.txtSYZappid.Text = PubClass.GetSystemValue("syz_appid", "");
            this.txtAppsecret.Text = PubClass.GetSystemValue("syz_appsecret", "");
            this.txtOpenid.Text = PubClass.GetSystemValue("syz_openid", "");
        }
        catch
        {
            // Any exception stops filling at the failing read and shows an alert. Controls filled
            // before that point keep their new text.
            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOWd", "<script>alert('数据展示出错!');</script>", false);
        }
    }
    /// <summary>
    /// 保存
    /// </summary>
    public void Save()
    {
        // These locals are reused by every log call below. Each setting overwrites strDesc and
        // strOldValue with the value just written before calling GetOperLog.
        String url1 = "系统设置";
        String strDesc = "";
        String strOperChangeType = "U";
        String strOldValue = "";
        String strTable = "t_sys_system";
        try
        {
            // The version is written first. Only the selected version's fields are saved below, so
            // the other version's stored keys stay as they were.
            PubClass.SetSystemValue("alipay_version", this.rdoZfb1.Checked ? "1.0" : "2.0");
            strDesc = "支付宝版本：" + (this.rdoZfb1.Checked ? "1.0" : "2.0");
            strOldValue = this.rdoZfb1.Checked ? "1.0" : "2.0";
            PubClass.GetOperLog(url1, strDesc, strOperChangeType, strOldValue, strTable, "后台数据库日志");

            // 支付宝1.0
            if (this.rdoZfb1.Checked)
            {
                PubClass.SetSystemValue("zfb_partner", txtPartnerID.Text.Trim());
                strDesc = "支付宝合作者身份ID：" + txtPartnerID.Text;
                strOldValue = txtPartnerID.Text;
                PubClass.GetOperLog(url1, strDesc, strOperChangeType, strOldValue, strTable, "后台数据库日志");
                PubClass.SetSystemValue("zfb_md5key", txtMD5KEY.Text.Trim());
                // Secret values are logged as "******" instead of their text, both in the
                // description and in the value field.
                strDesc = "商户支付宝账号交易安全校验码：******";
                strOldValue = "******";
                PubClass.GetOperLog(url1, strDesc, strOperChangeType, strOldValue, strTable, "后台数据库日志");
            }
            // 支付宝2.0
            else
            {
                PubClass.SetSystemValue("alipay_appid", this.txtAppID.Text.Trim());
                strDesc = "开发者ID：" + this.txtAppID.Text;
                strOldValue = this.txtAppID.Text;
                PubClass.GetOperLog(url1, strDesc, strOperChangeType, strOldValue, strTable, "后台数据库日志");

                // The setting is stored as "1" or "0", but the log records the bool's text form,
                // "True" or "False".
                PubClass.SetSystemValue("alipay_UseAuthoriza", this.UseAliPayAuthorization.Checked ? "1" : "0");
                strDesc = "是否使用支付宝授权：" + this.UseAliPayAuthorization.Checked;
                strOldValue = this.UseAliPayAuthorization.Checked.ToString();
                PubClass.GetOperLog(url1, strDesc, strOperChangeType, strOldValue, strTable, "后台数据库日志");

                PubClass.SetSystemValue("alipay_key", this.txtPrivateKey.Text.Trim());
                strDesc = "商户私钥：******";
                strOldValue = "******";
                PubClass.GetOperLog(url1, strDesc, strOperChangeType, strOldValue, strTable, "后台数据库日志");

                PubClass.SetSystemValue("alipay_public_key", this.txtPublicKey.Text.Trim());
                strDesc = "支付宝公钥：" + this.txtPublicKey.Text;
                strOldValue = this.txtPublicKey.Text;
                PubClass.GetOperLog(url1, strDesc, strOperChangeType, strOldValue, strTable, "后台数据库日志");

                // The discount mode is saved only when version 2.0 is selected. Under 1.0, its
                // stored value is left as it was.
                PubClass.SetSystemValue("alipay_dis_mode", this.ddlDisMode.SelectedValue);
                strDesc = "优惠模式：" + this.ddlDisMode.SelectedValue;
                strOldValue = this.ddlDisMode.SelectedValue;
                PubClass.GetOperLog(url1, strDesc, strOperChangeType, strOldValue, strTable, "后台数据库日志");
            }
            //微信支付
            PubClass.SetSystemValue("wzf_appid", txtWGZH.Text.Trim());
            // The WeChat Pay and "syz" settings are saved whichever Alipay version is selected.
            strDesc = "微信公众号：" + this.txtWGZH.Text;
            strOldValue = this.txtWGZH.Text;
            PubClass.GetOperLog(url1, strDesc, strOperChangeType, strOldValue, strTable, "后台数据库日志");

            PubClass.SetSystemValue("wzf_mch_id", this.txtWSHH.Text.Trim());
            strDesc = "商户号：" + this.txtWSHH.Text;
            strOldValue = this.txtWSHH.Text;
            PubClass.GetOperLog(url1, strDesc, strOperChangeType, strOldValue, strTable, "后台数据库日志");

            PubClass.SetSystemValue("wzf_sub_mch_id", this.txtWZSHH.Text.Trim());
            strDesc = "子商户号：" + this.txtWZSHH.Text;
            strOldValue = this.txtWZSHH.Text;
            PubClass.GetOperLog(url1, strDesc, strOperChangeType, strOldValue, strTable, "后台数据库日志");

            PubClass.SetSystemValue("wzf_sub_appid", this.txtFaceAppId.Text.Trim());
            strDesc = "子公众号/小程序Appid：" + this.txtFaceAppId.Text;
            strOldValue = this.txtFaceAppId.Text;
            PubClass.GetOperLog(url1, strDesc, strOperChangeType, strOldValue, strTable, "后台数据库日志");

            PubClass.SetSystemValue("wzf_paternerkey", this.txtWAPI.Text.Trim());
            strDesc = "支付API密钥：******";
            strOldValue = "******";
            PubClass.GetOperLog(url1, strDesc, strOperChangeType, strOldValue, strTable, "后台数据库日志");

            PubClass.SetSystemValue("wzf_wxpay_serverip", this.txtWAddr.Text.Trim());
            strDesc = "服务器地址：" + this.txtWAddr.Text;
            strOldValue = this.txtWAddr.Text;
            PubClass.GetOperLog(url1, strDesc, strOperChangeType, strOldValue, strTable, "后台数据库日志");

            //电信支付
            PubClass.SetSystemValue("syz_appid", this.txtSYZappid.Text.Trim());
            strDesc = "电信商户appid：" + this.txtSYZappid.Text;
            strOldValue = this.txtSYZappid.Text;
            PubClass.GetOperLog(url1, strDesc, strOperChangeType, strOldValue, strTable, "后台数据库日志");

            PubClass.SetSystemValue("syz_appsecret", this.txtAppsecret.Text.Trim());
            strDesc = "电信商户appsecret：******";
            strOldValue = "******";
            PubClass.GetOperLog(url1, strDesc, strOperChangeType, strOldValue, strTable, "后台数据库日志");

            PubClass.SetSystemValue("syz_openid", this.txtOpenid.Text.Trim());
            strDesc = "电信商户openid：" + this.txtOpenid.Text;
            strOldValue = this.txtOpenid.Text;
            PubClass.GetOperLog(url1, strDesc, strOperChangeType, strOldValue, strTable, "后台数据库日志");

            // This message is inserted only after every SetSystemValue and log call has run
            // without throwing.
            EVMETOR.ISHOP4.BLL.CommonBLL.InsertMobilePayMess("移动支付设置已经修改");
            Alert("保存成功！", this.Page);
        }
        catch
        {
            // If any call throws, the settings written before it have already been stored. The
            // rest are not written, and the user only sees a failure alert.
            Alert("保存失败！", this.Page);
        }
    }
    /// <summary>
    /// 设置为默认数据
    /// </summary>
    public void SetDefault()
    {
        try
        {
            // Restoring means reloading the controls from the stored settings, which discards
            // unsaved edits; nothing is written. Show catches its own exceptions, so the success
            // alert appears even when Show has shown its error alert.
            Show();
            Alert("还原默认成功！", this.Page);
        }
        catch (Exception ex)
        {
            Alert("还原默认失败！\n" + ex.Message, this.Page);
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The version is read back from storage rather than from the radio buttons. If Save failed
        // before writing it, the script chosen below follows the previously stored version:
        // setZfb1 for 1.0, otherwise setZfb2 and zfbCheckBox.
        Save();
        //刷新            
        if (PubClass.GetSystemValue("alipay_version", "1.0") == "1.0")
        {
            RegisterJs("setZfb1();", this.Page);
        }
        else
        {
            RegisterJs("setZfb2();zfbCheckBox();", this.Page);
        }
    }
    protected void btnDefault_Click(object sender, EventArgs e)
    {
        SetDefault();
    }

}
