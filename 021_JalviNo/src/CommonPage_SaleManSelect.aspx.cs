/*
 * Cashier selection dialog. On first load Page_Load saves the item number and the caller's
 * callback name and arguments from the query string in hidden controls, then binds the grid.
 * gvItemList_Bind lists the cashiers of one branch. Each row's onclick script passes the row's
 * second-cell text to the opening dialog's callback, then closes the dialog.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.COMMON;
using EVMETOR.ISHOP4.MODEL;

public partial class CommonPage_SaleManSelect : BasePage
{
    private SYSOperatorBll _objSysBll = new SYSOperatorBll();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            if (!String.IsNullOrEmpty(Request.QueryString["item_no"]))
            {
                hidPreItem.Text = Request.QueryString["item_no"].Trim();
            }
            if (!String.IsNullOrEmpty(Request.QueryString["callback"]))
            {
                hidCallback.Value = Request.QueryString["callback"];
            }
            if (!String.IsNullOrEmpty(Request.QueryString["callbackArgs"]))
            {
                hidCallbackArgs.Value = Request.QueryString["callbackArgs"];
            }
            
            this.gvItemList.DataTableBing();
        }
    }
    #region gvItemList_Bind
    /// <summary>
    /// gvItemList_Bind
    /// </summary>
    protected void gvItemList_Bind()
    {
        // Defaults to the logged-in branch; a non-empty branchno query parameter overrides it, and
        // that branch's cashiers are listed instead.
        string strBranchno = GVar.LoginBranchNo;
        if (!String.IsNullOrEmpty(Request.QueryString["branchno"]))
        {
            strBranchno = Request.QueryString["branchno"];
        }
        gvItemList.DtSource = _objSysBll.SelectAllCashiers(strBranchno);
    }
    #endregion

    #region hidQuery_OnClick
    /// <summary>
    /// 查询
    /// </summary>
    protected void hidQuery_OnClick(object sender, EventArgs e)
    {
        // Resets to the first page and clears the stored sort before rebinding.
        this.gvItemList.CurrentPageIndex = 0;
        this.gvItemList.Attributes["SortExpression"] = null;
        this.gvItemList.Attributes["SortDirection"] = null;
        this.gvItemList.DataTableBing();
    }
    #endregion
    #region gvItemList_RowDataBound
    /// <summary>
    /// gvItemList_RowDataBound
    /// </summary>
    protected void gvItemList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("OldClass", this.gvItemList.CssClassMouseOut);
            //常规的js
            string sClientScript = string.Empty;
            // Row selection script: marks the row selected, swaps its class, sets
            // window.returnValue to the second cell's text, and calls RowClentClick when one is
            // set.
            sClientScript = sClientScript + " yy_SetRowSelectedAttribute('" + this.gvItemList.ClientID + "', '"
                       + this.gvItemList.SelectedRowStyle.CssClass + "',this.id,'" + this.gvItemList.AllowPaging + "');"
                       + "yy_ChangeRowClassName(this.id, '" + this.gvItemList.SelectedRowStyle.CssClass + "', true);";
            //设置window.returnValue
            sClientScript = sClientScript + "window.returnValue='" + e.Row.Cells[1].Text.Trim() + "';";
            //SelectedChanged中的js
            if (this.gvItemList.RowClentClick != string.Empty)
            {
                sClientScript = sClientScript + this.gvItemList.RowClentClick + "(this.id) ; ";
            }
            if (sClientScript != "")
            {
                e.Row.Attributes.Add("onclick", sClientScript);
            }

            string strCallback = hidCallback.Value;
            string strCallbackArgs = hidCallbackArgs.Value;
            // When IsPlainCallback rejects the name or the arguments, the name becomes undefined
            // and the arguments null. The typeof test then looks up a member called undefined on
            // the parent dialog, which normally skips the call.
            if (!IsPlainCallback(strCallback, strCallbackArgs))
            {
                strCallback = "undefined";
                strCallbackArgs = "null";
            }
            // returnVal is the second cell's text without &nbsp;. A blank value keeps the dialog
            // open, and script errors are caught and ignored.
            e.Row.Attributes.Add("onclick", "try{var returnVal='" + e.Row.Cells[1].Text.Trim().Replace("&nbsp;", "") + "';"
                + "if (typeof Doc.parentModalDialog()." + strCallback + " === 'function') Doc.parentModalDialog()." + strCallback + "(" + strCallbackArgs + ",returnVal);"
                + "if(trim(returnVal)!='')parent.close();}catch(e){}");
        }
    }
    #endregion
}
