/*
 * Edits the offline payment settings of one branch: Alipay, WeChat pay, Yi pay, the PAY merchant
 * and the telecom values. Show reads each key into the controls through GetBranchPaySystemValue.
 * Save writes the keys back through SetBranchPaySystemValue and logs each write with
 * PubClass.GetOperLog. Both wrappers use whatever branch number is in txtBranchNo at that moment,
 * so the picker must be filled before either runs. btnSave_Click only calls Save after a branch
 * check and validIsBranchPay. Two AjaxPro methods let the browser ask whether a PAY merchant
 * number is stored and look one up.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.Application.Core;
using System.Data;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using AjaxPro;
using Newtonsoft.Json;
using EVMETOR.Common;
using JalviNo.CalteNo.PublicComponent;
using System.Data.OleDb;

public partial class ProCode_Adm_BranchPaySetting : BasePage
{
    #region 业务类的实例
    /// <summary>
    /// Payment-method business object, used only when a PAY merchant number is saved, to check for
    /// and insert the SWX and SZF payment methods.
    /// </summary>
    EVMETOR.ISHOP4.BLL.BDPaymentInfoBll _paybll = new EVMETOR.ISHOP4.BLL.BDPaymentInfoBll();

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        #region 参数设置逻辑
        // Div6 and Div8 show only when the global setting syz_yzf is "1"; any other value,
        // including the "0" default for an unset key, hides them.
        if (PubClass.GetSystemValue("syz_yzf", "0") == "1")
        {
            Div6.Visible = true;
            Div8.Visible = true;
        }
        else
        {
            Div6.Visible = false;
            Div8.Visible = false;
        }
        // Same rule for the global open_yzf_any setting, which controls the Div9 and Div10 blocks.
        if (PubClass.GetSystemValue("open_yzf_any", "0") == "1")
        {
            Div9.Visible = true; //“翼支付-任意门” 图标
            Div10.Visible = true; //翼支付-任意门标题
        }
        else
        {
            Div9.Visible = false;
            Div10.Visible = false;
        }
        // This runs on every request, postbacks included. For trade type "3" the picker is reset
        // to the login branch each time, so any other branch typed in is replaced before Show or
        // Save reads it.
        if (GVar.TradeType == "3")//门店通知不也有门店树，所以需要判断
        {
            txtBranchNo.objNo.Text = GVar.LoginBranchNo;
            txtBranchNo.objTextShow.Text = GVar.LoginBranchName;
        }
        #endregion
        // Registered on every request so that the IsSaveShopNo and CheckShopNo [AjaxMethod] calls
        // stay reachable after postbacks.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Adm_BranchPaySetting), this.Page);
        // Controls are filled only on first load. On postback they keep the user's edits until
        // btnQuery_Click re-reads them.
        if (!IsPostBack)
        {
            Show();

        }
        RegisterJs("SetDivHegith(2, '', 'divQuery');$('#divTree').height(window.screen.availHeight-window.screenTop - 80);", this.Page);
    }
    /// <summary>
    /// Re-reads every setting for whichever branch is now in the picker, which discards any unsaved
    /// edits on the page.
    /// </summary>
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        Show();
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            string branch_no = txtBranchNo.objNo.Text.Trim();
            // An empty branch is rejected here, before Save, so Save does not fail on its first
            // write because no branch is chosen.
            if (string.IsNullOrEmpty(branch_no))
            {
                Alert("请选择门店！", this.Page);
                return;
            }
            // Only branches whose isBranchPay flag is "1" may store their own payment settings.
            if (!validIsBranchPay(branch_no))
            {
                Alert("门店" + branch_no + "未开启独立线下支付，不允许保存！", this.Page);
                return;
            }
            #region 业务逻辑
            // Any exception from Save or from the CommonBLL calls lands in the catch below, which
            // shows the exception message after the failure text.
            Save();
            CommonBLL.InsertMobilePayMess("门店独立线下支付设置已经修改");
            #endregion
            Alert("保存成功！", this.Page);
            // Reads back the version just saved so the page script shows the matching panel: "1.0"
            // runs setZfb1, and any other value runs setZfb2.
            if (GetBranchPaySystemValue("alipay_version", "1.0") == "1.0")
            {
                RegisterJs("setZfb1();", this.Page);
            }
            else
            {
                RegisterJs("setZfb2();", this.Page);
            }
        }
        catch (Exception ex)
        {

            Alert("保存失败！" + ex.Message, this.Page);
        }
    }

    /// <summary>
    /// 验证门店是否开启独立线下支付
    /// </summary>
    protected bool validIsBranchPay(string branch_no)
    {
        // The result is true only when SelectBranch returns exactly one row whose isBranchPay
        // column reads "1". A null table, no rows or several rows all give false.
        bool re = false;
        var bll = new BDBranchInfoBll();
        DataTable dt = bll.SelectBranch(branch_no);
        if (dt != null && dt.Rows.Count == 1)
        {
            string isBranchPay = SIString.TryStr(dt.Rows[0]["isBranchPay"]);
            if (isBranchPay == "1")
            {
                re = true;
            }
        }
        else
        {
            re = false;
        }
        return re;
    }

    [AjaxMethod]
    public bool IsSaveShopNo()
    {
        // Returns false when the branch has no stored PAY merchant number. It also returns false
        // when no branch is picked, because the lookup then returns an empty string.
        var shopNo = GetBranchPaySystemValue("sisspay_shopno", "");
        bool result = shopNo == "" ? false : true;
        return result;
    }

    [AjaxMethod]
    public string CheckShopNo(string shopNo)
    {
        // Builds a lookup request with interface_type 8 and the typed merchant number. The lock
        // key and serial number fall back to a fixed default when the global context has none.
        var param = new EvmetorPayCore.EvmetorPayInfo
        {
            interface_type = 8,
            evmetor_pay_id = shopNo,
            app_name = Constants.ProductSubShortName,
            softdog_id = string.IsNullOrEmpty(GlobalContext.Gvar.LockKey) ? "00000000" : GlobalContext.Gvar.LockKey,
            lock_serial_no = string.IsNullOrEmpty(GlobalContext.Gvar.LockSerialNo) ? "00000000" : GlobalContext.Gvar.LockSerialNo,
        };
        var payMain = new EvmetorPayCore.PayMain();
        var result = payMain.Main(param);
        // The browser gets one of three results: the merchant name when tradeflag is 1 and a name
        // came back, an empty string when tradeflag is 2, and "ok" for every other case, including
        // tradeflag 1 with no name.
        if (result.tradeflag == 1 && !string.IsNullOrEmpty(result.merchant_name))
        {
            return result.merchant_name;
        }
        else if (result.tradeflag == 2)
        {
            return "";
        }
        else
        {
            return "ok";
        }
    }

    /// <summary>
    /// 保存
    /// </summary>
    public void Save()
    {
        // These log fields are shared by every write below. Each write is logged with this sign
        // name, type "U" and table t_wx_alipay_set; only objectName and remark change from key to
        // key.
        string signName = "门店独立线下支付设置";
        string objectName = "";
        string execType = "U";
        string remark = "";
        string tableName = "t_wx_alipay_set";
        #region 支付宝配置
        // Stores "1.0" when rdoZfb1 is checked and "2.0" otherwise. Show maps any value other than
        // "1.0" back to rdoZfb2.
        SetBranchPaySystemValue("alipay_version", rdoZfb1.Checked ? "1.0" : "2.0");
        objectName = "支付宝版本：" + (rdoZfb1.Checked ? "1.0" : "2.0");
        remark = rdoZfb1.Checked ? "1.0" : "2.0";
        PubClass.GetOperLog(signName, objectName, execType, remark, tableName, "后台数据库日志");

        SetBranchPaySystemValue("sisspay_facefirst", ckSpayFaceFirst.Checked ? "1" : "0");
        objectName = "是否优先启用云付pay刷脸：" + (ckSpayFaceFirst.Checked ? "1" : "0");
        remark = ckSpayFaceFirst.Checked ? "1" : "0";
        PubClass.GetOperLog(signName, objectName, execType, remark, tableName, "后台数据库日志");

        // Only the fields of the chosen Alipay version are written. The other version's stored
        // keys keep their old values, so switching back later shows them again.
        if (rdoZfb1.Checked)
        {

            SetBranchPaySystemValue("zfb_partner", txtPartnerID.Text.Trim());
            objectName = "支付宝合作者身份ID：" + txtPartnerID.Text;
            remark = txtPartnerID.Text;
            PubClass.GetOperLog(signName, objectName, execType, remark, tableName, "后台数据库日志");

            SetBranchPaySystemValue("zfb_md5key", txtMD5KEY.Text.Trim());
            // Secret values are stored as typed but logged only as ******, while plain identifiers
            // are logged with their text.
            objectName = "商户支付宝账号交易安全校验码：******";
            remark = "******";
            PubClass.GetOperLog(signName, objectName, execType, remark, tableName, "后台数据库日志");
        }
        else
        {
            
            SetBranchPaySystemValue("alipay_appid", txtAppID.Text.Trim());
            objectName = "开发者ID：" + txtAppID.Text;
            remark = txtAppID.Text;
            PubClass.GetOperLog(signName, objectName, execType, remark, tableName, "后台数据库日志");

            // Stored as "1"/"0" but logged as Boolean text, so a checked box saves "1" and logs
            // "True".
            SetBranchPaySystemValue("alipay_UseAuthoriza", UseAliPayAuthorization.Checked ? "1" : "0");
            objectName = "是否使用支付宝授权：" + UseAliPayAuthorization.Checked;
            remark = UseAliPayAuthorization.Checked.ToString();
            PubClass.GetOperLog(signName, objectName, execType, remark, tableName, "后台数据库日志");

            SetBranchPaySystemValue("alipay_key", txtPrivateKey.Text.Trim());
            objectName = "商户私钥：******";
            remark = "******";
            PubClass.GetOperLog(signName, objectName, execType, remark, tableName, "后台数据库日志");

            SetBranchPaySystemValue("alipay_public_key", txtPublicKey.Text.Trim());
            objectName = "支付宝公钥：" + txtPublicKey.Text;
            remark = txtPublicKey.Text;
            PubClass.GetOperLog(signName, objectName, execType, remark, tableName, "后台数据库日志");

            // The discount mode is stored as the raw selected value. Show keeps only "2" and "3"
            // and shows any other value as "1".
            SetBranchPaySystemValue("alipay_dis_mode", ddlDisMode.SelectedValue);
            objectName = "优惠模式：" + ddlDisMode.SelectedValue;
            remark = ddlDisMode.SelectedValue;
            PubClass.GetOperLog(signName, objectName, execType, remark, tableName, "后台数据库日志");
        }
        #endregion
        #region 微支付配置
        SetBranchPaySystemValue("wzf_appid", txtWGZH.Text.Trim());
        objectName = "微信公众号：" + txtWGZH.Text;
        remark = txtWGZH.Text;
        PubClass.GetOperLog(signName, objectName, execType, remark, tableName, "后台数据库日志");

        SetBranchPaySystemValue("wzf_mch_id", txtWSHH.Text.Trim());
        objectName = "商户号：" + txtWSHH.Text;
        remark = txtWSHH.Text;
        PubClass.GetOperLog(signName, objectName, execType, remark, tableName, "后台数据库日志");

        SetBranchPaySystemValue("wzf_sub_mch_id", txtWZSHH.Text.Trim());
        objectName = "子商户号：" + txtWZSHH.Text;
        remark = txtWZSHH.Text;
        PubClass.GetOperLog(signName, objectName, execType, remark, tableName, "后台数据库日志");

        SetBranchPaySystemValue("wzf_sub_appid", txtFaceAppId.Text.Trim());
        objectName = "子公众号/小程序Appid：" + txtFaceAppId.Text;
        remark = txtFaceAppId.Text;
        PubClass.GetOperLog(signName, objectName, execType, remark, tableName, "后台数据库日志");

        SetBranchPaySystemValue("wzf_paternerkey", txtWAPI.Text.Trim());
        objectName = "支付API密钥：******";
        remark = "******";
        PubClass.GetOperLog(signName, objectName, execType, remark, tableName, "后台数据库日志");

        SetBranchPaySystemValue("wzf_wxpay_serverip", txtWAddr.Text.Trim());
        objectName = "服务器地址：" + txtWAddr.Text;
        remark = txtWAddr.Text;
        PubClass.GetOperLog(signName, objectName, execType, remark, tableName, "后台数据库日志");
        #endregion
        #region 翼支付配置
        SetBranchPaySystemValue("yzf_key", txtKEY.Text.Trim());
        objectName = "翼支付交易KEY：******";
        remark = "******";
        PubClass.GetOperLog(signName, objectName, execType, remark, tableName, "后台数据库日志");
        
        SetBranchPaySystemValue("yzf_md5key", txtMD5KEYNew.Text.Trim());
        objectName = "翼支付MD5KEY：******";
        remark = "******";
        PubClass.GetOperLog(signName, objectName, execType, remark, tableName, "后台数据库日志");

        SetBranchPaySystemValue("yzf_mch_id", txtYZFSHH.Text.Trim());
        objectName = "翼支付商户号：" + txtYZFSHH.Text;
        remark = txtYZFSHH.Text;
        PubClass.GetOperLog(signName, objectName, execType, remark, tableName, "后台数据库日志");
        // Stored as "1"/"0"; the log records the words 开启 or 关闭 (on or off) instead.
        SetBranchPaySystemValue("yzf_is_print", cbxISYZFPrint.Checked ? "1" : "0");
        objectName = "翼支付打印：" + (cbxISYZFPrint.Checked ? "开启" : "关闭");
        remark = cbxISYZFPrint.Checked ? "1" : "0";
        PubClass.GetOperLog(signName, objectName, execType, remark, tableName, "后台数据库日志");
        // The print count is stored as trimmed text with no numeric check here. Show falls back to
        // "0" when the key is unset.
        SetBranchPaySystemValue("yzf_print_num", txtYZFPrintNum.Text.Trim());
        objectName = "翼支付打印次数：" + txtYZFPrintNum.Text;
        remark = txtYZFPrintNum.Text;
        PubClass.GetOperLog(signName, objectName, execType, remark, tableName, "后台数据库日志");
        // Refreshes the cached system settings at this point. The Alipay, WeChat and Yi pay keys
        // are written before the refresh; the PAY merchant and telecom keys below are written
        // after it.
        CommonBLL.RefreshSystemSetting();

        #endregion
        #region PAY商户号
        // Three cases apply. If a stored number has been cleared in the box, an empty number and
        // the name are written. If the box is filled, both are written and payment methods are
        // added. If the box is empty and nothing is stored, nothing is written. The stored value
        // is read before any write here, so it still holds the old setting.
        if (GetBranchPaySystemValue("sisspay_shopno", "") != "" && txtShopno.Text.Trim() == "")
        {
            //之前存在值，但是被清空了 则置空
            SetBranchPaySystemValue("sisspay_shopno", txtShopno.Text.Trim());
            objectName = "云付Pay商户号：" + txtShopno.Text;
            remark = txtShopno.Text;
            PubClass.GetOperLog(signName, objectName, execType, remark, tableName, "后台数据库日志");
            SetBranchPaySystemValue("sisspay_shopname", txtPayName.Text.Trim());
            objectName = "云付Pay商户名称：" + txtPayName.Text;
            remark = txtPayName.Text;
            PubClass.GetOperLog(signName, objectName, execType, remark, tableName, "后台数据库日志");

            // Both branches that write set the global setting sisspay_sisspayapi, not a per-branch
            // one, even when the number is being cleared.
            CommonBLL.SetSystemValue("sisspay_sisspayapi", "payapi.example");
        }
        else if (txtShopno.Text.Trim() != "")
        {
            SetBranchPaySystemValue("sisspay_shopno", txtShopno.Text.Trim());
            objectName = "云付Pay商户号：" + txtShopno.Text;
            remark = txtShopno.Text;
            PubClass.GetOperLog(signName, objectName, execType, remark, tableName, "后台数据库日志");
            SetBranchPaySystemValue("sisspay_shopname", txtPayName.Text.Trim());
            objectName = "云付Pay商户名称：" + txtPayName.Text;
            remark = txtPayName.Text;
            PubClass.GetOperLog(signName, objectName, execType, remark, tableName, "后台数据库日志");
            CommonBLL.SetSystemValue("sisspay_sisspayapi", "payapi.example");

            // 自动添加支付方式
            t_bd_payment_info model = new EVMETOR.ISHOP4.MODEL.t_bd_payment_info();
            // Each method is inserted only when no row with that pay_way and pay_flag "0" exists,
            // so repeat saves add nothing. The same model object is reused, and every field is
            // reassigned before the second insert.
            if (!_paybll.Exists("SWX", "0"))
            {
                //自动添加PAY微信支付
                model.pay_way = "SWX";
                model.pay_flag = "0";
                model.pay_name = "云付Pay_微信";
                model.rate = 1;
                model.default_amt = 0;
                model.jf_flag = "1";
                model.acc_flag = "";
                model.pay_memo = "系统默认";
                _paybll.Insert(model);
            }
            if (!_paybll.Exists("SZF", "0"))
            {
                //自动添加PAY支付宝支付
                model.pay_way = "SZF";
                model.pay_flag = "0";
                model.pay_name = "云付Pay_支付宝";
                model.rate = 1;
                model.default_amt = 0;
                model.jf_flag = "1";
                model.acc_flag = "";
                model.pay_memo = "系统默认";
                _paybll.Insert(model);
            }
        }
        #endregion
        #region 电信支付
        // Telecom values are written exactly as the boxes show them. Show fills appid and
        // appsecret from the global settings when the branch has none, so saving copies those
        // global values into the branch.
        SetBranchPaySystemValue("syz_appid", txtSYZappid.Text.Trim());
        objectName = "电信商户appid：" + txtSYZappid.Text;
        remark = txtSYZappid.Text;
        PubClass.GetOperLog(signName, objectName, execType, remark, tableName, "后台数据库日志");
        SetBranchPaySystemValue("syz_appsecret", txtAppsecret.Text.Trim());
        objectName = "电信商户appsecret：******";
        remark = "******";
        PubClass.GetOperLog(signName, objectName, execType, remark, tableName, "后台数据库日志");
        SetBranchPaySystemValue("syz_openid", txtOpenid.Text.Trim());
        objectName = "电信商户openid：" + txtOpenid.Text;
        remark = txtOpenid.Text;
        PubClass.GetOperLog(signName, objectName, execType, remark, tableName, "后台数据库日志");
        #endregion

    }
    private void Show()
    {
        // Any exception stops filling the remaining controls and shows a generic script alert
        // instead.
        try
        {
            #region PAY商户号
            txtShopno.Text = GetBranchPaySystemValue("sisspay_shopno", "");
            txtPayName.Text = GetBranchPaySystemValue("sisspay_shopname", "");
            #endregion
            #region 支付宝
            // With no branch picked, every lookup returns an empty string and ignores its default.
            // Checkboxes then come out unchecked, and the cases below take their fallbacks.
            ckSpayFaceFirst.Checked = GetBranchPaySystemValue("sisspay_facefirst", "0") == "1";
            txtPartnerID.Text = GetBranchPaySystemValue("zfb_partner");
            txtMD5KEY.Text = GetBranchPaySystemValue("zfb_md5key");
            string aliVersion = GetBranchPaySystemValue("alipay_version");
            // An empty version counts as "1.0"; for example, with no branch picked rdoZfb1 is
            // checked.
            aliVersion = string.IsNullOrEmpty(aliVersion) ? "1.0" : aliVersion;
            rdoZfb1.Checked = aliVersion == "1.0";
            rdoZfb2.Checked = aliVersion != "1.0";
            UseAliPayAuthorization.Checked = GetBranchPaySystemValue("alipay_UseAuthoriza", "0") == "1";
            // The key boxes are disabled while Alipay authorization is in use.
            txtPrivateKey.Enabled = !UseAliPayAuthorization.Checked;
            txtPublicKey.Enabled = !UseAliPayAuthorization.Checked;
            // Only "3" and "2" are kept; any other stored value, including an empty one, selects
            // "1". The "3" default applies only when a branch is picked and the key is unset.
            string alipay_dis_mode = GetBranchPaySystemValue("alipay_dis_mode", "3").Trim();
            if (alipay_dis_mode == "3")
            {
                ddlDisMode.SelectedValue = "3";
            }
            else if (alipay_dis_mode == "2")
            {
                ddlDisMode.SelectedValue = "2";
            }
            else
            {
                ddlDisMode.SelectedValue = "1";
            }
            txtAppID.Text = GetBranchPaySystemValue("alipay_appid");
            txtPrivateKey.Text = GetBranchPaySystemValue("alipay_key");
            txtPublicKey.Text = GetBranchPaySystemValue("alipay_public_key");
            #endregion
            #region 微支付
            txtWGZH.Text = GetBranchPaySystemValue("wzf_appid");
            txtWSHH.Text = GetBranchPaySystemValue("wzf_mch_id");
            txtWAPI.Text = GetBranchPaySystemValue("wzf_paternerkey");
            txtWAddr.Text = GetBranchPaySystemValue("wzf_wxpay_serverip");
            txtWZSHH.Text = GetBranchPaySystemValue("wzf_sub_mch_id");
            txtFaceAppId.Text = GetBranchPaySystemValue("wzf_sub_appid");
            #endregion
            #region 翼支付
            txtKEY.Text = GetBranchPaySystemValue("yzf_key", "");
            txtMD5KEYNew.Text = GetBranchPaySystemValue("yzf_md5key", "");
            txtYZFSHH.Text = GetBranchPaySystemValue("yzf_mch_id", "");
            cbxISYZFPrint.Checked = GetBranchPaySystemValue("yzf_is_print", "0") == "1";
            txtYZFPrintNum.Text = GetBranchPaySystemValue("yzf_print_num", "0");
            #endregion
            #region 电信
            txtSYZappid.Text = GetBranchPaySystemValue("syz_appid");
            // When the branch-level appid is empty, the global syz_appid is shown. Appsecret falls
            // back the same way; openid has no fallback.
            if (string.IsNullOrEmpty(txtSYZappid.Text))
            {
                txtSYZappid.Text = PubClass.GetSystemValue("syz_appid", "");
            }
            txtAppsecret.Text = GetBranchPaySystemValue("syz_appsecret");
            if (string.IsNullOrEmpty(txtAppsecret.Text))
            {
                txtAppsecret.Text = PubClass.GetSystemValue("syz_appsecret", "");
            }
            txtOpenid.Text = GetBranchPaySystemValue("syz_openid");
            #endregion


        }
        catch
        {
           System.Web.UI.ScriptManager.RegisterStartupScript(
            this.Page, this.GetType(), "SHOWd",
            "<script>alert('数据展示出错!');</script>",
            false);
        }
    }
    /// <summary>
    /// Writes one key for the picked branch and throws when none is picked. btnSave_Click checks
    /// for a branch first, so inside Save an empty picker would stop at the first write.
    /// </summary>
    private bool SetBranchPaySystemValue(string sysId, string sysVal)
    {
        var _branchId = txtBranchNo.objNo.Text.Trim();
        if (string.IsNullOrEmpty(_branchId))
        {
            throw new Exception("请选择门店");
        }
        return CommonBLL.SetBranchPaySystemValue(_branchId, sysId, sysVal);
    }
    /// <summary>
    /// Returns an empty string without querying when no branch is picked.
    /// </summary>
    private string GetBranchPaySystemValue(string sysId)
    {
        var _branchId = txtBranchNo.objNo.Text.Trim();
        if (string.IsNullOrEmpty(_branchId))
        {
            return "";
        }
        return CommonBLL.GetBranchPaySystemValue(_branchId, sysId);
    }


    /// <summary>
    /// With no branch picked this returns an empty string, not def. The default is passed on to
    /// CommonBLL only when a branch is set.
    /// </summary>
    private string GetBranchPaySystemValue(string sysId, string def)
    {
        var _branchId = txtBranchNo.objNo.Text.Trim();
        if (string.IsNullOrEmpty(_branchId))
        {
            return "";
        }
        return CommonBLL.GetBranchPaySystemValue(_branchId, sysId, def);
    }

    protected void ckSpayFaceFirst_CheckedChanged(object sender, EventArgs e)
    {
        // Turning face-pay priority on requires the sub-appid in the WeChat section. A blank or
        // whitespace-only value unchecks the box again and alerts. Unchecking is always accepted.
        CheckBox oCheckBox = sender as CheckBox;
        if (oCheckBox != null)
        {
            if (oCheckBox.Checked)
            {
                string FaceAppId = null == this.txtFaceAppId.Text ? "" : this.txtFaceAppId.Text;

                if (FaceAppId.Trim().Length <= 0)
                {
                    oCheckBox.Checked = false;
                    Alert("此参数开启，请先确认已填写【微支付设置】中的[子公众号/小程序Appid]！", this.Page);

                }
            }
        }
    }
}
