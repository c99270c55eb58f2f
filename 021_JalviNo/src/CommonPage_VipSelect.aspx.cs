/*
 * Lists the member cards that match the opener's text and hands the clicked card back to the
 * opener. On the first load the query box takes txtQuery and the list is bound; if nothing matches
 * and a zero button was passed, the dialog closes and clicks that button. Pressing Enter in the
 * box clicks the hidden query button, which only rebinds the list. Each data row carries an
 * onclick script that fills the opener's boxes and then closes the dialog, clicking HidButtonID if
 * one was given.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using JalviNo.CalteNo.Domain;

/// <summary>
/// Function   :公共弹出页->会员选择. The opener passes the text it could not find (txtQuery), its box for the card
/// (txtNO, and txtShow / txtName for the shown text and the name), its hidden button (HidButtonID) to run once the
/// card is in, and the button (zero) that says no member was found.
/// </summary>
public partial class CommonPage_VipSelect : BasePage
{
    protected TextBox txtQuery;
    protected Button hidQuery;
    protected GridView gvVipList;

    private RMVipInfoBll _objVipInfoBll = new RMVipInfoBll();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            txtQuery.Text = Request.QueryString["txtQuery"] ?? "";
            // Enter clicks the hidden button to run the postback, and returning false stops the
            // key's own default action.
            txtQuery.Attributes.Add("onkeydown", "if (event.keyCode == 13){ document.getElementById('" + hidQuery.ClientID + "').click(); return false; }");
            // The zero check happens only on the first load. A later search from the box that
            // finds nothing just shows an empty list and leaves the dialog open.
            if (BindList() == 0 && !string.IsNullOrEmpty(Request.QueryString["zero"]))
            {
                RegisterJs("parent.close(function(){Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["zero"]) + "').click()});", this.Page);
            }
        }
    }

    /// <summary>The cards the login may see whose id, number, name or mobile contains the text; the number found.</summary>
    private int BindList()
    {
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("cardID", txtQuery.Text.Trim());
        param.Add("loginBranchNo", GVar.LoginBranchNo);
        param.Add("isVipOnly", GVar.IsVipOnly);
        // The area setting falls back to "0" when the system has no value for it.
        param.Add("vipManageByArea", PubClass.GetSystemValue(SystemKeyConstants.vip_manage_by_area, "0"));
        param.Add("isAreaLogin", GVar.IsAreaOper.ToString());
        param.Add("areaNo", GVar.CBranchAearNo);
        param.Add("sale_flag", GVar.Sale_flag.ToString());
        param.Add("sale_id", GVar.Sale_id);
        // PageSize 100 limits the grid to one page of 100 rows. The returned RowCount is what the
        // query reports as found.
        PagingBase page = new PagingBase { PageSize = 100 };
        _objVipInfoBll.SelectQurey(page, param);
        gvVipList.DataSource = page.ResultDt;
        gvVipList.DataBind();
        return page.RowCount;
    }

    protected void hidQuery_Click(object sender, EventArgs e)
    {
        BindList();
    }

    //点击会员时把会员ID返回开窗页面, 执行其隐藏按钮并关闭弹出窗口
    protected void gvVipList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Card id and name are placed inside single-quoted script strings, so they are
            // JavaScript-encoded, as are the control ids taken from the query string.
            string cardId = HttpUtility.JavaScriptStringEncode(DataBinder.Eval(e.Row.DataItem, "card_id").ToString().Trim());
            string name = HttpUtility.JavaScriptStringEncode(DataBinder.Eval(e.Row.DataItem, "vip_name").ToString().Trim());
            string script = "var doc=Doc.parentModalDialog().document;";
            // txtNO is always written, and the other boxes only when the opener passed their ids.
            script += "doc.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtNO"]) + "').value='" + cardId + "';";
            if (!string.IsNullOrEmpty(Request.QueryString["txtShow"]))
            {
                script += "doc.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtShow"]) + "').value='" + cardId + "';";
            }
            if (!string.IsNullOrEmpty(Request.QueryString["txtName"]))
            {
                script += "doc.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtName"]) + "').value='" + name + "';";
            }
            if (!string.IsNullOrEmpty(Request.QueryString["HidButtonID"]))
            {
                // The opener's hidden button is clicked in the close callback, after the dialog
                // has gone.
                script += "parent.close(function(){doc.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["HidButtonID"]) + "').click()});";
            }
            else
            {
                script += "parent.close();";
            }
            e.Row.Attributes.Add("onclick", script);
        }
    }
}
