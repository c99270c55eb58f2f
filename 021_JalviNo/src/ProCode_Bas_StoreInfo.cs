/*
 * Lists branches and their warehouses in a tree and a paged grid, and lets the user add, change,
 * delete and print them. A branch code is exactly 4 characters, and a warehouse code is longer and
 * starts with its branch's 4 characters. The first request builds the tree and binds the grid.
 * After that, tree clicks and keyword searches switch strQurey between two modes that
 * FabricDataBind reads to choose its filter. Add and modify open StoreDetail.aspx in a modal
 * dialog and pass it btnRefresh's client id. Printing stores the rows as JSON in session, and the
 * GetPrintObj web method reads them back.
 */
using System;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using System.Data;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using Microsoft.Reporting.WebForms;
using System.Web;

public class ProCode_Bas_StoreInfo : BasePage
{
    protected UpdatePanel UpdatePanel1;
    protected HtmlTable mainTB;
    protected TreeView TVItemType;
    protected HtmlButton btnInsert;
    protected HtmlButton btnModify;
    protected HtmlButton btnDelete;
    protected HtmlButton btnSet;
    protected HtmlButton btnPrint;
    protected Button hidBtn;
    protected TextBox hidClsNo;
    protected TextBox hidParent;
    protected HiddenField hidMenuId;
    protected HiddenField hidTreeSelectedValue;
    protected TextBox txtQuery;
    protected Button btnQuery;
    protected GridViewEx gvItemFabric;
    protected Button btnRefresh;

    BDStoreBll _bif = new BDStoreBll();

    PCBranchPriceBll _pcb = new PCBranchPriceBll();

    CommReport objprint = new CommReport();

    SYSColumnsBll _objColumnBll = new SYSColumnsBll();

    /// <summary>
    /// 获取打印信息
    /// </summary>
    /// <returns></returns>
    [WebMethod(EnableSession = true)]
    public static object GetPrintObj()
    {
        // Returns whatever btnPrint_Click last stored under this key in the caller's session, so
        // it is null until a print has run in that session.
        return HttpContext.Current.Session["ProCode_Bas_StoreInfo.PrintObj"];
    }

    /// <summary>
    /// Selects the grid's filter mode: "1" means keyword search and "0" means tree selection. It is
    /// empty before either action, and ViewState keeps it across postbacks.
    /// </summary>
    private string strQurey
    {
        get { return ViewState["strQurey"] == null ? string.Empty : ViewState["strQurey"].ToString(); }
        set { ViewState["strQurey"] = value; }
    }

    /// <summary>
    /// Static, so one value is shared by every request in the process rather than kept per page.
    /// </summary>
    private static string branchNo = "";

    private static int index = 0;

    private string EncodedMenuId()
    {
        // Escapes the menu id for a URL, then for a JavaScript string literal, because it is
        // pasted into script. A request without menuId throws here.
        return HttpUtility.JavaScriptStringEncode(Uri.EscapeDataString(Request.QueryString["menuId"].ToString()));
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // The hint sentence shown in the box is greyed out so it reads as a prompt, and any real
        // keyword is shown in black.
        if (txtQuery.Text == "关键字可输入编码、名称进行查询")
        {
            txtQuery.ForeColor = System.Drawing.Color.Silver;
        }
        else
        {
            txtQuery.ForeColor = System.Drawing.Color.Black;
        }
        if (!IsPostBack)
        {
            if (Request.QueryString["menuId"] != null)
            {
                hidMenuId.Value = Request.QueryString["menuId"].ToString();
            }

            // Client-side RunCheck on the hidden selected-code box must pass before modify or
            // delete posts back, and delete also needs a confirmation.
            btnModify.Attributes.Add("onclick", "if(!RunCheck('" + hidClsNo.ClientID + "')) return false;");
            btnDelete.Attributes.Add("onclick", "if(!RunCheck('" + hidClsNo.ClientID + "')){return false; } else if(!confirm('确认删除本条记录吗?')){return false;}else{} ");

            // Enter in the query box clicks the query button and returns false to stop the
            // browser's default form submit.
            txtQuery.Attributes.Add("onkeydown", "if(event.keyCode==13) {$('#" + btnQuery.ClientID + "').click();return false; }");

            TVItemType.Attributes.Add("onclick", "tree_cilck();");

            // No node matches an empty selection, so the root ends up selected and the grid starts
            // unfiltered at page 0.
            BindTree("");
            this.SetData();

            hidTreeSelectedValue.Value = TVItemType.SelectedNode.Value.Trim() + "," + TVItemType.SelectedNode.Text.Trim();
        }
        // Runs on every request, including the first, so the value written above is cleared before
        // the handlers run, and they may set it again.
        hidTreeSelectedValue.Value = "";

        BasePage.RegisterJs2("divHegith", "SetDivHegith(2, '', 'divQuery');SetDivTreeHeightIn5();", this.Page);
        BasePage.RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvItemFabric', 'SheetDetailDiv')", this.Page);
    }

