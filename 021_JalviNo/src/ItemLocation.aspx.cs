/*
 * A dialog that asks how to locate discontinued items and returns the choice to the page that
 * opened it. The radio list picks a locating type. btnNext_Click either shows a further condition
 * panel or returns a code at once, while btnNext1_Click and btnPur_Click return the collected
 * conditions as a slash-separated string. Each return writes into the opener element named by the
 * id query parameter, closes the dialog and clicks the opener button named by btnId.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.Common;

/// <summary>
///ItemLocation淘汰商品定位类型类
/// </summary>
public partial class ProCode_Bas_Itemlocation : BasePage
{
    ItemOutBll _sio = new ItemOutBll();
    BDBaseCodeBll _bcb = new BDBaseCodeBll();
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            // On first load the date range is preset to one month ending today, in yyyy-MM-dd
            // form.
            txtBegin_DATE.Value = DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd");
            txtEnd_DATE.Value = DateTime.Now.ToString("yyyy-MM-dd");
            lblTitle.Text = "定位类型";
        }
        Title = "淘汰商品定位";
    }

    protected void btnNext_Click(object sender, EventArgs e)
    {
        // Values 0 and 3 stay in the dialog and show a condition panel, and 4 and 5 return just
        // the code with a trailing slash. Any other value does nothing.
        switch (rblLocation.SelectedValue)
        {
            case "0":
                lblTitle.Text = "定位条件";
                RegisterJs("TabShowDiv('divBlock2','btnPriceGrant');", this.Page);
                break;
            case "3":
                lblTitle.Text = "定位条件";
                RegisterJs("TabShowDiv('divBlock4','btnPriceGrant');", this.Page);
                break;
            case "4": //选择商品
                // Query values are JavaScript-string encoded before they go inside the quoted
                // script, and the opener calls sit in try/catch so a missing opener element raises
                // no script error.
                RegisterJs("window.close();try{window.dialogArguments.document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["id"]) + "').value='" + "4/" + "';window.dialogArguments.document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["btnId"]) + "').click();}catch(e){};", this.Page);
                break;
            case "5":
                RegisterJs("window.close();try{window.dialogArguments.document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["id"]) + "').value='" + "5/" + "';window.dialogArguments.document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["btnId"]) + "').click();}catch(e){};", this.Page);
                break;
        }
    }
    protected void btnNext1_Click(object sender, EventArgs e)
    {
        if (txtBegin_DATE.Value.Trim() == "")
        {
            // Cleared dates fall back to the same one-month range as the first load.
            txtBegin_DATE.Value = PubClass.FormatDate(DateTime.Now.AddMonths(-1));
        }
        if (txtEnd_DATE.Value.Trim() == "")
        {
            txtEnd_DATE.Value = PubClass.FormatDate(DateTime.Now);
        }

        // An empty or non-numeric count is taken as 0.
        int total = txttotal.Text.TryInt();

        string querystring = Request.QueryString["btnId"].ToString();

        // Uses SelectedIndex, the position in the list, and not SelectedValue as btnNext_Click
        // does. The result has the form index/begin/end/total, and the whole string is encoded
        // before it goes into the script.
        string str = rblLocation.SelectedIndex + "/" + txtBegin_DATE.Value + "/" + txtEnd_DATE.Value + "/" + total.ToString();
        
        RegisterJs("window.dialogArguments.document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["id"]) + "').value='" + HttpUtility.JavaScriptStringEncode(str) + "';window.close();try{window.dialogArguments.document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["btnId"]) + "').click();}catch(e){};", this.Page);
    }
    protected void btnPur_Click(object sender, EventArgs e)
    {

        int total = txtDay.Text.TryInt();

        // The result has the form index/days, with days converted the same way as the count in
        // btnNext1_Click.
        string str = rblLocation.SelectedIndex + "/" + total;

        RegisterJs("window.dialogArguments.document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["id"]) + "').value='" + HttpUtility.JavaScriptStringEncode(str) + "';window.close();try{window.dialogArguments.document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["btnId"]) + "').click();}catch(e){};", this.Page);
    }
    protected void btnUp_Click(object sender, EventArgs e)
    {

        lblTitle.Text = "定位类型";
    }
}
