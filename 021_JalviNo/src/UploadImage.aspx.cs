/*
 * An ASP.NET page that lets a user pick an image through an upload user control, then hands the
 * result to client script. On the first load, query string values fill hidden fields and
 * view-state properties, which then survive postbacks. Save emits a call to returnImgUrl with the
 * page name, the uploaded image URL and the control parameter. Close emits a call to closeWindow
 * with the page name, the control parameter and the close-button value.
 */
using System;
using System.Web;
using System.Web.Caching;
using JalviNo.CalteNo.Application.Procure;
using System.Web.UI;
using JalviNo.CalteNo.Application.Products;
using JalviNo.CalteNo.Application.Archive;
using System.Web.UI.WebControls;
using EVMETOR.BLL;
using EVMETOR.MODEL;
public partial class ProCode_Pur_UploadImage : BasePage
{
    /// <summary>
    /// Filled only in btnSave_Click and not persisted, so it is empty on any other request.
    /// </summary>
    public string imgUrl = string.Empty;
    /// <summary>
    /// Kept in the page's view state, so each user's page keeps its own values; they are set only
    /// on a first, non-postback load.
    /// </summary>
    public string controlParam
    {
        get { return Convert.ToString(ViewState["controlParam"] ?? ""); }
        set { ViewState["controlParam"] = value; }
    }
    public string closeBtn
    {
        get { return Convert.ToString(ViewState["closeBtn"] ?? ""); }
        set { ViewState["closeBtn"] = value; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Pur_UploadImage), this.Page);
        if (!IsPostBack)
        {
            // On the first load the upload control starts with no image.
            upLoadImg.SetImage("");

            if (Request.QueryString["PageName"] != null)
                PageName.Value = Request.QueryString["PageName"].ToString();

            if (Request.QueryString["SaveImgPath"] != null)
                SaveImgPath.Value = Request.QueryString["SaveImgPath"].ToString();


            // The query key read here is "ControParam", not the property's name.
            if (Request.QueryString["ControParam"] != null)
                controlParam = Request.QueryString["ControParam"].ToString();


            if (Request.QueryString["CloseBtn"] != null)
                closeBtn = Request.QueryString["CloseBtn"].ToString();


        }

        // A file input's content is not sent by a partial async postback, so the upload control
        // must cause a full postback.
        PostBackTrigger trigger1 = new PostBackTrigger();
        trigger1.ControlID = upLoadImg.UniqueID;
        UpdatePanel1.Triggers.Add(trigger1); 
    }
    #region 按钮
    /// <summary>
    /// 保存操作
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        imgUrl = upLoadImg.imgUrl;

        // JavaScriptStringEncode escapes quotes and backslashes, so no value can end the
        // single-quoted literals early.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "clientScript", "<script>javascript:returnImgUrl('" + HttpUtility.JavaScriptStringEncode(PageName.Value) + "','" + HttpUtility.JavaScriptStringEncode(imgUrl) + "','" + HttpUtility.JavaScriptStringEncode(controlParam) + "');</script>", false);


    }

    /// <summary>
    /// 关闭操作
    /// </summary>
    protected void btnClose_Click(object sender, EventArgs e)
    {
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "clientScript", "<script>javascript:closeWindow('" + HttpUtility.JavaScriptStringEncode(PageName.Value) + "','" + HttpUtility.JavaScriptStringEncode(controlParam) + "','" + HttpUtility.JavaScriptStringEncode(closeBtn) + "');</script>", false);


    }
    #endregion
}
