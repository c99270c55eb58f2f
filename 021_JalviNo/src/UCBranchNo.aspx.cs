/*
 * Serves a pop-up for choosing a branch or warehouse: a tree of branch areas narrows a paged grid
 * of branches, a query box searches it, and clicking a row writes the chosen code and name into
 * the dialog that opened the page. Query-string settings are copied into text boxes on the first
 * request and read from there afterwards. Top-level areas load at once, and deeper levels load on
 * demand when a node is expanded. SetDataList picks the UCBranchNoBLL query from the UC type,
 * branch class and login branch. CheckCustomIsBranch is exposed through AjaxPro so row scripts can
 * check a customer against the chosen warehouse.
 */
using System;
using System.Linq;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.BLL.Common;
using EVMETOR.ISHOP4.MODEL;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.DAL;

public class CommonPage_UCBranchNo : BasePage
{
    protected TextBox txtPageName;
    protected TextBox txtUCType;
    protected TextBox txtItemNO;
    protected TextBox hidflg;
    protected TextBox txtBranchCls;
    protected TextBox txtRoleId;
    protected TextBox hidParentCls;
    protected HtmlGenericControl divDetail;
    protected Label lblQuery;
    protected TextBox txtQuery;
    protected Button hidQuery;
    protected CheckBox ckbNoStockHouse;
    protected Button btnClose;
    protected TreeView TVItemType;
    protected EVMETOR.WebControl.GridViewEx gvBaseCode;

    SYSRoleDal _objRoleDal = new SYSRoleDal();

    /// <summary>
    /// _bab supplies the branch-area rows for every tree level through GetBranchByID.
    /// </summary>
    BDBranchAreaBll _bab = new BDBranchAreaBll();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration runs on every request, postbacks included, so the client proxy that the row
        // scripts use to call CheckCustomIsBranch is present on each render.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(CommonPage_UCBranchNo), this.Page);

        #region 初始化