    /// <summary>
    /// Rebuilds the tree from scratch. Only rows with 4-character codes are added under the root,
    /// and AddChilNode then attaches their warehouses. Rows of other lengths also get a node, but
    /// it never reaches the tree. For example, selNode "0001A1" selects branch "0001" because only
    /// its first 4 characters are compared.
    /// </summary>
    private void BindTree(string selNode)
    {
        TVItemType.Nodes.Clear();
        TreeNode root = new TreeNode("");
        root.Text = "分店(仓库)";
        root.Value = "";
        bool flag = false;
        DataTable dt = _bif.Select();
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            TreeNode tn = new TreeNode();
            tn.Text = "[" + dt.Rows[i]["branch_no"].ToString() + "]" + dt.Rows[i]["branch_name"].ToString();
            tn.Value = dt.Rows[i]["branch_no"].ToString();
            string branchno = dt.Rows[i]["branch_no"].ToString().Trim();
            if (branchno.Length == 4)
            {
                tn.Expand();
                root.ChildNodes.Add(tn);

                if (selNode.Trim().Length >= 4 && dt.Rows[i]["branch_no"].ToString().Trim().Equals(selNode.Substring(0, 4)))
                {
                    tn.Selected = true;
                    flag = true;
                }
            }
            AddChilNode(tn, dt, branchno);
        }
        // The root stays selected only when no branch matched selNode, so exactly one node is
        // selected.
        root.Selected = flag == true ? false : true;
        this.TVItemType.Nodes.Add(root);
        root.Expand();

