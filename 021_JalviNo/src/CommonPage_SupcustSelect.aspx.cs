/*
 * Supplier selection popup. The first load copies query-string options into hidden controls so
 * they survive postbacks, builds a tree of supplier classes and binds the grid. Every request then
 * parses the page type and control type from those controls to set the title and the add-supplier
 * button. DataBindGridView fills the grid from the selected class, the search text and the login
 * context. Each row gets a click script that hands the chosen supplier code and name back to the
 * opener, through a named callback or by writing into the opener's fields, and then closes the
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using System.Data;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.BaseUtility;
using EVMETOR.Common;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.MODEL;
/// <summary>
/// Function   :公共弹出页->供应商选择
/// </summary>
public partial class CommonPage_SupcustSelect : BasePage
{
    BDBaseCodeBll _objBasecode = new BDBaseCodeBll();
    BDSupcustClsBll _objSupClsBll = new BDSupcustClsBll();
    BDSupcustItemBll _objSupcustBll = new BDSupcustItemBll();
    private static string strQurey = string.Empty;
    /// <summary>
    /// This field is static and is overwritten from SupFlag on each first load, so every request in
    /// the application sees the last value written.
    /// </summary>
    private static string queryType = "1";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {

            ((WebControl)gvItemList).Attributes.Add("style", "word-break:keep-all;word-wrap:normal;white-space:nowrap;text-overflow:clip;");
            // Pressing Enter in the search box clicks the hidden query button, which runs
            // hidQuery_Click.
            txtQuery.Attributes.Add("onkeydown", "if (event.keyCode == 13){ document.getElementById('" + hidQuery.ClientID + "').click(); }");

            if (Request.QueryString["HidButtonID"] != null && Request.QueryString["HidButtonID"].ToString() != "")
            {
                // OK asks the opener to click the button named by HidButtonID and then closes.
                // Errors raised in the opener are caught and ignored by the try block.
                btnOK1.Attributes.Add("onclick", " try{ Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["HidButtonID"]) + "').click();}catch(e){} parent.close();return false; ");
            }

            if (Request.QueryString["PageName"] != null)
            {
                txtPageName.Text = Request.QueryString["PageName"].ToString();
            }

            if (Request.QueryString["UCBaseType"] != null)
            {
                txtUCType.Text = Request.QueryString["UCBaseType"].ToString();
            }

            if (Request.QueryString["ItemNo"] != null)
            {
                txtItemNO.Text = Request.QueryString["ItemNo"].ToString();
            }

            // SupFlag forces supplier mode with page BasItem, overriding the UCBaseType and
            // PageName read above. Only this mode reads the callback and option parameters below.
            if (Request.QueryString["SupFlag"] != null)
            {
                queryType = Request.QueryString["SupFlag"].ToString();
                txtUCType.Text = "Supplier";
                txtPageName.Text = "BasItem";

                if (!string.IsNullOrEmpty(Request.QueryString["callback"]))
                {
                    hidCallback.Value = Request.QueryString["callback"];
                }

                if (!string.IsNullOrEmpty(Request.QueryString["callbackArgs"]))
                {
                    hidCallbackArgs.Value = Request.QueryString["callbackArgs"];
                }

                if (!string.IsNullOrEmpty(Request.QueryString["mutilFlag"]))
                {
                    hidMutilSelectFlag.Value = Request.QueryString["mutilFlag"];
                }

                if (!string.IsNullOrEmpty(Request.QueryString["showColor"]))
                {
                    hidShowColorCol.Value = Request.QueryString["showColor"];
                }

                if (!string.IsNullOrEmpty(Request.QueryString["returnRowData"]))
                {
                    hidReturnRowData.Value = Request.QueryString["returnRowData"];
                }
                if (!string.IsNullOrEmpty(Request.QueryString["MasterSel"]))
                {
                    this.ViewState["MasterSel"] = Request.QueryString["MasterSel"];
                }
            }
            TreeBindData();
        }

        // These are parsed on every request from the text boxes, whose values persist across
        // postbacks. Enum.Parse is case-sensitive here and throws if the text is empty or names no
        // member, so callers must pass a valid PageName and UCBaseType, or pass SupFlag.
        PageType pageType = (PageType)Enum.Parse(typeof(PageType), txtPageName.Text.Trim(), false);
        UCType ucType = (UCType)Enum.Parse(typeof(UCType), txtUCType.Text.Trim(), false);

        switch (ucType)
        {
            case UCType.Supplier:
                this.Page.Title = "请选择供应商";

                // The add-supplier button appears only for the BasItem page when the trade type is
                // "0".
                if (pageType == PageType.BasItem && GVar.TradeType.Trim() == "0")
                {
                    btnInsert.Visible = true;
                    btnInsert.Attributes.Add("onclick", "OpenInsertWindow2('" + Settings.Path + "/ProCode/Pur/SupplierInputWithOtherInfo.aspx?menuId=2102&ComPage=1&item_no=&supFlag=S&type=1&Refreshid=" + hidQuery.ClientID + "&gvCount=',740,550);return false;");
                }
                txtQuery.Attributes.Add("title", "请输入供应商编码/助记码/名称进行查询");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 供应商树型树绑定
    /// </summary>
    private void TreeBindData()
    {
        TVItemType.Nodes.Clear();
        // The root has an empty value, so selecting it sends an empty class number to GetBaseCode.
        TreeNode topNode = new TreeNode("所有区域", "");
        topNode.Expanded = true;
        TVItemType.Nodes.Add(topNode);
        BindTreeByClass(topNode);
        // The root is selected unless the request names an item_no. With no node selected, the
        // grid also gets an empty class number.
        if (string.IsNullOrEmpty(Request.QueryString["item_no"]) || IsPostBack)
        {
            TVItemType.Nodes[0].Select();
        }
        gvItemList.DataTableBing();

    }

    //选择第一个叶子节点
    private void SelectFirstTreeNode(TreeNode treeNode)
    {
        // Only the first child at each level is visited. A child with children is expanded and
        // searched; a child without children is selected. For root with children A and B, where A
        // holds A1 and A2, A is expanded and A1 is selected.
        int i = 0;
        foreach (TreeNode node in treeNode.ChildNodes)
        {
            if (i == 0)
            {
                if (node.ChildNodes.Count > 0)
                {
                    node.Expanded = true;
                    SelectFirstTreeNode(node);
                }
                else
                {
                    node.Select();
                    break;
                }
            }
            i++;
        }
    }

    private void BindTreeByClass(TreeNode TopNode)
    {
        // Builds one flat level under the root. Each class shows as "[no]name" and uses the
        // trimmed number as its value. For example, number "01 " and name "Local" give text
        // "[01]Local" and value "01".
        DataTable dt = _objSupClsBll.Select("S");
        TreeNode childNode;
        foreach (DataRow dr in dt.Rows)
        {
            childNode = new TreeNode();
            childNode.Text = "[" + dr["supcust_clsno"].ToString().Trim() + "]" + dr["supcust_clsname"].ToString();
            childNode.Value = dr["supcust_clsno"].ToString().Trim();
            childNode.Expanded = true;
            TopNode.ChildNodes.Add(childNode);
        }
    }


    protected void gvItemList_Bind()
    {
        DataBindGridView();
    }

    /// <summary>
    /// 名称:DataBindGridView
    /// 功能:绑定供应商数据
    /// </summary>
    public void DataBindGridView()
    {
        // Paging and sort state is read from the grid, filled by GetBaseCode, and then written
        // back to the grid.
        PagingBase pagingModel = ColumnsSetting.GetPagingModel(gvItemList);
        string strClassNo = "";
        if (TVItemType.SelectedNode != null)
        {
            strClassNo = TVItemType.SelectedNode.Value.Trim();
        }

        string queryStr = "";
        if (txtQuery.Text.Trim() != "")
        {
            queryStr = txtQuery.Text.Trim();
        }

        UCType type = (UCType)Enum.Parse(typeof(UCType), txtUCType.Text.Trim(), false);
        PageType pageType = (PageType)Enum.Parse(typeof(PageType), txtPageName.Text.Trim(), false);

        string BranchNo = GVar.LoginBranchNo;
        string operId = GVar.OperId;
        string trade_type = GVar.TradeType;
        // An area operator logged in at branch 0000 queries with the area number and trade type
        // "99". The dictionary below still carries the original login values.
        if (BranchNo == "0000" && GVar.IsAreaOper)
        {
            BranchNo = GVar.CBranchAearNo;
            trade_type = "99";
        }
        Dictionary<string, string> dics = new Dictionary<string, string>();
        // Dictionary.Add throws on a duplicate key, so the grant conditions must not already
        // contain any of the keys added next.
        GetDataGrantConditions(ref dics);
        dics.Add("LoginBranchNo", GVar.LoginBranchNo);
        dics.Add("OperId", GVar.OperId);
        dics.Add("IsAreaOper", GVar.IsAreaOper.ToString());
        dics.Add("IsBranchLeague", GVar.IsBranchLeague.ToString());
        dics.Add("BranchHeader", GVar.BranchHeader);
        dics.Add("TradeType", GVar.TradeType);
        UCCommonBLL.GetBaseCode(type, pageType, BranchNo, txtItemNO.Text, hidflg.Text, txtQuery.Text.Trim(), operId, trade_type, pagingModel, strClassNo, dics);
        ColumnsSetting.SetPagingModel(pagingModel, gvItemList);
    }

    protected void TVItemType_SelectedNodeChanged(object sender, EventArgs e)
    {
        gvItemList.DataTableBing();
    }

    protected void TVItemType_OnTreeNodePopulate(object sender, TreeNodeEventArgs e)
    {
    }


    protected void hidQuery_Click(object sender, EventArgs e)
    {
        // Marks that an explicit search ran. The text box keeps "Y" on later postbacks, and the
        // value is passed to GetBaseCode each time.
        hidflg.Text = "Y";
        gvItemList.DataTableBing();
    }

    protected void gvItemList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Sorting and paging bind again directly from the grid's current paging state.
        DataBindGridView();
    }

    protected void gvItemList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        DataBindGridView();
    }

    //点击供应商的时候把供应商名称和供应商编号内容返回并关闭弹出窗口
    protected void gvItemList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {

            UCType ucType = (UCType)Enum.Parse(typeof(UCType), txtUCType.Text.Trim(), false);

            String strClientScript = " ";
            // SupFlag mode calls a named function on the opener instead of writing into the
            // opener's fields.
            if (Request.QueryString["SupFlag"] != null)
            {
                // returnVal is the code in cell 1 with &nbsp; removed, so an empty cell yields an
                // empty string. The callback name is JSON-quoted. callbackArgs is passed raw only
                // when it is non-blank and consists of word characters, spaces, commas, dots,
                // quotes and hyphens; for example, 1,'a' passes but f() becomes null. The dialog
                // closes only when the code is not blank.
                e.Row.Attributes.Add("onclick",
                       "try{var returnVal='" + e.Row.Cells[1].Text.Trim().Replace("&nbsp;", "") + "';" +

                       @"if (typeof Doc.parentModalDialog()[" + HttpUtility.JavaScriptStringEncode(this.hidCallback.Value, true) + @"] === 'function') Doc.parentModalDialog()[" + HttpUtility.JavaScriptStringEncode(this.hidCallback.Value, true) + "](" + (this.hidCallbackArgs.Value.Trim() != "" && System.Text.RegularExpressions.Regex.IsMatch(this.hidCallbackArgs.Value, @"^[\w\s,.'""-]*$") ? this.hidCallbackArgs.Value : "null") + @",returnVal);" +
                       "if(trim(returnVal)!='')parent.close();}catch(e){}");
            }
            else
            {
                // Field mode wraps the whole script in a check that the code is non-empty. The
                // block opens here and is closed after the close call.
                strClientScript = strClientScript + " if('" + e.Row.Cells[1].Text.Replace("&nbsp;", "") + "'!='') ";
                strClientScript = strClientScript + " {";
                strClientScript = strClientScript + "   Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtNO"]) + "').value='" + e.Row.Cells[1].Text.Trim() + "';";
                if (Request.QueryString["txtShow"] != null && Request.QueryString["txtShow"].ToString().Trim() != "")
                {
                    // txtName must be present in the query string in this mode, because ToString
                    // on a missing value throws. When txtName is non-empty, txtShow gets
                    // "[code]name"; otherwise it gets just the code.
                    if (Request.QueryString["txtName"].ToString().Trim() != "")
                    {
                        strClientScript = strClientScript + @"var retStr='[" + e.Row.Cells[1].Text.Trim() + "]'; ";
                        strClientScript = strClientScript + @"try{ retStr+='" + e.Row.Cells[2].Text.Trim() + "';} catch(e){}";
                    }
                    else
                    {
                        strClientScript = strClientScript + @"var retStr='" + e.Row.Cells[1].Text.Trim() + "'; ";
                    }
                    strClientScript = strClientScript + @"Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtShow"]) + "').value=retStr; ";
                }
                if (Request.QueryString["txtName"].ToString().Trim() != "")
                {
                    strClientScript = strClientScript + "   try{Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtName"]) + "').value='" + e.Row.Cells[2].Text.Trim() + "';}catch(e){}";
                }

                string pageType;
                if ((Request.QueryString["HidButtonID"] ?? "").Trim() != "")
                {
                    pageType = txtPageName.Text.ToString().Trim();
                    var tempPageList = new List<string>() { "BasItem", "SupplierByItemApp" };
                    // For these two pages the opener's button is clicked before closing. For other
                    // pages the click is wrapped in a function passed to parent.close.
                    if (tempPageList.Contains(pageType))
                    {
                        strClientScript += " try{ {Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["HidButtonID"]) + "').click()}; parent.close();}catch(e){}";
                    }
                    else
                    {
                        strClientScript = strClientScript + "parent.close(function(){Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["HidButtonID"]) + "').click()});";
                    }
                }
                else
                {
                    // Without HidButtonID the dialog just closes after filling the opener's
                    // fields.
                    strClientScript += "parent.close();";
                }
                strClientScript = strClientScript + " }";
                e.Row.Attributes.Add("onclick", strClientScript);
                e.Row.Cells[0].HorizontalAlign = HorizontalAlign.Center;
            }
        }
    }
}