        if (!IsPostBack)
        {
            this.gvBaseCode.Attributes.Add("style", "word-break:keep-all;word-wrap:normal;white-space:nowrap;text-overflow:clip;");
            // The no-warehouse checkbox stays hidden unless BranchCls is AllBranchExceptStore. In
            // that case it is shown and enabled, and the class text switches to W, which
            // ckbNoStockHouse_CheckedChanged later swaps back and forth.
            ckbNoStockHouse.Visible = false;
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
            if (Request.QueryString["BranchCls"] != null)
            {
                txtBranchCls.Text = Request.QueryString["BranchCls"].ToString();
            }

            if (!string.IsNullOrEmpty(txtBranchCls.Text))
            {
                // Enum.Parse throws when BranchCls is not a member name, so any non-empty value
                // passed must match one.
                BranchCls branchType = (BranchCls)Enum.Parse(typeof(BranchCls), txtBranchCls.Text);
                if (branchType == BranchCls.AllBranchExceptStore)
                {
                    ckbNoStockHouse.Visible = true;
                    ckbNoStockHouse.Enabled = true;
                    txtBranchCls.Text = BranchCls.W.ToString();
                }
            }

            SetDate();
            // The tree is built only on the first request; its nodes and selection then persist
            // across postbacks, and SetDataList reads the selected node.
            TreeBindData("");
        }
        #endregion
        this.Page.Title = "仓库/机构选择";
        txtQuery.Attributes.Add("title", "请输入编码/名称进行查询");
    }

    /// <summary>
    /// Walks down the first child of each level, expanding every parent on the way, and selects the
    /// first leaf it reaches. Under root → A → A1 (a leaf), A is expanded and A1 selected. Only the
    /// child with i == 0 is ever acted on.
    /// </summary>
    private void SelectFirstTreeNode(TreeNode treeNode)
    {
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

    /// <summary>
    /// 绑定分店区域树形
    /// </summary>
    /// <param name="TopNode">顶端节点</param>
    private void BindTreeByClass(TreeNode TopNode)
    {
        // Adds one expanded node per branch-area row directly under TopNode, labelled "[code]name"
        // with the trimmed code as its value. Rows are not nested by their parent here.
        DataTable dt = UCBranchNoBLL.GetBranchArea();
        TreeNode topNode;
        foreach (DataRow dr in dt.Rows)
        {
            topNode = new TreeNode();
            topNode.Text = "[" + dr["branch_clsno"].ToString().Trim() + "]" + dr["branch_clsname"].ToString();
            topNode.Value = dr["branch_clsno"].ToString().Trim();
            topNode.Expanded = true;
            TopNode.ChildNodes.Add(topNode);
        }
    }
    /// <summary>
    /// 树节点事件(改变选中节点触发)
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void TVItemType_SelectedNodeChanged(object sender, EventArgs e)
    {
        // The selected area's code is kept in hidParentCls and the grid rebinds. SetDataList takes
        // the area filter from TVItemType.SelectedNode, so selecting the root, whose value is
        // empty, passes an empty area.
        hidParentCls.Text = TVItemType.SelectedNode.Value;
        gvBaseCode.DataTableBing();        
    }

    /// <summary>
    /// 取得角色ID
    /// </summary>
    /// <returns></returns>
    public string GetRoleIDByOperID(string OperID)
    {
        return UCBranchNoBLL.GetRoleIDByOperID(OperID);
    }


    private void TreeBindData(string selNode)
    {
        // Removing the existing root first keeps a rebuild from adding a second root.
        if (TVItemType.Nodes.Count > 0)
            TVItemType.Nodes.RemoveAt(0);

        // Operators whose role ID is "05" only get areas under their own GVar.CBranchAearNo; for
        // everyone else the area number stays empty.
        string srhBranchAreaNo = "";
        string operID = GVar.OperId;

        // 得到当前登陆角色ID
        string str_RoleID = GetRoleIDByOperID(operID);
        //主管：只能刷到所属分店区域
        if (str_RoleID == "05")
        {
            srhBranchAreaNo = GVar.CBranchAearNo;
        }

        PagingBase page = ColumnsSetting.GetPagingModel(gvBaseCode);
        // The page size is raised to 10000 so one call returns all areas rather than one grid
        // page.
        page.PageSize=10000;

        PagingBase resultModel = _bab.GetBranchByID(srhBranchAreaNo, "", page);
        DataTable dtlist = resultModel.ResultDt;
        // All first-level areas hang under a single root whose value is empty.
        TreeNode top = new TreeNode("所有区域", "");
        top.Expanded = true;

        TreeNode tn;

        foreach (DataRow dr in dtlist.Rows)
        {
            tn = new TreeNode();
            // Only rows with an empty branch_cls_parent become first-level nodes. Nodes whose
            // has_child is "1" get their children later through TVItemType_OnTreeNodePopulate.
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
                top.ChildNodes.Add(tn);
            }
        }
        TVItemType.Nodes.Add(top);
    }

    /// <summary>
    /// 动态添加子节点
    /// </summary>
    /// <param name="node">节点</param>
    /// <param name="dt">数据源</param>
    /// <param name="hasSel">是否选中</param>
    /// <param name="selNode">待选中节点号</param>
    private void AddChilNode(TreeNode fnode, DataTable dt, bool hasSel, string selNode)
    {
        // Builds the whole subtree at once: each matching child queries its own children
        // recursively, which costs one GetBranchByID call per node. The dt argument is replaced by
        // that query's result, and a child whose code equals selNode is marked selected.
        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvBaseCode);
        pageModel.PageSize=10000; 
        PagingBase resultModel = _bab.GetBranchByID(fnode.Value, fnode.Value, pageModel);
        dt = resultModel.ResultDt;
        TreeNode tn;

        foreach (DataRow dr in dt.Rows)
        {
            if (fnode.Value.Equals(dr["branch_cls_parent"].ToString().Trim()))
            {
                tn = new TreeNode();
                tn.Text = "[" + dr["branch_clsno"].ToString().Trim() + "]" + dr["branch_clsname"].ToString().Trim();
                tn.Value = dr["branch_clsno"].ToString().Trim();
                if (dr["branch_clsno"].ToString().Trim().Equals(selNode))
                {
                    tn.Selected = true;
                }
                AddChilNode(tn, dt, false, selNode);
                fnode.ChildNodes.Add(tn);
                tn.Expanded = false;
                // Every node whose code is a prefix of selNode is expanded, which opens the path
                // down to it; selNode 010203 expands 0102 but not 0103. Codes longer than 12
                // characters stay collapsed.
                if (selNode.Trim() != "" && selNode.StartsWith(tn.Value.Trim()) && tn.Value.Trim().Length <= 12)
                {
                    tn.Expanded = true;
                }
            }
        }
    }

    /// <summary>
    /// 树型菜单样式
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void TVItemType_OnTreeNodePopulate(object sender, TreeNodeEventArgs e)
    {
        // Fires when a PopulateOnDemand node is first expanded, so its children are fetched only
        // at that moment.
        TreeBindChildData(e.Node);
    }

    private void TreeBindChildData(TreeNode fnode)
    {
        // Clearing first keeps a repeated populate from duplicating the children.
        fnode.ChildNodes.Clear();

        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvBaseCode);
        pageModel.PageSize = 10000;
        PagingBase resultModel = _bab.GetBranchByID(fnode.Value, fnode.Value, pageModel);
        DataTable dt = resultModel.ResultDt;
        TreeNode tn;

        foreach (DataRow dr in dt.Rows)
        {
            // Only direct children, whose branch_cls_parent equals this node's code, are added.
            // Children with has_child "1" are again marked for on-demand loading, so the tree
            // grows one level per expansion.
            if (fnode.Value.Equals(dr["branch_cls_parent"].ToString().Trim()))
            {
                tn = new TreeNode();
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

    [AjaxPro.AjaxMethod]
    public string CheckCustomIsBranch(string supcustNo, string branchNo)
    {
        BDItemCombsplitBll bll = new BDItemCombsplitBll();
        string result = "0";
        result = bll.GetCheckCustomIsBranch(supcustNo, branchNo);

        // A null or empty BLL result becomes "0", the value the row script treats as the customer
        // not belonging to that warehouse.
        result = string.IsNullOrEmpty(result) ? "0" : result;
        return result;
    }

    protected void gvBaseCode_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Enum.Parse throws for an unknown UCBaseType, so every data row needs a valid type in
            // txtUCType.
            UCType pageUCType = (UCType)Enum.Parse(typeof(UCType), txtUCType.Text.Trim());

            string str = " ";

            // The Role page uses a simpler script. parent.close() sits inside the blank-code
            // check, so clicking a row whose code cell is blank leaves the picker open, and the
            // parent button is clicked directly before closing.
            if (SIString.TryStr(Request.QueryString["PageName"]).Trim() == "Role")
            {
                str += " if('" + e.Row.Cells[1].Text.Replace("&nbsp;", "") + "'!='') ";
                str += " {";
                str += "Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtNO"]) + "').value='" + e.Row.Cells[1].Text.Trim() + "';";
                if (Request.QueryString["txtShow"] != null && Request.QueryString["txtShow"].ToString().Trim() != "")
                {
                    str += "var retStr='[" + e.Row.Cells[1].Text.Trim() + "]'; ";
                    str += "try{ retStr+='" + e.Row.Cells[2].Text.Trim() + "';} catch(e){}";
                    str += "Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtShow"]) + "').value=retStr; ";
                }

                if (SIString.TryStr(Request.QueryString["txtName"]).Trim() != "")
                {
                    str += " try{Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtName"]) + "').value='" + e.Row.Cells[2].Text.Trim() + "';}catch(e){}";
                }
                // The parent's hidden button is clicked only when the page name is set and is
                // neither BranchArea nor NULL.
                if (txtPageName.Text != "" && txtPageName.Text != "BranchArea" && txtPageName.Text != "NULL" && SIString.TryStr(Request.QueryString["HidButtonID"]).Trim() != "")
                {
                    str += " try{ Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["HidButtonID"]) + "').click();}catch(e){};";
                }
                str += "parent.close();";
                str += " }";
            }
            else
            {
                str += " if('" + e.Row.Cells[1].Text.Replace("&nbsp;", "") + "'!='') ";
                str += " {";
                str += "Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtNO"]) + "').value='" + e.Row.Cells[1].Text.Trim() + "';";
                if (Request.QueryString["txtShow"] != null && Request.QueryString["txtShow"].ToString().Trim() != "")
                {
                    str += "var retStr='[" + e.Row.Cells[1].Text.Trim() + "]'; ";
                    str += "try{ retStr+='" + e.Row.Cells[2].Text.Trim() + "';} catch(e){}";
                    str += "Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtShow"]) + "').value=retStr; ";
                }
                if (SIString.TryStr(Request.QueryString["txtName"]).Trim() != "")
                {
                    // The name target may be an input, which gets its value set, or any other
                    // element, which gets its innerText set.
                    str += " try{var el=Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtName"]) + "');if(el.nodeName.toLowerCase() == 'input'){el.value='" + e.Row.Cells[2].Text.Trim() + "';}else{el.innerText='" + e.Row.Cells[2].Text.Trim() + "';}}catch(e){}";
                }
                if (txtPageName.Text != "" && txtPageName.Text != "BranchArea" && txtPageName.Text != "NULL")
                {
                    if (SIString.TryStr(Request.QueryString["HidButtonID"]).Trim() != "")
                    {
                        // The parent button click is handed to parent.close as a callback rather
                        // than being clicked directly.
                        str += "parent.close(function(){Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["HidButtonID"]) + "').click()});";
                    }
                    else { str += "parent.close();"; }
                }
                else
                {
                    str += "parent.close();";
                }
                //送货送获/退货入库
                //如果交易单据是送货送获,退货入库，单据采购类型为总部集中采购；
                //机构类型为总部，且当前登录用户为总部用户，不能选择分店仓库;
                string customTypeValue = string.Empty;
                // Only the first '/'-separated part of the adm_customer_type system value is
                // compared, so "2/1" gives "2". An empty or blank setting leaves customTypeValue
                // empty, and the check below is skipped.
                string customValidity = PubClass.GetSystemValue("adm_customer_type", string.Empty);

                if (!string.IsNullOrWhiteSpace(customValidity))
                {
                    string[] customValiditys = customValidity.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries); ;

                    customTypeValue = SIString.TryStr(customValiditys[0]);
                }
                // The customer check is added only when all four hold: the 送货人 type, an area
                // operator, customer type "2" and login branch "0000".
                if (pageUCType == UCType.送货人
                    && GVar.IsAreaOper
                    && customTypeValue == "2"
                    && GVar.LoginBranchNo == "0000")
                {
                    // The added script reads the opener's transaction type and supplier/customer
                    // number by fixed element IDs. Only for SS, SO or RI with a non-empty number
                    // does it call CheckCustomIsBranch through the AjaxPro proxy with the clicked
                    // row's code.
                    str += "var transNo = Doc.parentModalDialog().document.getElementById('ctl00_hidTransNO').value;";
                    str += "if(transNo == 'SS' || transNo == 'SO' || transNo == 'RI'){";
                    str += "  var supcustNo = trim(Doc.parentModalDialog().document.getElementById('ctl00_CPHSheetMaster_txtSupcustNo_txtNO').value);";
                    str += "if(supcustNo != ''){";
                    str += "  var result = CommonPage_UCBranchNo.CheckCustomIsBranch(supcustNo, '" + e.Row.Cells[1].Text.Replace("&nbsp;", "") + "').value;";
                    // A "0" answer raises an alert and clears the opener's code and name fields,
                    // which undoes the selection just written.
                    str += "if (result == '0') {";
                    str += "   alert('['+supcustNo+']不是[" + e.Row.Cells[1].Text.Replace("&nbsp;", "") + "]仓库所管理的客户！');";
                    str += "   Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtNO"]) + "').value='';";
                    str += "   Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtName"]) + "').value='';";
                    str += "}}} ";
                }
                str += " }";
            }
            e.Row.Attributes.Add("onclick", str);
            // Column 0 is centred on each data row.
            e.Row.Cells[0].HorizontalAlign = HorizontalAlign.Center;
        }
    }

    /// <summary>
    /// Chooses the UCBranchNoBLL query for the grid from the UC type, the box's branch class, the
    /// login branch and the tree selection. An empty BranchCls falls back to AllBranchExceptStore.
    /// </summary>
    protected void SetDataList(PagingBase pageModel)
    {
        // 页面基础类型
        UCType pageUCType = (UCType)Enum.Parse(typeof(UCType), txtUCType.Text.Trim());
        // 页面分店类型
        BranchCls branchCls = txtBranchCls.Text.Trim() != "" ? (BranchCls)Enum.Parse(typeof(BranchCls), txtBranchCls.Text.Trim()) :
            BranchCls.AllBranchExceptStore;

        // 当前登陆分店
        string branchNo = GVar.LoginBranchNo;
        //当前操作员
        string operID = GVar.OperId;
        string tradeType = GVar.TradeType;
        string pBranchArea = "";
        // The area filter comes from the selected tree node and stays empty when nothing is
        // selected.
        if (TVItemType.SelectedNode != null)
        {
            pBranchArea = TVItemType.SelectedNode.Value.Trim(); //导入用分店区域没有下拉所以要判断
        }
        // At login branch "0000", an area operator searches as their area: branchNo becomes
        // GVar.CBranchAearNo and tradeType becomes "99". The later "0000" check sees the replaced
        // value.
        if (branchNo == "0000" && GVar.IsAreaOper)
        {
            branchNo = GVar.CBranchAearNo;

            tradeType = "99";
        }

        switch (pageUCType)
        {
            case UCType.分店区域:
                // The 分店区域 type uses the GetBranchNo overload that takes no page name.
                UCBranchNoBLL.GetBranchNo(pageUCType, branchCls, branchNo, txtItemNO.Text,
                                    hidflg.Text, txtQuery.Text.Trim(), operID, tradeType, pageModel, pBranchArea);
                break;
            case UCType.分店单店选择商品库存:
                // At branch "0000" the class is forced to AllStoreHouse whatever the box's class
                // is; other branches keep branchCls.
                if (branchNo == "0000")
                {
                    //选择所有机构（当前）和所有仓库（0:机构查询下拉框没有所有仓库）
                    BranchCls branchCls3 = (BranchCls)Enum.Parse(typeof(BranchCls), "AllStoreHouse", false);

                    UCBranchNoBLL.GetBranchNo(pageUCType, txtPageName.Text.Trim(), branchCls3, branchNo, txtItemNO.Text,
                    hidflg.Text, txtQuery.Text.Trim(), operID, tradeType, pageModel, pBranchArea);
                }
                else
                {
                    UCBranchNoBLL.GetBranchNo(pageUCType, txtPageName.Text.Trim(), branchCls, branchNo, txtItemNO.Text,
                    hidflg.Text, txtQuery.Text.Trim(), operID, tradeType, pageModel, pBranchArea);
                }
                break;
            case UCType.出配货方:
            case UCType.入货方:
            case UCType.退货入库发货方:
                // IsWOrder only has to be present, with any value, to select GetWOrderBranchNo,
                // which takes no area filter.
                if (Request.QueryString["IsWOrder"] != null) //需求帮助文档WD6需求：选择分店时，只能选择本操作员所属分店
                {
                    UCBranchNoBLL.GetWOrderBranchNo(pageUCType, txtPageName.Text.Trim(), branchCls, branchNo, txtItemNO.Text,
                                                    hidflg.Text, txtQuery.Text.Trim(), operID, tradeType, pageModel);
                }
                else
                {
                    UCBranchNoBLL.GetBranchNo(pageUCType, txtPageName.Text.Trim(), branchCls, branchNo, txtItemNO.Text,
                                                    hidflg.Text, txtQuery.Text.Trim(), operID, tradeType, pageModel, pBranchArea);
                }
                break;
            default:
                // Any other type, among them User (a box that sets none), lists by the box's kind: a
                // warehouse type lists warehouses, a store type stores, else the box's BranchCls.
                UCBranchNoBLL.GetBranchNo(pageUCType, txtPageName.Text.Trim(), BranchClsOf(pageUCType, branchCls), branchNo, txtItemNO.Text,
                                    hidflg.Text, txtQuery.Text.Trim(), operID, tradeType, pageModel, pBranchArea);
                break;
        }
    }

    /// <summary>What a box of this type lists: warehouses, stores, or (for any other type) its BranchCls.</summary>
    private static BranchCls BranchClsOf(UCType type, BranchCls boxCls)
    {
        // Matching is on the member name string. StoreHouse gives AllStoreHouse; Branch with All
        // or AllBranchOrAll gives Branch; Branch with W keeps W; unlisted types return boxCls
        // unchanged.
        switch (type.ToString())
        {
            case "StoreHouse":
            case "当前仓库":
            case "BranchStm":
                return BranchCls.AllStoreHouse;
            case "Branch":
            case "BranchInfo":
            case "BranchBase":
            case "BRANCHNO":
            case "BranchList":
            case "当前经办人":
            case "当前收单员":
                return boxCls == BranchCls.All || boxCls == BranchCls.AllBranchOrAll ? BranchCls.Branch : boxCls;
            default:
                return boxCls;
        }
    }
    protected void gvBaseCode_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Sorting and paging only rebind through DataTableBing, and the bind reads the grid's
        // current paging model.
        SetDate();
    }
    protected void gvBaseCode_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        SetDate();
    }
    /// <summary>
    /// 查询按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void hidQuery_Click(object sender, EventArgs e)
    {
        // hidflg "Y" is passed to every later GetBranchNo call as the search flag.
        hidflg.Text = "Y";
        SetDate();
    }

    #region 翻页

    /// <summary>
    /// DataBinding明细事件 供gvBaseCode.DataTableBing()调用
    /// </summary>
    protected void gvBaseCode_Bing()
    {
        // SetDataList passes this paging model to the BLL call it chooses, and the model is then
        // written back to the grid.
        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvBaseCode);


        SetDataList(pageModel);

        ColumnsSetting.SetPagingModel(pageModel, gvBaseCode);
    }

    /// <summary>
    /// 数据绑定函数
    /// </summary>
    public void SetDate()
    {
        this.gvBaseCode.DataTableBing();        
    }

   
    #endregion

    protected void ckbNoStockHouse_CheckedChanged(object sender, EventArgs e)
    {
        // Enabled is set only when the page opened with AllBranchExceptStore, so otherwise the
        // checkbox changes nothing. Checked means W and unchecked means AllBranchExceptStore. No
        // rebind happens here, so the change applies at the next bind.
        if (ckbNoStockHouse.Enabled)
        {
            txtBranchCls.Text = ckbNoStockHouse.Checked ? BranchCls.W.ToString() : BranchCls.AllBranchExceptStore.ToString();
        }
    }


}
