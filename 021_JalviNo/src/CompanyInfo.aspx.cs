/*
 * Web Forms admin page that shows, edits and saves the logged-in branch's company record and the
 * front and back trade names, and manages a login-page logo and a main-page logo kept as system
 * values. First load adds client-side length checks, fills the controls, and registers scripts
 * that point the preview images at any stored logos. Saving inserts or updates the record, then
 * writes trade names and version flags only when the data call returns a positive count. Logo
 * paths are stored through the AJAX method SaveLogoPath and cleared by two delete handlers that
 * remove both the value and the file.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;

public partial class ProCode_Adm_CompanyInfo : BasePage
{
    /// <summary>
    /// Data-access object used by Show and SaveCheck, one per page instance.
    /// </summary>
    EVMETOR.ISHOP4.BLL.SYSCustomerBll _objCusBll = new EVMETOR.ISHOP4.BLL.SYSCustomerBll();


    protected void Page_Load(object sender, EventArgs e)
    {
        // Registered on every request, postbacks included, so the client can always call
        // SaveLogoPath.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Adm_CompanyInfo), this.Page);
        // Controls are filled only on the first request; on postback, view state keeps the user's
        // edits for SaveCheck to read.
        if (!IsPostBack)
        {
            AddAttribute();

            Show();

            InitLogInfo();


        }

        // Runs on every request to size the query area and tree to the screen.
        RegisterJs("SetDivHegith(0, '', 'divQuery',50);$('#divTree').height(window.screen.availHeight-window.screenTop - 80);", this.Page);


    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The result is ignored, and SaveCheck returns true on every path anyway.
        SaveCheck();
    }

    protected void btnLoginLogoDel_Click(object sender, EventArgs e)
    {
        // The path is read before the setting is deleted, because once the value is gone the file
        // can no longer be found.
        string path = PubClass.GetSystemValue("SysLoginPageLogo", "");
        PubClass.DeleteSystemValue("SysLoginPageLogo");
        // Errors from MapPath or Delete are swallowed, so the setting stays removed and success is
        // still reported.
        try
        {
            if (!string.IsNullOrEmpty(path))
            {
                path = Server.MapPath(path);
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }
            }
        }
        catch (Exception)
        {
        }
        Alert("还原成功！", this.Page);
        // With the value gone, InitLogInfo registers no script for this image.
        InitLogInfo();
    }

    protected void btnMainLogoDel_Click(object sender, EventArgs e)
    {
        // Same steps as the login-logo handler, applied to the main-page logo.
        string path = PubClass.GetSystemValue("SysMainPageLogo", "");
        PubClass.DeleteSystemValue("SysMainPageLogo");
        try
        {
            if (!string.IsNullOrEmpty(path))
            {
                path = Server.MapPath(path);
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }
            }
        }
        catch (Exception)
        {
        }
        Alert("还原成功！", this.Page);
        InitLogInfo();
    }


    #region 属性设置
    /// <summary>
    /// 设置控件的属性
    /// </summary>
    private void AddAttribute()
    {
        // Checks run in order and stop at the first failure; returning false cancels the postback.
        // The text boxes for e-mail, account name and the record fields have no limit here. For
        // example, ten two-byte characters in the contact name count as 20, which is over 18, so
        // the save is blocked.
        btnSave.Attributes.Add("onclick", " if(document.getElementById('" + txtContactName.ClientID + "').value.lenB()>18){alert('联系人长度不能大于18个字节（一个汉字两个字节）！'); return false;} "
                                        + " else if(document.getElementById('" + txtPostcode.ClientID + "').value.lenB()>10){alert('邮编长度不能大于10个字节（一个汉字两个字节）！'); return false;} "
                                        + " else if(document.getElementById('" + txtTel.ClientID + "').value.lenB()>30){alert('电话长度不能大于30个字节（一个汉字两个字节）！'); return false;} "
                                        + " else if(document.getElementById('" + txtFax.ClientID + "').value.lenB()>18){alert('传真长度不能大于18个字节（一个汉字两个字节）！'); return false;} "
                                        + " else if(document.getElementById('" + txtAddress.ClientID + "').value.lenB()>255){alert('地址长度不能大于255个字节（一个汉字两个字节）！'); return false;} "
                                        + " else if(document.getElementById('" + txtBank.ClientID + "').value.lenB()>80){alert('开户行长度不能大于80个字节（一个汉字两个字节）！'); return false;} "
                                        + " else if(document.getElementById('" + txtAccountNO.ClientID + "').value.lenB()>400){alert('账号长度不能大于400个字节（一个汉字两个字节）！'); return false;} "
                                        + " else if(document.getElementById('" + txtTaxID.ClientID + "').value.lenB()>20){alert('税务登记号长度不能大于20个字节（一个汉字两个字节）！'); return false;} "
                                        );

        // These blur checks only warn. The two trade-name fields are checked nowhere else, so
        // their limits are not enforced on save.
        txtContactName.Attributes.Add("onblur", "if(this.value.lenB()>18){alert('联系人长度不能大于18个字节（一个汉字两个字节）！');return false;};");
        txtAddress.Attributes.Add("onblur", "if(this.value.lenB()>255){alert('地址长度不能大于255个字节（一个汉字两个字节）！'); return false;};");
        txtFrontSoftName.Attributes.Add("onblur", "if(this.value.lenB()>30){alert('前台名称长度不能大于30个字节（一个汉字两个字节）！');return false;};");
        txtBehindSoftName.Attributes.Add("onblur", "if(this.value.lenB()>30){alert('后台名称长度不能大于30个字节（一个汉字两个字节）！'); return false;};");
    }

    #endregion

    #region 保存操作!
    /// <summary>
    /// 保存操作!
    /// </summary>
    /// <returns></returns>
    private bool SaveCheck()
    {
        // Holds the count returned by Insert or Update; only a value above zero counts as success.
        int iRe = 0;
        EVMETOR.ISHOP4.MODEL.t_sys_customer objModel = new EVMETOR.ISHOP4.MODEL.t_sys_customer();
        objModel.branch_no = GVar.LoginBranchNo;
        // The name comes from the first element of GVar.ArrLockUser, the same value Show puts in
        // txtName, not from the text box.
        objModel.name = GVar.ArrLockUser[0].ToString().Trim();
        objModel.man = txtContactName.Text.Trim();
        objModel.zip = this.txtPostcode.Text.Trim();
        objModel.tel = this.txtTel.Text.Trim();
        objModel.fax = this.txtFax.Text.Trim();
        objModel.address = this.txtAddress.Text.Trim();
        objModel.email = this.txtMail.Text.Trim();
        objModel.acct_no = this.txtAccountNO.Text.Trim();
        objModel.acct_back = this.txtBank.Text.Trim();
        objModel.tax_no = this.txtTaxID.Text.Trim();
        objModel.acct_name = this.txtAcctName.Text.Trim();
        objModel.record_no = txtRecordNo.Text.Trim();
        objModel.business_tax_no = txtGSTaxNo.Text.Trim();
        objModel.record_remark = txtRecordRemark.Text.Trim();

        // Whether a record exists for this branch decides between insert and update.
        if (_objCusBll.SelectCustomer(GVar.LoginBranchNo.Trim()) == null)
        {
            iRe = _objCusBll.Insert(objModel);
        }
        else
        {
            iRe = _objCusBll.Update(objModel);
        }
        if (iRe > 0)
        {
            int iBusType = Convert.ToInt32(GVar.business_type);
            string strFrontTrade = this.txtFrontSoftName.Text.Trim();
            // An empty trade name stores flag "Y", and any other value stores "Z". For example, ""
            // gives TradeVersions = "Y".
            PubClass.SetSystemValue("TradeName", strFrontTrade);
            if (string.IsNullOrEmpty(strFrontTrade))
            {
                PubClass.SetSystemValue("TradeVersions", "Y");
            }
            else
            {
                PubClass.SetSystemValue("TradeVersions", "Z");
            }
            string strBehindTrade = this.txtBehindSoftName.Text.Trim();
            PubClass.SetSystemValue("TradeNameBehind", strBehindTrade);
            if (string.IsNullOrEmpty(strBehindTrade))
            {
                PubClass.SetSystemValue("TradeVersionsBehind", "Y");
            }
            else
            {
                PubClass.SetSystemValue("TradeVersionsBehind", "Z");
            }

            Alert("公司信息保存成功！", this.Page);
            // The preview scripts are registered again on each postback so the logo images still
            // show after the reply.
            InitLogInfo();

        }
        else
        {
            Alert("公司信息保存失败！", this.Page);
            InitLogInfo();
        }
        return true;
    }

    #endregion

    #region 显示传入的值


    /// <summary>
    /// 显示要修改的值！
    /// </summary>
    public void Show()
    {
        string LoginBranchNo = GVar.LoginBranchNo.Trim();
        txtBranchNO.Text = LoginBranchNo;
        txtName.Text = GVar.ArrLockUser[0].ToString().Trim();
        EVMETOR.ISHOP4.MODEL.t_sys_customer objCus = _objCusBll.SelectCustomer(LoginBranchNo);
        // Without a record the contact fields stay empty, so the next save inserts one.
        if (objCus != null)
        {
            txtContactName.Text = objCus.man;
            txtPostcode.Text = objCus.zip;
            txtTel.Text = objCus.tel;
            txtFax.Text = objCus.fax;
            txtAddress.Text = objCus.address;
            txtMail.Text = objCus.email;
            txtBank.Text = objCus.acct_back;
            txtAccountNO.Text = objCus.acct_no;
            txtTaxID.Text = objCus.tax_no;
            txtAcctName.Text = objCus.acct_name;
            txtRecordNo.Text = objCus.record_no;
            txtGSTaxNo.Text = objCus.business_tax_no;
            txtRecordRemark.Text = objCus.record_remark;
            
        }

        // Trade names come from system values whether or not a customer record exists.
        txtFrontSoftName.Text = PubClass.GetSystemValue("TradeName", "");
        txtBehindSoftName.Text = PubClass.GetSystemValue("TradeNameBehind", "");
    }

    public void InitLogInfo()
    {
        string loginlog = PubClass.GetSystemValue("SysLoginPageLogo", "");
        if (loginlog != "")
        {
            // Replacing "~" with "../.." turns an app-relative path into one relative to this
            // page, and the encoding escapes quotes inside the script literal. Keys "1" and "2"
            // keep the two registrations apart.
            RegisterJs2("1", "document.getElementById('imgUpPic1').src = '" + HttpUtility.JavaScriptStringEncode(loginlog.Replace("~", "../..")) + "';", this.Page);
        }

        string pagelog = PubClass.GetSystemValue("SysMainPageLogo", "");
        if (pagelog != "")
        {
            RegisterJs2("2", "document.getElementById('imgUpPic2').src = '" + HttpUtility.JavaScriptStringEncode(pagelog.Replace("~", "../..")) + "';", this.Page);
        }



    }

    /// <summary>
    /// 将上传文件的路径保存到系统参数
    /// </summary>
    /// <param name="type"></param>
    /// <param name="absolutePath"></param>
    [AjaxPro.AjaxMethod]
    public void SaveLogoPath(string type, string absolutePath)
    {
        // Blank arguments are ignored without any notice to the caller.
        if (string.IsNullOrWhiteSpace(type) || string.IsNullOrWhiteSpace(absolutePath))
        {
            return;
        }
        // Backslashes become slashes first, so GetFileName keeps only the last segment of a
        // Windows-style client path, and the folder comes from the type. For example,
        // "C:\pics\logo.png" with type "1" becomes root + "/logo.png".
        absolutePath = ProCode_Adm_CompanyLogoUpFile.GetRootPathByType(type) + "/" + System.IO.Path.GetFileName(absolutePath.Replace('\\', '/'));
        // A type other than "1" or "2" builds the path but stores nothing.
        if ("1".Equals(type))
        {
            PubClass.SetSystemValue("SysLoginPageLogo", absolutePath);
        }
        else if ("2".Equals(type))
        {
            PubClass.SetSystemValue("SysMainPageLogo", absolutePath);
        }
    }

    #endregion
}
