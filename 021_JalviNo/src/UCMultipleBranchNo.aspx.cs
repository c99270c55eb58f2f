/*
 * Serves a branch and warehouse picker dialog. On first load, query-string settings are copied
 * into server text boxes so later postbacks can read them. A tree of branch areas is built from
 * _bab, and gvBaseCode lists branches filtered by the selected node, the search box and the picker
 * type through SetDataList. Every data row gets a browser onclick script that writes the chosen
 * code and name into the parent dialog's fields and closes the dialog. CheckCustomIsBranch is
 * registered with AjaxPro so that script can call the server.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.Common;

public partial class CommonPage_UCMultipleBranchNo : BasePage
{
    private SYSRoleDal _objRoleDal = new SYSRoleDal();

    /// <summary>
    /// Branch-area business object used by the tree builders. Each of its calls here asks for up to
    /// 10000 rows in one page.
    /// </summary>
    private BDBranchAreaBll _bab = new BDBranchAreaBll();
	/// <summary>
	/// Registration runs on every request, postbacks included, so the AjaxPro proxy used by the row
	/// scripts is present after any rebind.
	/// </summary>
	protected void Page_Load(object sender, EventArgs e)
	{
		AjaxPro.Utility.RegisterTypeForAjax(typeof(CommonPage_UCMultipleBranchNo), this.Page);
        if (!IsPostBack)
        {
            // Keeps grid cells on one line so long codes and names do not wrap.
            gvBaseCode.Attributes.Add("style", "word-break:keep-all;word-wrap:normal;white-space:nowrap;text-overflow:clip;");

            // 初始化默认隐藏
            ckbNoStockHouse.Visible = false;

            // 页面名称，需要该页面名称发 query
            if (Request.QueryString["PageName"] != null)
            {
                // Copying the value into a server text box keeps it available on postbacks, when
                // handlers read txtPageName instead of the query string.
                txtPageName.Text = Request.QueryString["PageName"].ToString();
            }
            //选择主档类型：机构 ，仓库 
            if (Request.QueryString["UCBaseType"] != null)
            {
                // txtUCType is later parsed case-sensitively with Enum.Parse in SetDataList and
                // gvBaseCode_RowDataBound. An empty or unknown value makes those parses throw.
                txtUCType.Text = Request.QueryString["UCBaseType"].ToString();
            }
            //商品编码
            if (Request.QueryString["ItemNo"] != null)
            {
                txtItemNO.Text = Request.QueryString["ItemNo"].ToString();
            }
            //机构类型
            if (Request.QueryString["BranchCls"] != null)
            {
                // The branch class is also stored in a text box because
                // ckbNoStockHouse_CheckedChanged rewrites it and SetDataList reads it on later
                // requests.
                txtBranchCls.Text = Request.QueryString["BranchCls"].ToString();
            }

            if (!string.IsNullOrEmpty(txtBranchCls.Text))
            {
                // When the caller asks for All, the filter is narrowed to NoStockHouse and the
                // checkbox is shown so the user can widen it again. Any other value is kept and
                // the checkbox stays hidden.
                if ((BranchCls)Enum.Parse(typeof(BranchCls), txtBranchCls.Text) == BranchCls.All)
                {
                    ckbNoStockHouse.Visible = true;
                    ckbNoStockHouse.Enabled = true;
                    txtBranchCls.Text = BranchCls.NoStockHouse.ToString();
                }
            }
            

            // The grid is bound before TreeBindData runs, so this first list is not filtered by
            // any node that the tree build adds.
            SetDate();


            // Builds only the root and the top-level areas. Deeper levels are fetched when a node
            // is expanded.
            TreeBindData("");
        }
        // 页面标题
        Page.Title = "仓库/机构选择";

        // 设置控件的提示信息
        txtQuery.Attributes.Add("title", "请输入编码/名称进行查询");
	}

    /// <summary>
    /// 递归选中第一个节点
    /// </summary>
    /// <param name="treeNode"></param>
    private void SelectFirstTreeNode(TreeNode treeNode)
    {
        // Only the first child at each level is examined, because i is no longer 0 for later
        // siblings. If that child has children, it is expanded and searched recursively; otherwise
        // it is selected and the loop stops. Example: root → A(A1, A2) expands A and selects A1.
        int i = 0;
        foreach (TreeNode tn in treeNode.ChildNodes)
        {
            if (i == 0)
            {
                
                if (tn.ChildNodes.Count > 0)
                {
                    tn.Expanded = true;
                    SelectFirstTreeNode(tn);
                }
                else
                {
                    tn.Select();
                    break;
                }
            }
            i++;
        }

    }
    private void BindTreeByClass(TreeNode TopNode)
    {
        // Every row becomes a direct, expanded child of TopNode, labelled "[code]name" with the
        // trimmed code as its value. No parent column is consulted.
        DataTable dt = UCBranchNoBLL.GetBranchArea();
        foreach (DataRow dr in dt.Rows)
        {
            TreeNode tn = new TreeNode();
            tn.Text ="["+ dr["branch_clsno"].ToString().Trim()+"]"+dr["branch_clsname"].ToString();
            tn.Value = dr["branch_clsno"].ToString().Trim();
            tn.Expanded = true;
            TopNode.ChildNodes.Add(tn);
        }
    }

    /// <summary>
    /// 树状图选择事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void TVItemType_SelectedNodeChanged(object sender, EventArgs e)
    {
        // The page index is reset to 0 so a new filter never leaves the grid on a page beyond the
        // new result count.
        hidParentCls.Text = TVItemType.SelectedNode.Value;
        gvBaseCode.CurrentPageIndex = 0;
        gvBaseCode.DataTableBing();
    }

    /// <summary>
    ///  获取操作人员的角色
    /// </summary>
    /// <param name="OperID"></param>
    /// <returns></returns>
    public string GetRoleIDByOperID(string OperID)
    {
        

        return UCBranchNoBLL.GetRoleIDByOperID(OperID);

    }

	/// <summary>
	/// 树的帮定方法
	/// </summary>
	/// <param name="selNode">要设置为选中状态的节点</param>
	private void TreeBindData(string selNode)
	{
        // Removes the single root this method adds, so repeated calls do not stack roots.
        if (this.TVItemType.Nodes.Count > 0)
        {
            TVItemType.Nodes.RemoveAt(0);
        }

        string _branch_no = ""; //机构编号
        string _OperId = GVar.OperId;
        string _roleId = this.GetRoleIDByOperID(_OperId);

        // Only role "05" limits the lookup to GVar.CBranchAearNo. Every other role passes an empty
        // branch number.
        if (_roleId == "05")
        {
            _branch_no = GVar.CBranchAearNo;
        }

        PagingBase pageModel = ColumnsSetting.GetPagingModel(this.gvBaseCode);
        // The grid's paging model is reused with its page size raised to 10000, so all areas come
        // back in one page. Areas past that count would not appear.
        pageModel.PageSize = 10000;
        PagingBase pd = _bab.GetBranchByID(_branch_no, "", pageModel);
        DataTable dt = pd.ResultDt;

        // The root's empty value means that selecting it gives SetDataList an empty parent-class
        // filter, the same as having no selection.
        TreeNode tnStore = new TreeNode("所有区域", "");
        tnStore.Expanded = true;

        foreach (DataRow dr in dt.Rows)
        {
            TreeNode tn = new TreeNode();
            // Only rows with an empty branch_cls_parent become top-level nodes. Rows with
            // has_child "1" get PopulateOnDemand, so TVItemType_OnTreeNodePopulate fetches their
            // children on expand.
            if (dr["branch_cls_parent"].ToString().Trim().Equals(""))
            {
                tn.Text = "[" + dr["branch_clsno"].ToString().Trim() + "]" + dr["branch_clsname"].ToString().Trim();
                tn.Value = dr["branch_clsno"].ToString().Trim();
                tn.Expanded = false;

                if (dr["has_child"].ToString().Trim() == "1")
                {
                    tn.SelectAction = TreeNodeSelectAction.SelectExpand;
                    tn.PopulateOnDemand = true;
                }

                tnStore.ChildNodes.Add(tn);
            }
        }
        this.TVItemType.Nodes.Add(tnStore);

    }


    /// <summary>
    /// Recursively builds the whole subtree under fnode. Each call queries _bab with fnode.Value,
    /// adds the rows whose parent equals it, and marks the node matching selNode as selected. A
    /// node is expanded when selNode starts with its value and that value is at most 12 characters.
    /// Example: selNode "0102" expands "01" and "0102".
    /// </summary>
    private void AddChilNode(TreeNode fnode, DataTable dt,bool hasSel, string selNode)
    {
        PagingBase pageModel = ColumnsSetting.GetPagingModel(this.gvBaseCode);
        pageModel.PageSize = 10000;
        PagingBase pd = _bab.GetBranchByID(fnode.Value, fnode.Value, pageModel);
        dt = pd.ResultDt;

        foreach (DataRow dr in dt.Rows)
        {
            if (fnode.Value.Equals(dr["branch_cls_parent"].ToString().Trim()))
            {
                TreeNode tn = new TreeNode();
                tn.Text = "[" + dr["branch_clsno"].ToString().Trim() + "]" + dr["branch_clsname"].ToString().Trim();
                tn.Value = dr["branch_clsno"].ToString().Trim();
                if (dr["branch_clsno"].ToString().Trim().Equals(selNode))
                {
                    tn.Selected = true;
                }

                // Children are filled before the node is attached, so each call issues one more
                // query per descendant.
                AddChilNode(tn, dt, false, selNode);
                fnode.ChildNodes.Add(tn);
                tn.Expanded = false;
                if (selNode.Trim() != string.Empty && selNode.StartsWith(tn.Value.Trim()) && tn.Value.Trim().Length <= 12)
                {
                        tn.Expanded = true;
                }
            }
        }
    }

    /// <summary>
    /// 树状添加子节点(按需加载)
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void TVItemType_OnTreeNodePopulate(object sender, TreeNodeEventArgs e)
    {
        //打开子节点
        TreeBindChildData(e.Node);
    }

    private void TreeBindChildData(TreeNode fnode)
    {
        // 如果有childs
        fnode.ChildNodes.Clear();

        PagingBase pageModel = ColumnsSetting.GetPagingModel(this.gvBaseCode);
        pageModel.PageSize = 10000;
        PagingBase pd = _bab.GetBranchByID(fnode.Value, fnode.Value, pageModel);
        DataTable dt = pd.ResultDt;

        foreach (DataRow dr in dt.Rows)
        {
            // The query may return rows beyond direct children, so only rows whose
            // branch_cls_parent equals fnode.Value are added.
            if (fnode.Value.Equals(dr["branch_cls_parent"].ToString().Trim()))
            {
                TreeNode tn = new TreeNode();
                tn.Text = "[" + dr["branch_clsno"].ToString().Trim() + "]" + dr["branch_clsname"].ToString().Trim();
                tn.Value = dr["branch_clsno"].ToString().Trim();
                tn.Expanded = false;
                if (dr["has_child"].ToString().Trim() == "1")
                {
                    tn.SelectAction = TreeNodeSelectAction.SelectExpand;
                    tn.PopulateOnDemand = true;
                }
                fnode.ChildNodes.Add(tn);
            }
        }
    }

    /// <summary>
    /// 检查是否供应商是否为机构的配送客户（客户配送关系）
    /// </summary>
    /// <param name="supcustNo">供应商编号</param>
    /// <param name="branchNo">机构编号</param>
    /// <returns>true-是; false-不是</returns>
    [AjaxPro.AjaxMethod]
    public string CheckCustomIsBranch(string supcustNo, string branchNo)
    {
        BDItemCombsplitBll bll = new BDItemCombsplitBll();
        string result = "0";
        result = bll.GetCheckCustomIsBranch(supcustNo, branchNo);
        // A null or empty result becomes "0". The row script treats "0" as "not this branch's
        // customer" and any other value as a match.
        result = string.IsNullOrEmpty(result) ? "0" : result;

        return result;
    }

	protected void gvBaseCode_RowDataBound(object sender, GridViewRowEventArgs e)
	{
		if (e.Row.RowType == DataControlRowType.DataRow)
		{
            // Parsed on every data row from txtUCType, case-sensitively. An empty or unknown type
            // throws here.
            UCType UCtype = (UCType)Enum.Parse(typeof(UCType), txtUCType.Text.Trim(), false);

            // The target element ids come from the query string and are JavaScript-string encoded
            // before going into the quoted getElementById arguments.
            string jsTxtNO = HttpUtility.JavaScriptStringEncode(Request.QueryString["txtNO"]);
            string jsTxtShow = HttpUtility.JavaScriptStringEncode(Request.QueryString["txtShow"]);
            string jsTxtName = HttpUtility.JavaScriptStringEncode(Request.QueryString["txtName"]);
            string jsHidButtonID = HttpUtility.JavaScriptStringEncode(Request.QueryString["HidButtonID"]);

            //选择行动作
            string pstrOnclick = " ";
            // Cell 1 holds the code and cell 2 the name. An empty cell renders as &nbsp;, which is
            // stripped here so a row with no code does nothing when clicked.
            pstrOnclick += " if('" + e.Row.Cells[1].Text.Replace("&nbsp;", "") + "'!='') ";
            pstrOnclick += " {";

            // The "Role" variant clicks the hidden button directly and then closes. Other pages
            // pass the click to parent.close as a callback, or simply close.
            if (SIString.TryStr(Request.QueryString["PageName"]).Trim() == "Role")
            {
                pstrOnclick += "Doc.parentModalDialog().document.getElementById('" + jsTxtNO + "').value='" + e.Row.Cells[1].Text.Trim() + "';";
                if (Request.QueryString["txtShow"] != null && Request.QueryString["txtShow"].ToString().Trim() != "")
                {
                    // The display field receives "[code]name", e.g. code 001 and name Main give
                    // "[001]Main".
                    pstrOnclick += "var retStr='[" + e.Row.Cells[1].Text.Trim() + "]'; ";
                    pstrOnclick += "try{ retStr+='" + e.Row.Cells[2].Text.Trim() + "';} catch(e){}";
                    pstrOnclick += "Doc.parentModalDialog().document.getElementById('" + jsTxtShow + "').value=retStr; ";
                }
                if (SIString.TryStr(Request.QueryString["txtName"]).Trim() != "")
                {
                    pstrOnclick += " try{Doc.parentModalDialog().document.getElementById('" + jsTxtName + "').value='" + e.Row.Cells[2].Text.Trim() + "';}catch(e){}";
                }
                // The hidden button is clicked only when a page name is set, is neither
                // "BranchArea" nor "NULL", and a HidButtonID was given.
                if (txtPageName.Text != "" && txtPageName.Text != "BranchArea" && txtPageName.Text != "NULL" && SIString.TryStr(Request.QueryString["HidButtonID"]).Trim() != "")
                {
                    pstrOnclick += " try{ Doc.parentModalDialog().document.getElementById('" + jsHidButtonID + "').click();}catch(e){};";
                }

                pstrOnclick += "parent.close();";
                pstrOnclick += " }";
            }
            else
            {
                pstrOnclick += "Doc.parentModalDialog().document.getElementById('" + jsTxtNO + "').value='" + e.Row.Cells[1].Text.Trim() + "';";
                if (Request.QueryString["txtShow"] != null && Request.QueryString["txtShow"].ToString().Trim() != "")
                {
                    pstrOnclick += "var retStr='[" + e.Row.Cells[1].Text.Trim() + "]'; ";
                    pstrOnclick += "try{ retStr+='" + e.Row.Cells[2].Text.Trim() + "';} catch(e){}";
                    pstrOnclick += "Doc.parentModalDialog().document.getElementById('" + jsTxtShow + "').value=retStr; ";
                }
                if (SIString.TryStr(Request.QueryString["txtName"]).Trim() != "")
                {
                    // The name target may be an input or another element, so the script sets value
                    // for inputs and innerText otherwise.
                    pstrOnclick += " try{var el=Doc.parentModalDialog().document.getElementById('" + jsTxtName + "');if(el.nodeName.toLowerCase() == 'input'){el.value='" + e.Row.Cells[2].Text.Trim() + "';}else{el.innerText='" + e.Row.Cells[2].Text.Trim() + "';}}catch(e){}";
                }
                if (txtPageName.Text != "" && txtPageName.Text != "BranchArea" && txtPageName.Text != "NULL")
                {
                    if (SIString.TryStr(Request.QueryString["HidButtonID"]).Trim() != "")
                    {
                        pstrOnclick += "parent.close(function(){Doc.parentModalDialog().document.getElementById('" + jsHidButtonID + "').click()});";
                    }
                    else
                    {
                        pstrOnclick += "parent.close();";
                    }
                }
                else
                {
                    pstrOnclick += "parent.close();";
                }

                // 供应商配送仓库选择时－－检查该供应商是否为当前仓库对应供应商
                string supCustType = string.Empty;
                // Only the first non-empty "/"-separated segment of adm_customer_type is used,
                // e.g. "2/1" gives "2".
                string customTypeValueStr = PubClass.GetSystemValue("adm_customer_type", string.Empty);
                if (!string.IsNullOrWhiteSpace(customTypeValueStr))
                {
                    string[] addr = customTypeValueStr.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                    supCustType = SIString.TryStr(addr[0]);
                }
                // The customer check is added only for BranchArea pickers used by an area operator
                // at login branch "0000" when that segment is "2". In the browser, it runs for
                // transaction types SS, SO and RI when a customer number is filled. It calls
                // CheckCustomIsBranch and, on "0", alerts and clears the code and name fields.
                if (UCtype == UCType.BranchArea && GVar.IsAreaOper && supCustType == "2" && GVar.LoginBranchNo == "0000")
                {
                    pstrOnclick += "var transNo = Doc.parentModalDialog().document.getElementById('ctl00_hidTransNO').value;";
                    pstrOnclick += "if(transNo == 'SS' || transNo == 'SO' || transNo == 'RI'){";
                    pstrOnclick += "  var supcustNo = trim(Doc.parentModalDialog().document.getElementById('ctl00_CPHSheetMaster_txtSupcustNo_txtNO').value);";
                    pstrOnclick += "if(supcustNo != ''){";
                    pstrOnclick += "  var result = CommonPage_UCMultipleBranchNo.CheckCustomIsBranch(supcustNo, '" + e.Row.Cells[1].Text.Replace("&nbsp;", "") + "').value;";
                    pstrOnclick += "if (result == '0') {";
                    pstrOnclick += "   alert('['+supcustNo+']不是[" + e.Row.Cells[1].Text.Replace("&nbsp;", "") + "]仓库所管理的客户！');";
                    pstrOnclick += "   Doc.parentModalDialog().document.getElementById('" + jsTxtNO + "').value='';";
                    pstrOnclick += "   Doc.parentModalDialog().document.getElementById('" + jsTxtName + "').value='';";
                    pstrOnclick += "}}} ";
                }
                pstrOnclick += " }";
            }

			e.Row.Attributes.Add("onclick", pstrOnclick);

			e.Row.Cells[0].HorizontalAlign = HorizontalAlign.Center;
		}
	}

	/// <summary>
	/// Parses the picker type and branch class, with an empty class meaning All, and takes the
	/// parent class from the selected tree node. It then dispatches to a UCBranchNoBLL lookup.
	/// Their return values are ignored, so results reach the grid only through pageModel.
	/// </summary>
	protected void SetDataList(PagingBase pageModel)
	{
        UCType UCtype = (UCType)Enum.Parse(typeof(UCType), txtUCType.Text.Trim(), false);
        BranchCls BranchClsType = txtBranchCls.Text.Trim() != "" ? (BranchCls)Enum.Parse(typeof(BranchCls), txtBranchCls.Text.Trim(), false) : BranchCls.All;
        string _branchNo = GVar.LoginBranchNo;
        string _OperId = GVar.OperId;
        string _TradeType = GVar.TradeType;

        string _ParentCls = "";
        if (TVItemType.SelectedNode != null)
        {
            _ParentCls = TVItemType.SelectedNode.Value.Trim();
        }

        // An area operator at branch "0000" is switched to GVar.CBranchAearNo with trade type "99"
        // before any lookup.
        if (_branchNo == "0000" && GVar.IsAreaOper)
        {
            _branchNo = GVar.CBranchAearNo;
            _TradeType = "99";
        }
        switch (UCtype)
        {
            case UCType.BranchArea:
            case UCType.StoreHouse:
            case UCType.UndistributedStore:
                // The mere presence of IsWOrder, whatever its value, selects GetWOrderBranchNo.
                // That call takes no parent class, so the tree selection does not filter this
                // list.
                if (Request.QueryString["IsWOrder"] != null)
                {
                    UCBranchNoBLL.GetWOrderBranchNo(UCtype, txtPageName.Text.Trim(), BranchClsType, _branchNo, txtItemNO.Text, hidflg.Text, txtQuery.Text.Trim(), _OperId, _TradeType, pageModel);
                }
                else
                {
                    UCBranchNoBLL.GetBranchNo(UCtype, txtPageName.Text.Trim(), BranchClsType, _branchNo, txtItemNO.Text, hidflg.Text, txtQuery.Text.Trim(), _OperId, _TradeType, pageModel, _ParentCls);
                }
                break;
            // Office uses the overload that takes neither the picker type nor the page name.
            case UCType.Office:
                UCBranchNoBLL.GetBranchNo(BranchClsType, _branchNo, txtItemNO.Text, hidflg.Text, txtQuery.Text.Trim(), _OperId, _TradeType, pageModel, _ParentCls);
                break;
            case UCType.UnOffice:
                // UnOffice at branch "0000" always uses AllStoreHouse, whatever txtBranchCls
                // holds. Picker types not listed in this switch run no lookup and leave pageModel
                // unchanged.
                if (_branchNo == "0000")
                {
                    BranchCls BranchClsType1 = (BranchCls)Enum.Parse(typeof(BranchCls), "AllStoreHouse", false);
                    UCBranchNoBLL.GetBranchNo(UCtype, txtPageName.Text.Trim(), BranchClsType1, _branchNo, txtItemNO.Text, hidflg.Text, txtQuery.Text.Trim(), _OperId, _TradeType, pageModel, _ParentCls);
                }
                else
                {
                    UCBranchNoBLL.GetBranchNo(UCtype, txtPageName.Text.Trim(), BranchClsType, _branchNo, txtItemNO.Text, hidflg.Text, txtQuery.Text.Trim(), _OperId, _TradeType, pageModel, _ParentCls);
                }
                break;
        }
	}
	/// <summary>
	/// Sorting and paging only rebind; no sort expression or page index is set here.
	/// </summary>
	protected void gvBaseCode_Sorting(object sender, GridViewSortEventArgs e)
	{
		this.SetDate();
	}

    protected void gvBaseCode_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        this.SetDate();
    }
    protected void hidQuery_Click(object sender, EventArgs e)
    {
        // "Y" is passed to the lookups along with the query text. Nothing here resets it, so later
        // bindings also pass "Y".
        hidflg.Text = "Y";
        this.SetDate();
    }

	protected void gvBaseCode_Bing()
	{
        // The model is read, filled by SetDataList, then written back. SetPagingModel must come
        // last so the grid sees the filled model.
        PagingBase pageModel = ColumnsSetting.GetPagingModel(this.gvBaseCode);
		this.SetDataList(pageModel);
        ColumnsSetting.SetPagingModel(pageModel, this.gvBaseCode);
		
	}

	public void SetDate()
	{
		// Rebinds gvBaseCode with the filters currently held in the page's controls.
		this.gvBaseCode.DataTableBing();
	}

    /// <summary>
    /// 是否包含无进出库功能的机构（门店以及非零售机构）
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ckbNoStockHouse_CheckedChanged(object sender, EventArgs e)
    {
        // Takes effect only while the box is enabled, which Page_Load sets when All was requested.
        // Checked narrows the filter to NoStockHouse, unchecked widens it to All. This handler
        // does not rebind the grid.
        if (ckbNoStockHouse.Enabled)
        {
            txtBranchCls.Text = ckbNoStockHouse.Checked ? BranchCls.NoStockHouse.ToString() : BranchCls.All.ToString();
        }
    }
}
