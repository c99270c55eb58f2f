/*
 * Place selection pop-up: a tree of places filters a paged grid, and clicking a grid row writes
 * the chosen code and name into elements of the parent dialog and then closes it. Query-string
 * settings are copied into text boxes on the first request so later postbacks can still read them.
 * The tree is built lazily. TreeBindData loads the top-level places the operator may see, and
 * TreeBindChildData fills in nodes that have children when they are expanded. Grid loads go
 * through SetDate, gvBaseCode_Bing and SetDataList, which combine the type, branch class, tree
 * selection and query text into one UCItemPlaceBLL request.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.BLL.Common;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;

public class CommonPage_UCItemPlaceSelect : BasePage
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
    protected CheckBox ckbNoItem;
    protected Button btnClose;
    protected TreeView TVItemType;
    protected GridViewEx gvBaseCode;

    private SYSRoleDal _objRoleDal = new SYSRoleDal();
    private BDBranchAreaBll _bab = new BDBranchAreaBll();
    /// <summary>
    /// Shared by the tree-building methods for every place query.
    /// </summary>
    private BDItemPlaceBLL itemPlaceBll = new BDItemPlaceBLL();

    protected void Page_Load(object sender, EventArgs e)
    {         
        // Registration runs on every request, not only the first, so the client proxies exist
        // after postbacks too; the CommonPage_UCBranchNo registration provides the
        // CheckCustomIsBranch call used in the row click script.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(CommonPage_UCItemPlaceSelect), this.Page);
        AjaxPro.Utility.RegisterTypeForAjax(typeof(CommonPage_UCBranchNo), this.Page);
        if (!IsPostBack)
        {
            // Keeps each grid cell on a single line.
            gvBaseCode.Attributes.Add("style", "word-break:keep-all;word-wrap:normal;white-space:nowrap;text-overflow:clip;");
            // The checkbox starts hidden and is shown only when the requested branch class is
            // NoBranch.
            this.ckbNoItem.Visible = false;
            // Values are kept in text boxes because these are posted back with the form, so
            // SetDataList can read them on later requests.
            if (Request.QueryString["PageName"] != null)
            {
                this.txtPageName.Text = Request.QueryString["PageName"].ToString();
            }
            if (Request.QueryString["UCBaseType"] != null)
            {
                this.txtUCType.Text = Request.QueryString["UCBaseType"].ToString();
            }
            if (Request.QueryString["ItemNo"] != null)
            {
                this.txtItemNO.Text = Request.QueryString["ItemNo"].ToString();
            }
            if (Request.QueryString["BranchCls"] != null)
            {
                this.txtBranchCls.Text = Request.QueryString["BranchCls"].ToString();
            }

            if (!string.IsNullOrEmpty(this.txtBranchCls.Text))
            {
                // Enum.Parse throws for text that is neither a BranchCls name nor a number. A
                // NoBranch request is switched to NoItem and the checkbox is enabled, so
                // ckbNoItem_CheckedChanged can toggle between the two.
                if (BranchCls.NoBranch == (BranchCls)Enum.Parse(typeof(BranchCls), this.txtBranchCls.Text))
                {
                    this.ckbNoItem.Visible = true;
                    this.ckbNoItem.Enabled = true;
                    this.txtBranchCls.Text = BranchCls.NoItem.ToString();
                }
            }

            //查询货品
            SetDate();

            // The empty argument means that no node is preselected.
            TreeBindData("");
        }

        // The title and the tooltip are set on every request, postbacks included.
        this.Page.Title = "货架货位选择";

        txtQuery.Attributes.Add("title", "请输入编码/名称进行查询");
    }

    /// <summary>
    /// 查询货品
    /// </summary>
    public void SetDate()
    {
        gvBaseCode.DataTableBing();
    }

    /// <summary>
    /// 展开到树节点的末尾，并且自动选中最底层节点（如果最底层有数据）
    /// </summary>
    private void SelectFirstTreeNode(TreeNode treeNode)
    {
        // Only the first child at each level is visited. A first child that has children is
        // expanded and descended into; a childless one is selected and the loop stops. For root →
        // A (has children) → A1 (leaf), A is expanded and A1 is selected, and the later siblings
        // do nothing because i is no longer 0.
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
    /// 绑定树型控件
    /// </summary>
    private void BindTreeByClass(TreeNode TopNode)
    {
        // Each branch-area row becomes a flat, expanded child of TopNode, shown as
        // [place_no]place_name with the trimmed place_no as its value; no nesting is built here.
        DataTable dtBranch = UCBranchNoBLL.GetBranchArea();
        TreeNode t_cls;
        foreach (DataRow dr in dtBranch.Rows)
        {
            t_cls = new TreeNode();
            t_cls.Text = "[" + dr["place_no"].ToString().Trim() + "]" + dr["place_name"].ToString();
            t_cls.Value = dr["place_no"].ToString().Trim();
            t_cls.Expanded = true;
            TopNode.ChildNodes.Add(t_cls);
        }
    }

    /// <summary>
    /// 树节点点击事件
    /// </summary>
    protected void TVItemType_SelectedNodeChanged(object sender, EventArgs e)
    {
        // The selected node's value goes into hidParentCls and the grid reloads; SetDataList reads
        // the selection straight from the tree. The root's empty value leaves the parent filter
        // empty.
        this.hidParentCls.Text = this.TVItemType.SelectedNode.Value;

        gvBaseCode.DataTableBing();
    }

    /// <summary>
    /// 绑定树节点
    /// </summary>
    private void TreeBindData(string selNode)
    {
        //目前默认选中所有
        if (TVItemType.Nodes.Count > 0)
        {
            // The tree holds at most one root, the node built below, so removing index 0 clears it
            // before the rebuild.
            TVItemType.Nodes.RemoveAt(0);

        }
        //绑定数据
        PagingBase pageModel = ColumnsSetting.GetPagingModel();

        // Empty parent and place filters ask for places without limiting them to one node; only
        // rows with an empty parent_place are used below.
        PagingBase ptb = itemPlaceBll.GetPlaceByQuery("", "", pageModel);

        DataTable dt = ptb.ResultDt;


        // The root's value is empty, so selecting it clears the parent filter.
        TreeNode t_cls = new TreeNode("所有货架货位", "");
        t_cls.Expanded = true;

        foreach (DataRow dr in dt.Rows)
        {
            //父节点
            TreeNode pNode = new TreeNode();
            if (dr["parent_place"].ToString().Trim().Equals(""))
            {
                pNode.Text = "[" + dr["place_no"].ToString().Trim() + "]" + dr["place_name"].ToString().Trim();
                pNode.Value = dr["place_no"].ToString().Trim();
                pNode.Expanded = false;

                // The first four characters of place_no are taken as the branch number, so a
                // place_no shorter than four characters makes Substring throw.
                string branchNo = pNode.Value.ToString().Substring(0, 4);
                string bAreaNo = dr["branch_clsno"].ToString().Trim();

                //判断网点是否在分公司权限下

                if (isOrNotRightWithItemPlace(branchNo, bAreaNo))
                {
                    // Only nodes with has_child = 1 are made expandable on demand, and
                    // TVItemType_OnTreeNodePopulate loads their children when the user opens them.
                    // Deeper levels are therefore never loaded up front.
                    if (dr["has_child"].ToString().Trim() == "1")
                    {
                        pNode.SelectAction = TreeNodeSelectAction.SelectExpand;
                        pNode.PopulateOnDemand = true;//表示节点是自动展开的
                    }
                    t_cls.ChildNodes.Add(pNode);
                }
            }
        }
        TVItemType.Nodes.Add(t_cls);
    }

    /// <summary>
    /// 添加子节点数据
    /// </summary>
    private void AddChilNode(TreeNode fnode, DataTable dt, bool hasSel, string selNode)
    {
        // Each node's children are queried again from the database, so the dt argument is replaced
        // and every recursion level issues its own query.
        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvBaseCode);

        PagingBase ptb = itemPlaceBll.GetPlaceByQuery(fnode.Value, fnode.Value, pageModel);

        dt = ptb.ResultDt;

        TreeNode node;

        foreach (DataRow dr in dt.Rows)
        {
            if (fnode.Value.Equals(dr["parent_place"].ToString().Trim()))
            {
                node = new TreeNode();
                node.Text = "[" + dr["place_no"].ToString().Trim() + "]" + dr["place_name"].ToString().Trim();
                node.Value = dr["place_no"].ToString().Trim();

                // A node whose code equals selNode is marked as selected.
                if (dr["place_no"].ToString().Trim().Equals(selNode))
                {
                    node.Selected = true;
                }

                AddChilNode(node, dt, false, selNode);
                fnode.ChildNodes.Add(node);


                node.Expanded = false;

                // Nodes on the path to selNode are opened. With selNode 0001A0102 and node value
                // 0001A01, the prefix matches and the length 7 is at most 12, so the node expands.
                // An empty selNode expands nothing.
                if (selNode.Trim() != "" && selNode.StartsWith(node.Value.Trim()) && node.Value.Trim().Length <= 12)
                {
                    node.Expanded = true;

                }
            }
        }
    }

    /// <summary>
    /// 树节点展开异步加载子节点
    /// </summary>
    protected void TVItemType_OnTreeNodePopulate(object sender, TreeNodeEventArgs e)
    {
        TreeBindChildData(e.Node);
    }

    /// <summary>
    /// 绑定树节点
    /// </summary>
    private void TreeBindChildData(TreeNode fnode)
    {
        // Clearing first makes a repeated populate rebuild the children instead of appending
        // duplicates.
        fnode.ChildNodes.Clear();

        //绑定数据
        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvBaseCode);

        PagingBase ptb = itemPlaceBll.GetPlaceByQuery(fnode.Value, fnode.Value, pageModel);

        DataTable dt = ptb.ResultDt;

        foreach (DataRow dr in dt.Rows)
        {
            // Only rows whose parent_place equals this node's value become children, so each
            // expansion adds exactly one level. Children with has_child = 1 are again populated on
            // demand.
            if (fnode.Value.Equals(dr["parent_place"].ToString().Trim()))
            {
                TreeNode pNode = new TreeNode();
                pNode.Text = "[" + dr["place_no"].ToString().Trim() + "]" + dr["place_name"].ToString().Trim();
                pNode.Value = dr["place_no"].ToString().Trim();
                pNode.Expanded = false;

                if (dr["has_child"].ToString().Trim() == "1")
                {
                    pNode.SelectAction = TreeNodeSelectAction.SelectExpand;
                    pNode.PopulateOnDemand = true;//表示节点是自动展开的
                }

                fnode.ChildNodes.Add(pNode);
            }
        }
    }

    protected void gvBaseCode_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The type is parsed case-sensitively for every data row and throws if txtUCType does
            // not hold a UCType name; it only affects the branch check further down.
            UCType typeModel = (UCType)Enum.Parse(typeof(UCType), this.txtUCType.Text.Trim(), false);

            string clickJs = " ";


            // Role callers get a shorter script. Other callers also handle name targets that are
            // not inputs and pass the button click into parent.close.
            if (SIString.TryStr(Request.QueryString["PageName"]).Trim() == "Role")
            {
                // An empty cell renders as &nbsp;, so stripping it leaves '' and the whole block
                // is skipped for rows without a code.
                clickJs += " if('" + e.Row.Cells[1].Text.Replace("&nbsp;", "") + "'!='') ";
                clickJs += " {";
                // Element ids taken from the query string are JavaScript-encoded before they go
                // into the script; cell 1 is the code and cell 2 the name.
                clickJs += "Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtNO"]) + "').value='" + e.Row.Cells[1].Text.Trim() + "';";
                if (Request.QueryString["txtShow"] != null
                    && Request.QueryString["txtShow"].ToString().Trim() != "")
                {
                    // txtShow gets the combined text; code A01 with name Shelf one gives
                    // [A01]Shelf one.
                    clickJs += "var retStr='[" + e.Row.Cells[1].Text.Trim() + "]'; ";
                    clickJs += "try{ retStr+='" + e.Row.Cells[2].Text.Trim() + "';} catch(e){}";
                    clickJs += "Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtShow"]) + "').value=retStr; ";
                }

                if (SIString.TryStr(Request.QueryString["txtName"]).Trim() != "")
                {
                    clickJs += " try{Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtName"]) + "').value='" + e.Row.Cells[2].Text.Trim() + "';}catch(e){}";
                }
                // In this branch the hidden button is clicked before the window closes, and only
                // for page names other than empty, BranchArea or NULL.
                if (txtPageName.Text != ""
                    && txtPageName.Text != "BranchArea" && txtPageName.Text != "NULL"
                    && SIString.TryStr(Request.QueryString["HidButtonID"]).Trim() != "")
                {
                    clickJs += " try{ Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["HidButtonID"]) + "').click();}catch(e){};";
                }

                clickJs += "parent.close();";
                clickJs += " }";
            }
            else
            {
                clickJs += " if('" + e.Row.Cells[1].Text.Replace("&nbsp;", "") + "'!='') ";
                clickJs += " {";

                clickJs += "Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtNO"]) + "').value='" + e.Row.Cells[1].Text.Trim() + "';";
                if (Request.QueryString["txtShow"] != null
                    && Request.QueryString["txtShow"].ToString().Trim() != "")
                {
                    clickJs += "var retStr='[" + e.Row.Cells[1].Text.Trim() + "]'; ";
                    clickJs += "try{ retStr+='" + e.Row.Cells[2].Text.Trim() + "';} catch(e){}";
                    clickJs += "Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtShow"]) + "').value=retStr; ";
                }
                if (SIString.TryStr(Request.QueryString["txtName"]).Trim() != "")
                {
                    // An input element receives the name in value; any other element receives it
                    // in innerText.
                    clickJs += " try{var el=Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtName"]) + "');if(el.nodeName.toLowerCase() == 'input'){el.value='" +
                        e.Row.Cells[2].Text.Trim() + "';}else{el.innerText='" + e.Row.Cells[2].Text.Trim() + "';}}catch(e){}";
                }
                if (txtPageName.Text != ""
                    && txtPageName.Text != "BranchArea" && txtPageName.Text != "NULL")
                {
                    if (SIString.TryStr(Request.QueryString["HidButtonID"]).Trim() != "")
                    {
                        // The click is handed to parent.close as a function instead of being run
                        // first as in the Role branch.
                        clickJs += "parent.close(function(){Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["HidButtonID"]) + "').click()});";
                    }
                    else
                    {
                        clickJs += "parent.close();";
                    }
                }
                else
                {
                    clickJs += "parent.close();";
                }

                //促销调差网点过滤增强而增加判断
                string customType = string.Empty;
                // The setting is split on '/' with empty parts dropped, and its first part sets
                // customType, so 2/1 and /2 both give 2. A blank setting leaves customType empty,
                // and the check below is then never added.
                string customTypeData = PubClass.GetSystemValue("adm_customer_type", string.Empty);
                if (!string.IsNullOrWhiteSpace(customTypeData))
                {
                    string[] cType = customTypeData.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                    customType = SIString.TryStr(cType[0]);
                }

                //调差网点过滤
                if (typeModel == UCType.BRANCHNO && GVar.IsAreaOper && customType == "2" && GVar.LoginBranchNo == "0000")
                {
                    //源调出网点、调入仓库客户匹配校验
                    clickJs += "var transNo = Doc.parentModalDialog().document.getElementById('ctl00_hidTransNO').value;";
                    // This check is added only for area operators logged in at 0000 who pick a
                    // branch while customType is 2. For SS, SO and RI documents, the client asks
                    // CheckCustomIsBranch whether the parent's customer belongs to the clicked
                    // branch. A result of 0 shows an alert and clears the code and name fields.
                    clickJs += "if(transNo == 'SS' || transNo == 'SO' || transNo == 'RI'){"; //调出的单据类型
                    clickJs += "  var supcustNo = trim(Doc.parentModalDialog().document.getElementById('ctl00_CPHSheetMaster_txtSupcustNo_txtNO').value);";
                    clickJs += "if(supcustNo != ''){";
                    clickJs += "  var result = CommonPage_UCBranchNo.CheckCustomIsBranch(supcustNo, '" + e.Row.Cells[1].Text.Replace("&nbsp;", "") + "').value;";
                    clickJs += "if (result == '0') {";
                    clickJs += "   alert('['+supcustNo+']不是[" + e.Row.Cells[1].Text.Replace("&nbsp;", "") + "]仓库所管理的客户！');";
                    clickJs += "   Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtNO"]) + "').value='';";
                    clickJs += "   Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtName"]) + "').value='';";
                    clickJs += "}}} ";
                }


                clickJs += " }";
            }

            // The built script becomes the row's click handler, and cell 0 is centred.
            e.Row.Attributes.Add("onclick", clickJs);
            e.Row.Cells[0].HorizontalAlign = HorizontalAlign.Center;
        }
    }

    protected void SetDataList(PagingBase pageModel)
    {
        // The branch class defaults to NoBranch when its text box is empty; otherwise the text
        // must name a BranchCls.
        UCType typeModel = (UCType)Enum.Parse(typeof(UCType), this.txtUCType.Text.Trim(), false);//查询的类型

        BranchCls branchClsType = (this.txtBranchCls.Text.Trim() != "") ? (BranchCls)Enum.Parse(typeof(BranchCls), this.txtBranchCls.Text.Trim(), false) : BranchCls.NoBranch;//查询的类型
        string branchNo = GVar.LoginBranchNo;
        string operID = GVar.OperId;
        string selTradeType = GVar.TradeType;

        string selParentCls = string.Empty;
        if (TVItemType.SelectedNode != null)
        {
            selParentCls = TVItemType.SelectedNode.Value.Trim();
        }


        //分公司登陆判断
        string areaBranchNo = "";
        // An area operator logged in at 0000 queries on behalf of the area: areaBranchNo gets the
        // area code and the trade type is forced to 99.
        if (branchNo == "0000" && GVar.IsAreaOper)
        {
            areaBranchNo = GVar.CBranchAearNo;
            selTradeType = "99";
        }

        // Only these three types load data; any other type leaves pageModel as it was read from
        // the grid. GetItemPlace always uses PlaceCls.Physical and the hidflg marker set by
        // hidQuery_Click.
        switch (typeModel)
        {
            case UCType.ITEMPLACE_CLS:
            case UCType.BasicCode_ItemPlace:
            case UCType.BranchArea:
                UCItemPlaceBLL.GetItemPlace(typeModel, PlaceCls.Physical, branchNo, txtItemNO.Text, hidflg.Text, txtQuery.Text.Trim(), operID, pageModel, areaBranchNo, selParentCls, selTradeType, branchClsType);
                break;
        }
    }


    /// <summary>
    /// 头列排序
    /// </summary>
    protected void gvBaseCode_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Sorting only rebinds through SetDate; e is not used.
        SetDate();
    }

    /// <summary>
    /// 页码切换
    /// </summary>
    protected void gvBaseCode_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // Paging only rebinds through SetDate; e is not used.
        SetDate();
    }

    /// <summary>
    /// 查询
    /// </summary>
    protected void hidQuery_Click(object sender, EventArgs e)
    {
        // hidflg then stays Y on later postbacks and is passed into every later query.
        this.hidflg.Text = "Y"; //查询按钮单击一次，标识为Y

        SetDate();
    }

    protected void gvBaseCode_Bing()
    {
        // The order matters: the paging model is read from the grid, filled by SetDataList, then
        // written back to the grid.
        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvBaseCode);

        SetDataList(pageModel);

        ColumnsSetting.SetPagingModel(pageModel, gvBaseCode);
    }

    protected void ckbNoItem_CheckedChanged(object sender, EventArgs e)
    {
        // The change is ignored while the checkbox is disabled, which is the case unless the page
        // was opened with BranchCls NoBranch.
        if (!this.ckbNoItem.Enabled)
        {
            return;
        }
        this.txtBranchCls.Text = this.ckbNoItem.Checked ? BranchCls.NoItem.ToString() : BranchCls.NoBranch.ToString();
    }

    /// <summary>
    /// 判断选择的网点是否与登陆网点或所属分公司是符匹
    /// </summary>
    public bool isOrNotRightWithItemPlace(string branchNo, string bAreaNo = "")
    {
        // Operator 1001 is always allowed. An area operator at 0000 checks the branch against its
        // area, either through ExistsBranchAreaNo or by the prefix of bAreaNo. An area operator at
        // a branch, and a branch login other than 0000, are allowed only when the first four
        // characters of branchNo equal the login branch. A branch login at 0000 is allowed
        // everything.
        bool retFlag = true;
        string loginOperId = GVar.OperId.Trim();//操作员
        string ownerNo = GVar.LoginBranchNo.Trim();//登陆网点
        bool isAreaOper = GVar.IsAreaOper;//是否为分公司操作层（true：[分公司登陆]，false为[网点登陆]）
        string gAreaNo = GVar.CBranchAearNo;//分公司编码

        if (loginOperId != "1001")
        {
            if (isAreaOper)//如果是分公司登陆
            {
                if (ownerNo.Equals("0000"))//指定分公司编码，如果是总公司登陆
                {
                    if (string.IsNullOrEmpty(bAreaNo))
                    {
                        BDBranchInfoBll _brll = new BDBranchInfoBll();
                        // ExistsBranchAreaNo is asked whether the four-character branch belongs to
                        // the operator's area.
                        branchNo = branchNo.Substring(0, 4);
                        bool QueryFlag = _brll.ExistsBranchAreaNo(branchNo, gAreaNo);

                        retFlag = QueryFlag;
                    }
                    else
                    {
                        // The area code must be a prefix of bAreaNo, so area 01 matches 0103 and
                        // 02 does not; a bAreaNo shorter than the area code makes Substring throw.
                        retFlag = gAreaNo == bAreaNo.Substring(0, gAreaNo.Length);//按勾选的时候验证
                    }

                }
                else
                {
                    if (branchNo.Substring(0, 4) != ownerNo)//网点登陆则验证本身
                    {
                        retFlag = false;
                    }
                }
            }
            else//如果是网点登陆
            {
                // With login 0003, place 0003A01 passes and 0005B02 is rejected.
                if (!ownerNo.Equals("0000") && branchNo.Substring(0, 4) != ownerNo)//不是总公司而且登陆网点与操作网点不符合
                {
                    retFlag = false;
                }
            }
        }
        return retFlag;
    }
}