        // Stores the selection as "value,text", for example "0001,[0001]Main" for a branch.
        hidTreeSelectedValue.Value = TVItemType.SelectedNode.Value.Trim() + "," + TVItemType.SelectedNode.Text.Trim();
    }

    /// <summary>
    /// 添加机构下的仓库节点
    /// </summary>
    /// <param name="fnode">父节点</param>
    /// <param name="dt">分店表</param>
    /// <param name="parentbranch">父机构编码</param>
    private void AddChilNode(TreeNode fnode, DataTable dt, string parentbranch)
    {
        // Scans every row for each branch. A row becomes a child when its trimmed code is longer
        // than 4 and starts with the parent code, so "0001A1" goes under "0001". A branch that
        // gains a child is collapsed, which overrides the Expand call made for it earlier.
        foreach (DataRow dr in dt.Rows)
        {
            TreeNode tn = new TreeNode();
            tn.Text = "[" + dr["branch_no"].ToString().Trim() + "]" + dr["branch_name"].ToString().Trim();
            tn.Value = dr["branch_no"].ToString().Trim();
            if (dr["branch_no"].ToString().Trim().Length > 4 && dr["branch_no"].ToString().Substring(0,4).Trim() == parentbranch)
            {
                fnode.ChildNodes.Add(tn);
                tn.Expand();
                fnode.Expanded = false;
            }
        }
    }

    public void SetData()
    {
        // Goes back to the first page so a new filter never opens on a page index past the end of
        // the new results.
        this.gvItemFabric.CurrentPageIndex = 0;
        gvItemFabric.DataTableBing();
    }

    public void gvItemFabric_Bind()
    {
        // Loads this operator's column layout for the menu before reading the paging model, so
        // paging and columns match the saved settings.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), (int)GVENU.Panel, GVar.OperId, gvItemFabric);
        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvItemFabric);
        pageModel = FabricDataBind(pageModel);
        ColumnsSetting.SetPagingModel(pageModel, gvItemFabric);
    }

    /// <summary>
    /// In keyword mode the filter is the query text, or empty when the box still shows the hint.
    /// Otherwise it is hidParent, the code of the last tree node clicked. btnPrint_Click also calls
    /// this with a model that asks for all rows, so the printout uses the same filter as the grid.
    /// </summary>
    public PagingBase FabricDataBind(PagingBase pageModel)
    {
        string parent = string.Empty;
        if (strQurey == "1")
        {
            if (txtQuery.Text != "关键字可输入编码、名称进行查询")
            {
                parent = txtQuery.Text.Trim();
            }
            else
            {
                parent = "";
            }
        }
        else
        {
            if (TVItemType.SelectedNode != null)
            {
                parent = hidParent.Text;
            }
        }
        pageModel = _bif.GetBranchByID(parent, strQurey, pageModel);

        return pageModel;
    }

    /// <summary>
    /// Turns each data row's branch_no cell into a link that opens the edit dialog for that code.
    /// </summary>
    protected void gvItemFabric_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            string url = "var iWidth=620;var iHeight=470;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;\r\n                        " +
                        "window.showModalDialog('StoreDetail.aspx?menuId=" + EncodedMenuId() + "&branch_no=" + (e.Row.DataItem as DataRowView)["branch_no"].ToString().Trim() + "&Refreshid=" + btnRefresh.ClientID + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=修改门店; center=yes; scroll=no; resizable=no; status=no');";
            int index = gvItemFabric.GetColIndex("branch_no");
            // The column may be hidden by the saved settings, and then no link is added. Where it
            // exists, its first control must be a HyperLink.
            if (index >= 0)
            {
                ((HyperLink)e.Row.Cells[index].Controls[0]).NavigateUrl = "javascript:" + url.Replace("%", "%25");
                ((HyperLink)e.Row.Cells[index].Controls[0]).Style.Add("text-decoration", "underline");
                ((HyperLink)e.Row.Cells[index].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[index].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");
            }
        }
    }

    /// <summary>
    /// Clicking the root clears the branch and the node value, so the tree filter becomes empty.
    /// Any other node filters by its code, and the grid switches back to tree mode.
    /// </summary>
    protected void TVItemType_SelectedNodeChanged(object sender, EventArgs e)
    {
        if (TVItemType.SelectedNode.Text == "分店(仓库)")
        {
            branchNo = "";
            TVItemType.SelectedNode.Value = "";
        }
        else
        {
            branchNo = TVItemType.SelectedValue.Trim();
        }
        hidParent.Text = branchNo;
        hidTreeSelectedValue.Value = TVItemType.SelectedNode.Value.Trim() + "," + TVItemType.SelectedNode.Text.Trim();
        strQurey = "0";
        SetData();
    }

    public void btnSet_Click(object sender, EventArgs e)
    {
        string _menuId = Request.QueryString["menuId"].ToString();
        int level = (int)GVENU.Panel;
        // btnRefresh's client id goes to the settings window so it can trigger a refresh after
        // columns change.
        OpenColumnsSettingWindow(_menuId, level, GVar.OperId, gvItemFabric, this, btnRefresh.ClientID, "BranchWarehouse");
    }

    protected void btnInsert_Click(object sender, EventArgs e)
    {

        // New records can be added only under the root (value "") or a branch (value of 4
        // characters). Warehouse nodes are rejected.
        if (TVItemType.SelectedNode == null || TVItemType.SelectedValue.ToString().Trim().Length > 4)
        {
            Alert("请选择添加机构或仓库！", this);
            return;
        }

        string url = "var iWidth=620;var iHeight=470;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "SHOW",
            "<script> " + url + " window.showModalDialog('StoreDetail.aspx?menuId=" + EncodedMenuId() + "&type=" + HttpUtility.JavaScriptStringEncode(Uri.EscapeDataString(TVItemType.SelectedValue)) + "&Refreshid=" + btnRefresh.ClientID + "&value=" + HttpUtility.JavaScriptStringEncode(Uri.EscapeDataString(TVItemType.SelectedNode.Text)) + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=机构新增; center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }

    protected void btnModify_Click(object sender, EventArgs e)
    {
        // Keeps the current page index in the static field before the dialog opens.
        index = gvItemFabric.CurrentPageIndex;
        string url = "var iWidth=620;var iHeight=470;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "SHOW",
            "<script> " + url + "window.showModalDialog('StoreDetail.aspx?menuId=" + EncodedMenuId() + "&branch_no=" + hidClsNo.Text.ToString().Trim() + "&Refreshid=" + btnRefresh.ClientID + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=修改门店; center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }

    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        // Rebinds without resetting the page index, unlike SetData, so the grid stays where the
        // user was after the dialog closes.
        gvItemFabric.DataTableBing();
    }

    /// <summary>
    /// Checks run in a fixed order, and each one ends the delete: the built-in "0000" branch, any
    /// recorded business, then branch-specific or warehouse-specific rules, and finally users
    /// assigned to the code.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string branch_no = hidClsNo.Text.Trim();
        string branch_no_Stock = string.Empty;

        if (branch_no.Equals("0000"))
        {
            Alert("系统默认机构，不能删除！", this);
            return;
        }

        if (_bif.CheckBusiness(branch_no))
        {
            if (branch_no.Length == 4)
            {
                Alert("机构[" + branch_no + "]已经发生业务，不能删除！", this);
                return;
            }
            else
            {
                Alert("仓库[" + branch_no + "]已经发生业务，不能删除！", this);
                return;
            }
        }

        if (branch_no.Length == 4)
        {
            // A branch with several warehouses is refused. A branch with exactly one has that
            // warehouse checked for business and deleted together with it.
            if (_bif.ExistsBranch(branch_no).Rows.Count > 1)
            {
                Alert("机构[" + branch_no + "]下存在多个仓库，不能删除！", this);
                return;
            }
            else if (_bif.ExistsBranch(branch_no).Rows.Count == 1)
            {
                branch_no_Stock = _bif.GetBranchStock(branch_no);
                if (_bif.CheckBusiness(branch_no_Stock))
                {
                    Alert("机构[" + branch_no + "]下仓库[" + branch_no_Stock + "]已经发生业务，不能删除！", this);
                    return;
                }
            }
        }
        else
        {
            // A warehouse is deleted only when BranchExistStock allows it for its parent branch,
            // which is its code's first 4 characters.
            if (!_bif.BranchExistStock(branch_no.ToString().Substring(0, 4).Trim(), branch_no))
            {
                Alert("机构[" + branch_no.ToString().Substring(0, 4).Trim() + "]下必须存在一个仓库，不能删除仓库[" + branch_no + "]！", this);
                return;
            }
        }
        SYSOperatorBll _sysb = new SYSOperatorBll();
        if (_sysb.SelectOperatorCount(branch_no) > 0)
        {
            Alert("机构[" + branch_no + "]下存在用户，请修改用户机构后再删除！", this);
            return;
        }

        if (branch_no_Stock.Trim() != "")
        {
            // Both deletes must report rows, and with && the warehouse delete is skipped when the
            // branch delete reports none. Branch price data is then cleared for the branch code.
            if (_bif.Delete(branch_no) > 0 && _bif.Delete(branch_no_Stock) > 0)
            {
                _pcb.DeleteAll(branch_no);
                Alert("删除成功！", this);
                hidTreeSelectedValue.Value = "";
            }
            else
            {
                Alert("删除失败！", this);
            }
        }
        else if (_bif.Delete(branch_no) > 0)
        {
            _pcb.DeleteAll(branch_no);
            Alert("删除成功！", this);
            hidTreeSelectedValue.Value = "";
        }
        else
        {
            Alert("删除失败！", this);
        }
        // Rebuilds the tree with the last clicked code so the same branch stays selected, then
        // rebinds from page 0 and clears the grid's selected code.
        BindTree(hidParent.Text.Trim());
        SetData();

        hidClsNo.Text = "";
    }

    protected void btnQuery_Click(object sender, EventArgs e)
    {
        if (txtQuery.Text == "关键字可输入编码、名称进行查询")
        {
            branchNo = "";
        }
        else
        {
            branchNo = txtQuery.Text.Trim();
        }
        // Switches to keyword mode. The hint text counts as an empty keyword inside
        // FabricDataBind.
        strQurey = "1";
        SetData();
    }

    protected void hidBtn_Click(object sender, EventArgs e)
    {
        // Rebuilds the tree and grid without changing the current filter.
        BindTree(hidParent.Text.Trim());
        SetData();
    }

    /// <summary>
    /// Refuses an empty grid and refuses demo or unlocked builds unless print_demo_use is "1". It
    /// fetches every row under the current filter, not only the visible page, stores them as JSON
    /// for GetPrintObj, then starts the client Print() script.
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        if (gvItemFabric.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", this);
            return;
        }

        //检查是否使用演示版打印
        if ((GVar.IsDemo || GVar.IsNoneDog) && PubClass.GetSystemValue("print_demo_use") != "1")
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
            return;
        }

        objprint = new CommReport();
        string menuid = Request.QueryString["MenuId"].ToString();

        ReportParameter p1 = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter p2 = new ReportParameter("print_title", CommonBLL.GetMenuName(menuid).Trim());
        ReportParameter p3 = new ReportParameter("searchTime", "");

        ReportParameter[] reportParam = new ReportParameter[] { p1, p2, p3 };
        PagingBase pageModel = new PagingBase();
        // Asks FabricDataBind for all matching rows instead of a single page.
        pageModel.GeAllData = true;
        objprint.menuId = menuid;
        objprint.listDf = gvItemFabric.Columns;
        objprint.rptParam = reportParam;
        objprint.dtdata = this.FabricDataBind(pageModel).ResultDt;
        Session["ProCode_Bas_StoreInfo.PrintObj"] = objprint.dtdata.ToJson();
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>Print()</script>", false);
    }

}
