/*
 * Runs a category picker popup: a tree of item classes filters a paged grid of classes, narrowed
 * further by a keyword. On the first request Page_Load copies PageName, UCBaseType and ItemNo into
 * text boxes so they survive postbacks, then TreeBindData builds the root and first level and
 * binds the grid; deeper levels load only when a node is expanded, through
 * TVItemType_OnTreeNodePopulate. An IsWorder query key switches the tree to big classes with no
 * child loading and the grid to SelectWOrder. Clicking a row copies the class number and name into
 * parent-dialog fields named in the query string, can click a parent button, and closes the popup.
 */
using System;
using System.Data;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.Common;
using System.Web.UI.WebControls;

public partial class CommonPage_ItemClsSelect : BasePage
{
    BDItemClsBll bdItemClsBll = new BDItemClsBll();
    BDItemBrandBll bdItemBrandBll = new BDItemBrandBll();
    BDSupcustInfoBll dbSupcustInfoBll = new BDSupcustInfoBll();
    BDBaseCodeBll bdBaseCodeBll = new BDBaseCodeBll();
    BDItemInfoBll bdItemInfoBll = new BDItemInfoBll();
    bool IsWorder = false; 
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.gvItemList.Attributes.Add("style", "width:500px;word-break:keep-all;word-wrap:normal;white-space:nowrap;text-overflow:clip;");
            // Pressing Enter in the query box clicks the hidden query button, which posts back and
            // rebinds the grid.
            txtQuery.Attributes.Add("onkeydown", "if (event.keyCode == 13){ document.getElementById('" + hidQuery.ClientID + "').click(); }");
            if (Request.QueryString["HidButtonID"] != null && Request.QueryString["HidButtonID"].ToString() != "")
            {
                // OK clicks the parent's hidden button named by HidButtonID, ignores any error,
                // closes the popup, and returns false so no postback follows.
                btnOK1.Attributes.Add("onclick", " try{ Doc.parentModalDialog().document.getElementById('" + System.Web.HttpUtility.JavaScriptStringEncode(Request.QueryString["HidButtonID"]) + "').click();}catch(e){} parent.close();return false; ");
            }
            // These text boxes carry the options across postbacks; the code below parses them on
            // every request.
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
            if (Request.QueryString["IsWorder"] != null)
            {
                IsWorder = true;
            }
            TreeBindData();
        }


        // Enum.Parse throws on empty text or an unknown name, so PageName and UCBaseType must hold
        // valid member names on every request.
        PageType pageName = (PageType)Enum.Parse(typeof(PageType), txtPageName.Text.Trim());
        UCType ucBaseType = (UCType)Enum.Parse(typeof(UCType), txtUCType.Text.Trim());
        switch (ucBaseType)
        {
            case UCType.ItemClass:
                {
                    this.Page.Title = "请选择商品类别";
                    // The insert button is shown only for the item-class picker on a BasicData
                    // page with TradeType "0"; it opens the class editor with hidQuery's client id
                    // as Refreshid.
                    if (pageName == PageType.BasicData && GVar.TradeType.Trim() == "0")
                    {
                        this.btnInsert.Visible = true;
                        this.btnInsert.Attributes.Add("onclick", "OpenInsertWindow2('"
                            + Settings.Path + "/ProCode/Bas/ItemClass.aspx?ComPage=1&menuId=1303&Refreshid=" + hidQuery.ClientID + "',740,550);return false;");
                    }
                    break;
                }
        }


        // IsWorder hides the insert button whatever the switch above decided.
        if (Request.QueryString["IsWorder"] != null)
            this.btnInsert.Visible = false;
    }

    private void TreeBindData()
    {
        //树形
        TVItemType.Nodes.Clear();
        // The root's value is "", so selecting it passes an empty SelectedValue to the grid query.
        TreeNode topNode = new TreeNode("所有类别", "");
        topNode.Expanded = true;
        TVItemType.Nodes.Add(topNode);
        BindTreeByClass(topNode);

        // The root is selected unless an item_no was passed on the first request.
        if (string.IsNullOrEmpty(Request.QueryString["item_no"]) || IsPostBack)
        {
            //是否选中所有类别
            TVItemType.Nodes[0].Select();
        }

        gvItemList.DataTableBing();
    }

    protected void ddlTreeSelect_SelectedIndexChanged(object sender, EventArgs e)
    {
        TreeBindData();
    }

    private void SelectFirstTreeNode(TreeNode treeNode)
    {
        int i = 0;

        foreach (TreeNode childTreeNode in treeNode.ChildNodes)
        {
            if (i == 0)
            {
                if (childTreeNode.ChildNodes.Count > 0)
                {
                    childTreeNode.Expanded = true;
                    SelectFirstTreeNode(childTreeNode);
                }
                else
                {
                    childTreeNode.Select();
                    break;
                }
            }

            i++;
        }
    }

    protected void On_TreeNodePopulate(object sender, TreeNodeEventArgs e)
    {
    }

    private void BindTreeByClass(TreeNode TopNode)
    {
        DataTable dt = new DataTable();

        // IsWorder loads the big classes; otherwise the top level (parent "") is loaded, limited
        // by the data-grant string.
        if (Request.QueryString["IsWorder"] != null)
        {
            dt = bdItemClsBll.SelectBigItemCls();
        }
        else
        {
            dt = bdItemClsBll.SelectByParentNo("", getItemClsDataGrant());
        }

        // A null table leaves the tree with only the root node.
        if (dt == null)
        {
            return;
        }
        
        TreeNode tn;
        foreach (DataRow dr in dt.Rows)
        {
            tn = new TreeNode();
            // Node text looks like "[01]Food" and the value is the trimmed class number "01".
            tn.Text = "[" + dr["Item_clsno"].ToString().Trim() + "]" + dr["Item_clsname"].ToString();
            tn.Value = dr["Item_clsno"].ToString().Trim();
            tn.Expanded = false;
            // Nodes whose has_child is "1" populate on demand, so their children are fetched only
            // when TVItemType_OnTreeNodePopulate fires on expand.
            if (dr["has_child"].ToString().Trim() == "1")
            {
                tn.SelectAction = TreeNodeSelectAction.SelectExpand;
                tn.PopulateOnDemand = true;
            }
            TopNode.ChildNodes.Add(tn);
        }
    }

    private void TreeBindChildDataByClass(TreeNode tn)
    {
        // Loads one level under the expanded node; each child with has_child "1" is again set to
        // populate on demand, so the tree grows one level per expand.
        DataTable dt = bdItemClsBll.SelectByParentNo(tn.Value, getItemClsDataGrant());
        TreeNode tn1;
        foreach (DataRow dr1 in dt.Rows)
        {
            tn1 = new TreeNode();
            tn1.Text = "[" + dr1["Item_clsno"].ToString().Trim() + "]" + dr1["Item_clsname"].ToString().Trim();
            tn1.Value = dr1["Item_clsno"].ToString().Trim();
            if (dr1["has_child"].ToString().Trim() == "1")
            {
                tn1.SelectAction = TreeNodeSelectAction.SelectExpand;
                tn1.PopulateOnDemand = true;
            }
            tn.ChildNodes.Add(tn1);
        }
    }

    protected void gvItemList_Bind()
    {
        DataBindGridView();
    }

    /// <summary>
    /// Returns an empty grant string when TradeType is "1", the page is BasicData and DataGrantType
    /// is "1"; otherwise it returns the session's class data grant.
    /// </summary>
    private string getItemClsDataGrant()
    {
        PageType pageName = 
            (PageType)Enum.Parse(typeof(PageType), txtPageName.Text.Trim());

        if (GVar.TradeType == "1" && pageName == PageType.BasicData 
            && GVar.DataGrantType == "1")
            return "";
        else
            return GVar.ItemClsDataGrant;
    }

    public void DataBindGridView()
    {
        // The paging model goes out to the class query and comes back through SetPagingModel,
        // filtered by the selected tree value and the keyword.
        PagingBase pmDataModel = ColumnsSetting.GetPagingModel(gvItemList);

        if (Request.QueryString["IsWorder"] != null)
        {
            bdItemClsBll.SelectWOrder(TVItemType.SelectedValue, this.txtQuery.Text.Trim(), pmDataModel);
        }
        else
        {
            bdItemClsBll.Select(TVItemType.SelectedValue, this.txtQuery.Text.Trim(),
               pmDataModel, getItemClsDataGrant());
        }


        ColumnsSetting.SetPagingModel(pmDataModel, gvItemList);
    }

    protected void TVItemType_SelectedNodeChanged(object sender, EventArgs e)
    {
        gvItemList.CurrentPageIndex = 0;
        gvItemList.DataTableBing();
    }

    protected void TVItemType_OnTreeNodePopulate(object sender, TreeNodeEventArgs e)
    {
        // IsWorder trees have no deeper levels to load.
        if (Request.QueryString["IsWorder"] != null)
        {
            return;
        }

        TreeBindChildDataByClass(e.Node);
    }

    protected void hidQuery_OnClick(object sender, EventArgs e)
    {
        gvItemList.DataTableBing();
    }

    protected void gvItemList_Sorting(object sender, GridViewSortEventArgs e)
    {
        DataBindGridView();
    }

    protected void gvItemList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        DataBindGridView();
    }

    protected void gvItemList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            UCType UCtype = (UCType)Enum.Parse(typeof(UCType), txtUCType.Text.Trim());

            string script = " ";
            // The whole script is wrapped in a check so a row whose number cell is blank once
            // "&nbsp;" is removed does nothing when clicked.
            script = script + " if('" + e.Row.Cells[1].Text.Replace("&nbsp;","") + "'!='') ";
            script += " {";
            // The class number goes into the parent element named by txtNO.
            script = script + "   Doc.parentModalDialog().document.getElementById('" + System.Web.HttpUtility.JavaScriptStringEncode(Request.QueryString["txtNO"]) + "').value='" + e.Row.Cells[1].Text.Trim() + "';";
            // The txtShow field gets "[no]name" when txtName is given and just the number
            // otherwise; txtName is read without a null check, so the page expects it in the query
            // string.
            if (Request.QueryString["txtShow"] != null && Request.QueryString["txtShow"].ToString().Trim() != "")
            {
                if (Request.QueryString["txtName"].ToString().Trim() != "")
                {
                    script = script + "var retStr='[" + e.Row.Cells[1].Text.Trim() + "]'; ";
                    script = script + "try{ retStr+='" + e.Row.Cells[2].Text.Trim() + "';} catch(e){}";
                }
                else
                {
                    script = script + "var retStr='" + e.Row.Cells[1].Text.Trim() + "'; ";
                }
                script = script + "Doc.parentModalDialog().document.getElementById('" + System.Web.HttpUtility.JavaScriptStringEncode(Request.QueryString["txtShow"]) + "').value=retStr; ";
            }
            if (Request.QueryString["txtName"].ToString().Trim() != "")
            {
                // The name field is filled and focused; errors are ignored.
                script = script + "   try{Doc.parentModalDialog().document.getElementById('" + System.Web.HttpUtility.JavaScriptStringEncode(Request.QueryString["txtName"]) + "').value='" + e.Row.Cells[2].Text.Trim() + "';Doc.parentModalDialog().document.getElementById('" + System.Web.HttpUtility.JavaScriptStringEncode(Request.QueryString["txtName"]) + "').focus();}catch(e){}";
            }
            if (Request.QueryString["HidButtonID"] != null && Request.QueryString["HidButtonID"].ToString().Trim() != "")
            {
                script = script + " try{ Doc.parentModalDialog().document.getElementById('" + System.Web.HttpUtility.JavaScriptStringEncode(Request.QueryString["HidButtonID"]) + "').click();}catch(e){}";
            }
            // Request.QueryString ignores case, so this matches the same IsWorder key; the number
            // and name are also written to fixed parent element ids.
            if (Request.QueryString["IsWOrder"] != null && Request.QueryString["IsWOrder"].ToString().Trim() != "")
            {
                script = script + "   Doc.parentModalDialog().document.getElementById('ctl00_MPContent_txtClsNO').value='" + e.Row.Cells[1].Text.Trim() + "';";
                script = script + "   Doc.parentModalDialog().document.getElementById('ctl00_MPContent_txtClsName').value='" + e.Row.Cells[2].Text.Trim() + "';";

            }
            // Closing happens inside the non-blank check, so only rows with a class number close
            // the popup.
            script += "parent.close();";
            script += " }";
            e.Row.Attributes.Add("onclick", script);
            e.Row.Cells[0].HorizontalAlign = HorizontalAlign.Center;
        }
    }

    protected void hidQuery_Click(object sender, EventArgs e)
    {
        // Sets the hidflg box to "Y" before rebinding.
        hidflg.Text = "Y";
        this.DataBindGridView();
    }
}
