/*
 * Selection dialog for payment and account codes. On first load Page_Load copies the item number
 * and the caller's callback name and arguments from the query string into hidden controls, builds
 * a tree of code groups and binds the grid. gvItemList_Bind fills the grid's paging model through
 * ClsDataBind, which queries the codes for the tree's selected value. Each data row gets an
 * onclick script that hands the row's second-cell text to the opening dialog's callback and then
 * closes the dialog.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.COMMON;
using EVMETOR.ISHOP4.MODEL;

public partial class CommonPage_PayWaySelect : BasePage
{
    /// <summary>
    /// Business object that ClsDataBind queries for the codes of one group.
    /// </summary>
    private BDPaymentInfoBll _objPaymentBll = new BDPaymentInfoBll();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            // Each parameter is stored only when it is present and non-empty, so an absent one
            // leaves its control at the default.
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
            BindTree();
            SetData();
        }
    }

    #region 绑定类别
    /// <summary>
    /// 绑定类别
    /// </summary>
    private void BindTree()
    {
        // The root node has an empty value. Below it, group 0 is preselected so the first bind
        // queries group 0, and group 1 is the other child attached.
        TreeNode BRANCHNOE = new TreeNode("账务代码", "");
        TreeNode BRANCHNO0 = new TreeNode();
        BRANCHNO0.Text = GetTextByNo("0");
        BRANCHNO0.Value = "0";
        BRANCHNO0.Selected = true;
        TreeNode BRANCHNO1 = new TreeNode();
        BRANCHNO1.Text = GetTextByNo("1");
        BRANCHNO1.Value = "1";
        TreeNode BRANCHNO2 = new TreeNode();
        BRANCHNO2.Text = GetTextByNo("2");
        BRANCHNO2.Value = "2";
        TreeNode BRANCHNO4 = new TreeNode();
        BRANCHNO4.Text = GetTextByNo("4");
        BRANCHNO4.Value = "4";
        TreeNode BRANCHNO5 = new TreeNode();
        BRANCHNO5.Text = GetTextByNo("5");
        BRANCHNO5.Value = "5";

        BRANCHNOE.ChildNodes.Add(BRANCHNO0);
        BRANCHNOE.ChildNodes.Add(BRANCHNO1);
        TVItemType.Nodes.Add(BRANCHNOE);
    }
    #endregion

    #region 根据编号得到账心代码含义

    /// <summary>
    /// 根据编号得到账心代码含义
    /// </summary>
    /// <param name="no">编号</param>
    private string GetTextByNo(string no)
    {
        // Returns the display name for codes 0, 1, 2, 4 and 5; any other code gives an empty
        // string.
        string text = string.Empty;
        switch (no)
        {
            case "0":
                text = "前台付款方式";
                break;
            case "1":
                text = "非交易收入";
                break;
            case "2":
                text = "后台付款方式";
                break;
            case "4":
                text = "往来费用";
                break;
            case "5":
                text = "现金账户付款方式";
                break;
        }
        return text;
    }
    #endregion

    #region SetData
    /// <summary>
    /// 获取绑定数据
    /// </summary>
    public void SetData()
    {

        gvItemList.DataTableBing();
    }
    #endregion
    #region TVItemType_SelectedNodeChanged
    /// <summary>
    /// TVItemType_SelectedNodeChanged
    /// </summary>
    protected void TVItemType_SelectedNodeChanged(object sender, EventArgs e)
    {
        // A node whose value equals that label text is ignored. Any other selection resets to the
        // first page before rebinding, so an old page index is not carried over to a different
        // group.
        if (TVItemType.SelectedValue == "代码类别")
        {
            return;
        }
        this.gvItemList.CurrentPageIndex = 0;
        this.SetData();
    }
    #endregion
    #region gvItemList_Bind
    /// <summary>
    /// 数据绑定
    /// </summary>
    protected void gvItemList_Bind()
    {
        // Reads the grid's paging state, lets ClsDataBind fill it for the selected group, and
        // writes the result back to the grid.
        PagingBase pageModel = ColumnsSetting.GetPagingModel(this.gvItemList);
        pageModel = ClsDataBind(pageModel);
        ColumnsSetting.SetPagingModel(pageModel, this.gvItemList);
    }
    /// <summary>
    /// 绑定帐心代码数据
    /// </summary>
    /// <returns>查询绑定数据</returns>
    public PagingBase ClsDataBind(PagingBase pageModel)
    {
        // The selected tree value, e.g. 0 for the preselected node, picks which group of codes
        // GetAllCode returns for the requested page.
        pageModel = _objPaymentBll.GetAllCode(TVItemType.SelectedValue.ToString(), pageModel);
        return pageModel;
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
            // Builds the row selection script. It marks the row selected, swaps its class, sets
            // window.returnValue to the second cell's text, and calls the grid's RowClentClick
            // handler when one is set.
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

            string callbackScript = string.Empty;
            // The callback call is added only when IsPlainCallback accepts both the hidden
            // callback name and its arguments; otherwise the click only computes the value and
            // closes.
            if (IsPlainCallback(hidCallback.Value, hidCallbackArgs.Value))
            {
                callbackScript = "if (typeof Doc.parentModalDialog()." + hidCallback.Value + " === 'function') Doc.parentModalDialog()." + hidCallback.Value + "(" + hidCallbackArgs.Value + ",returnVal);";
            }
            // returnVal is the second cell's text with &nbsp; removed, so an empty cell gives ''
            // and the dialog stays open. Any script error is caught and ignored.
            e.Row.Attributes.Add("onclick", "try{var returnVal='" + e.Row.Cells[1].Text.Trim().Replace("&nbsp;", "") + "';"
                + callbackScript
                + "if(trim(returnVal)!='')parent.close();}catch(e){}");
        }
    }
    #endregion
}
