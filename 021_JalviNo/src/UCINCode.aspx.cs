/*
 * Pop-up list page that loads codes from BDPaymentInfoBll.GetInCode into gvItemList and returns
 * the one the user clicks to the window that opened it. On the first request it copies item_no,
 * callback and callbackArgs from the query string into fields that are posted back with the form,
 * then binds the grid. gvItemList_Bind supplies the rows through DtSource. Each data row gets
 * client click script built from its second cell's text. That script can call a named function on
 * the parent dialog and closes the window when the text is not empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;

public class CommonPage_UCINCode : BasePage
{
    protected HtmlHead Head1;
    protected HtmlForm form1;
    protected ScriptManager ScriptManager1;
    protected UpdatePanel UpdatePanel1;
    protected GridViewEx gvItemList;
    protected HiddenField hidCallback;
    protected HiddenField hidCallbackArgs;
    protected TextBox hidPreItem;
   
    BDPaymentInfoBll _objPaymentBll = new BDPaymentInfoBll();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // 传递进来的，需要过滤掉显示的客户
            if (!string.IsNullOrEmpty(Request.QueryString["item_no"]))
            {
                hidPreItem.Text = Request.QueryString["item_no"].Trim();
            }
            // 回调的js方法名
            if (!string.IsNullOrEmpty(Request.QueryString["callback"]))
            {
                hidCallback.Value = Request.QueryString["callback"];
            }
            // 回调js方法的参数
            if (!string.IsNullOrEmpty(Request.QueryString["callbackArgs"]))
            {
                hidCallbackArgs.Value = Request.QueryString["callbackArgs"];
            }

            // The grid is bound only on the first load; hidQuery_OnClick is the other place that
            // rebinds it.
            this.gvItemList.DataTableBing();
        }
    }

    protected void gvItemList_Bind()
    {
        gvItemList.DtSource = _objPaymentBll.GetInCode();
    }

    protected void hidQuery_OnClick(object sender, EventArgs e)
    {
        // Going back to page 0 and clearing both sort attributes makes a new query start on its
        // first page, unsorted.
        this.gvItemList.CurrentPageIndex = 0;
        this.gvItemList.Attributes["SortExpression"] = null;
        this.gvItemList.Attributes["SortDirection"] = null;

        gvItemList.DataTableBing();

    }

    protected void gvItemList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("OldClass", gvItemList.CssClassMouseOut);
            string rowclientONclick = string.Empty;
            rowclientONclick = rowclientONclick + " yy_SetRowSelectedAttribute('" + gvItemList.ClientID + "', '"
                + gvItemList.SelectedRowStyle.CssClass + "',this.id,'" + gvItemList.AllowPaging + "');yy_ChangeRowClassName(this.id, '"
                + gvItemList.SelectedRowStyle.CssClass + "', true);";

            // Cell 1 holds the code handed back to the opener through window.returnValue.
            rowclientONclick = rowclientONclick + "window.returnValue='" + e.Row.Cells[1].Text.Trim() + "';";

            //自定义click事件——可以取得选中行的值
            if (gvItemList.RowClentClick != string.Empty)
            {
                rowclientONclick = rowclientONclick + gvItemList.RowClentClick + "(this.id) ; ";
            }

            //防止出现“回车就关闭模式窗口”的bug
            if (rowclientONclick != "")
            {
                e.Row.Attributes.Add("onclick", rowclientONclick);
            }

            // 回调，传递参数
            string callbackScript = string.Empty;
            // The callback call is written into the script only when IsPlainCallback accepts both
            // the function name and the argument text; otherwise the row only sets returnVal and
            // closes.
            if (IsPlainCallback(hidCallback.Value, hidCallbackArgs.Value))
            {
                callbackScript = "if (typeof Doc.parentModalDialog()." + hidCallback.Value + " === 'function') Doc.parentModalDialog()." + hidCallback.Value + "(" + hidCallbackArgs.Value + ",returnVal);";
            }
            // An empty cell renders as &nbsp;, which is stripped so that returnVal becomes '' and
            // the trim check keeps the window open; the try/catch swallows any client-side error.
            e.Row.Attributes.Add("onclick", "try{" + "var returnVal='" + e.Row.Cells[1].Text.Trim().Replace("&nbsp;", "") + "';" +
               callbackScript +
               "if(trim(returnVal)!='')parent.close();" +
               "}catch(e){}");
        }
    }
}
