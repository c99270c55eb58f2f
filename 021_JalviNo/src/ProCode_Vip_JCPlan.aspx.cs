/*
 * Lists count-based (JC) plans in a paged grid, filtered either by a type tree or by a keyword
 * box, and opens a modal detail dialog to add, edit or copy a plan. The first load builds the tree
 * and binds the grid. gvItemFabric_Bind fills the grid's paging model through FabricDataBind,
 * which reads the tree selection, hidParent and the query mode held in strQurey. Row actions take
 * the selected row key from hidClsNo as "server_no|branch_no", and dialogs get btnRefresh's client
 * id so they can trigger a rebind. Printing loads every matching row into session as JSON, and
 * GetPrintObj hands it back to client script.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;
using NPOI.HSSF.Util;
using EVMETOR.ISHOP4.MODEL;

public partial class ProCode_Vip_JCPlan : BasePage
{
    /// <summary>
    /// Query mode kept in ViewState so it survives postbacks: "1" means keyword search, "0" means
    /// tree filter, and the unset empty value is handled like "0" by FabricDataBind.
    /// </summary>
    string strQurey
    {
        get { return ViewState["strQurey"] == null ? string.Empty : ViewState["strQurey"].ToString(); }
        set { ViewState["strQurey"] = value; }
    }
    BDBranchInfoBll _bif = new BDBranchInfoBll();
    BDBaseCodeBll _baseCodeBll = new BDBaseCodeBll();
    static string server_id = "";
    RmVipStoredInfoBll _storedInfoBll = new RmVipStoredInfoBll();
    RmVipStoredBll _sBll = new RmVipStoredBll();
    private PCBranchPriceBll _pcb = new PCBranchPriceBll();
    private CommReport objprint = new CommReport();
    static int index = 0;
    private SYSColumnsBll _objColumnBll = new SYSColumnsBll();
    protected void Page_Load(object sender, EventArgs e)
    {
        // The text box serves as its own placeholder: while it still holds the hint text it is
        // greyed, and any typed text is shown in black.
        if (txtQuery.Text == "关键字可输入编号、名称进行查询")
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
            // Popup mode swaps the toolbar for the select button; RowDataBound also hides several
            // detail columns in this mode.
            if (Request.QueryString["popup"] != null)
            {
                trToolbar.Visible = false;
                btnSelect.Visible = true;
            }
            else
            {
                btnSelect.Visible = false;
                trToolbar.Visible = true;
            }
            // These buttons only post back when the client function RunCheck, given hidClsNo's
            // client id, returns true; delete additionally asks for confirmation.
            btnModify.Attributes.Add("onclick", "if(!RunCheck('" + hidClsNo.ClientID + "')) return false;");
            btnCopy.Attributes.Add("onclick", "if(!RunCheck('" + hidClsNo.ClientID + "')) return false;");
            btnDelete.Attributes.Add("onclick", "if(!RunCheck('" + hidClsNo.ClientID + "')){return false; } "
                                                + "else if(!confirm('确认删除本条记录吗?')){return false;}else{} ");
            // Enter in the query box clicks btnQuery and returns false so the browser does not
            // submit the form a second way.
            txtQuery.Attributes.Add("onkeydown", "if(event.keyCode==13) {$('#" + btnQuery.ClientID + "').click();return false; }");
            //TreeNode子节点的选择事件客户端实现
            TVItemType.Attributes.Add("onclick", "tree_cilck();");
            // With an empty selection key the root node ends up selected unless some code_id trims
            // to empty.
            BindTree("");

            SetData();
            // BindTree always selects either the root or a child, so SelectedNode is set here.
            hidTreeSelectedValue.Value = TVItemType.SelectedNode.Value.Trim() + "," + TVItemType.SelectedNode.Text.Trim();
        }
        hidTreeSelectedValue.Value = "";

        BasePage.RegisterJs2("divHegith", "SetDivHegith(2, '', 'divQuery');SetDivTreeHeightIn5();", this.Page);
        BasePage.RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvItemFabric', 'SheetDetailDiv')", this.Page);
    }

    #region  绑定树
    private void BindTree(string selNode)
    {
        TVItemType.Nodes.Clear();
        // 创建根节点
        TreeNode node = new TreeNode("");
        node.Text = "类型";
        node.Value = "";
        bool isSelected = false;
        // One child per top-level JC type visible to the current operator, shown as
        // "[code_id]code_name"; for code "01" named "Gym" the text is "[01]Gym" and the value is
        // "01".
        DataTable dtTopClass = _baseCodeBll.SelectJCTypeByOper("JC", GVar.OperId);
        if (dtTopClass != null)
        {
            for (int i = 0; i < dtTopClass.Rows.Count; i++)
            {
                // 创建根节点下的子节点
                TreeNode firstNode = new TreeNode();
                firstNode.Text = "[" + dtTopClass.Rows[i]["code_id"].ToString() + "]" + dtTopClass.Rows[i]["code_name"].ToString();
                firstNode.Value = dtTopClass.Rows[i]["code_id"].ToString();
                firstNode.Expand();
                node.ChildNodes.Add(firstNode);
                // Matching the trimmed code against selNode keeps the previously chosen type
                // selected when the tree is rebuilt after a delete or refresh.
                if (dtTopClass.Rows[i]["code_id"].ToString().Trim().Equals(selNode))
                {
                    firstNode.Selected = true;
                    isSelected = true;
                }

            }
        }


        // The root is selected only when no child matched.
        node.Selected = !isSelected;

        TVItemType.Nodes.Add(node);
        node.Expand();

        hidTreeSelectedValue.Value = TVItemType.SelectedNode.Value.Trim() + "," + TVItemType.SelectedNode.Text.Trim();
    }
    #endregion

    /// <summary>
    /// 填充数据
    /// </summary>
    public void SetData()
    {
        // Going back to the first page before rebinding keeps a new filter from asking for a page
        // beyond its results.
        gvItemFabric.CurrentPageIndex = 0;
        gvItemFabric.DataTableBing();
    }

    public void gvItemFabric_Bind()
    {
        // Column settings for this menu and operator (type 1, the same type used by btnSet_Click)
        // are applied before the paging model is read, then FabricDataBind fills it and the result
        // is written back to the grid.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvItemFabric);
        PagingBase pm = ColumnsSetting.GetPagingModel(gvItemFabric);
        pm = FabricDataBind(pm);
        ColumnsSetting.SetPagingModel(pm, gvItemFabric);
    }
    public PagingBase FabricDataBind(PagingBase pageModel)
    {
        string codeid = "";
        string classno = SIString.TryStr(TVItemType.SelectedValue);
        // In keyword mode codeid is the typed text, or empty while the hint is shown; in tree mode
        // it is hidParent, which TVItemType_SelectedNodeChanged sets to the chosen type code or to
        // empty for the root. strQurey itself is also passed to GetPlanByID.
        if (strQurey == "1")
        {
            if (txtQuery.Text != "关键字可输入编号、名称进行查询")
            {
                codeid = txtQuery.Text.Trim();
            }
            else
            {
                codeid = "";
            }
        }
        else
        {
            if (TVItemType.SelectedNode != null)
            {
                codeid = hidParent.Text;
            }
        }
        string queryBranchNo = GVar.LoginBranchNo;
         
         
        Dictionary<string, string> dicParm = new Dictionary<string, string>();
        // Only the DataGrantBranch entry of the data-grant conditions is used; when it is absent
        // an empty string is passed.
        GetDataGrantConditions(ref dicParm);
        string dataGrantBranch = "";
        if(dicParm.ContainsKey("DataGrantBranch"))
        {
            dataGrantBranch = dicParm["DataGrantBranch"];
        }
        pageModel = _storedInfoBll.GetPlanByID(classno, queryBranchNo, codeid, strQurey, pageModel, dataGrantBranch,
                                               GVar.TradeType, GVar.OperId, GVar.IsAreaOper, GVar.CBranchAearNo);
        return pageModel;
    }
    protected void gvItemFabric_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Client script that opens the edit dialog for this row's server_no and branch_no;
            // Math.random makes each opened URL different.
            string strPage = "var iWidth=900;var iHeight=670;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;\r\n                        window.showModalDialog('JCPlanDetail.aspx?menuId=" + ScriptQueryValue(Request.QueryString["menuId"].ToString())
+ "&server_no=" + ScriptQueryValue(((System.Data.DataRowView)(e.Row.DataItem))["server_no"].ToString().Trim())
+ "&branch_no=" + ScriptQueryValue(((System.Data.DataRowView)(e.Row.DataItem))["branch_no"].ToString().Trim())
+ "&Refreshid=" + btnRefresh.ClientID
 + "&ComPage=1&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=修改方案; center=yes; scroll=no; resizable=no; status=no');";
            // GetColIndex gives a negative index when the column is not in the grid, in which case
            // the link setup is skipped.
            int idx = gvItemFabric.GetColIndex("server_no");
            // The cell's first control is a HyperLink; in the javascript: URL every "%" becomes
            // "%25" so the browser's decoding of the URL leaves the encoded values intact, e.g.
            // "a%26b" becomes "a%2526b" and is decoded back to "a%26b".
            if (idx >= 0)
            {
                ((HyperLink)e.Row.Cells[idx].Controls[0]).NavigateUrl = "javascript:" + strPage.Replace("%", "%25");
                ((HyperLink)e.Row.Cells[idx].Controls[0]).Style.Add("text-decoration", "underline");
                ((HyperLink)e.Row.Cells[idx].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[idx].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");

            }
            // In popup mode the stored, consumption, validity, stop and memo columns are hidden
            // per row; any exception here is ignored so row binding carries on.
            try
            {
                if (Request.QueryString["popup"] != null)
                {
                    idx = gvItemFabric.GetColIndex("stored_flag");
                    if (idx >= 0)
                    {
                        e.Row.Cells[idx].Visible = false;
                    }

                    idx = gvItemFabric.GetColIndex("consum_amt");
                    if (idx >= 0)
                    {
                        e.Row.Cells[idx].Visible = false;
                    }

                    idx = gvItemFabric.GetColIndex("consum_count");
                    if (idx >= 0)
                    {
                        e.Row.Cells[idx].Visible = false;
                    }
                    idx = gvItemFabric.GetColIndex("valid_days");
                    if (idx >= 0)
                    {
                        e.Row.Cells[idx].Visible = false;
                    }
                    idx = gvItemFabric.GetColIndex("stop_flag");
                    if (idx >= 0)
                    {
                        e.Row.Cells[idx].Visible = false;
                    }
                    idx = gvItemFabric.GetColIndex("memo");
                    if (idx >= 0)
                    {
                        e.Row.Cells[idx].Visible = false;
                    }
                }
            }
            catch (Exception)
            {

            }
        }
    }
    #region 树选择改变
    /// <summary>
    /// 树选择改变
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void TVItemType_SelectedNodeChanged(object sender, EventArgs e)
    {
        // Choosing the root node (text "类型") clears the type filter; otherwise the node's code
        // becomes the filter. The value goes to hidParent for FabricDataBind, the keyword box is
        // reset to its hint and the mode switches to "0".
        if (TVItemType.SelectedNode.Text == "类型")
        {
            server_id = "";
            TVItemType.SelectedNode.Value = "";
        }
        else
        {
            server_id = TVItemType.SelectedValue.Trim();
        }
        hidParent.Text = server_id;
        hidTreeSelectedValue.Value = TVItemType.SelectedNode.Value.Trim() + "," + TVItemType.SelectedNode.Text.Trim();
        txtQuery.Text = "关键字可输入编号、名称进行查询";
        txtQuery.ForeColor = System.Drawing.Color.Silver;
        strQurey = "0";
        SetData();
    }
    #endregion

    #region 方特设置

    public void btnSet_Click(object sender, EventArgs e)
    {
        string menuId = Request.QueryString["menuId"].ToString();
        int type = 1;
        // Opens the column-settings window for this menu with type 1, passing btnRefresh's id so
        // the grid can be rebound afterwards.
        BasePage.OpenColumnsSettingWindow(menuId, type, GVar.OperId, gvItemFabric, this.Page, btnRefresh.ClientID, "BranchWarehouse");
    }
    #endregion

    #region button 方法
    #region 添加
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // The root node has an empty value, so a concrete type must be chosen before adding.
        if (TVItemType.SelectedNode == null || string.IsNullOrEmpty(TVItemType.SelectedValue))
        {
            BasePage.Alert("请选择添加计次类型！", this.Page);
            return;
        }

        string strPage = "var iWidth=900;var iHeight=670;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        // The new-plan dialog gets the type code as server_id and the node text, such as
        // "[01]Gym", as value.
        ScriptManager.RegisterStartupScript(this.Page, GetType(), "SHOW", "<script> " + strPage + " window.showModalDialog('JCPlanDetail.aspx?menuId=" + ScriptQueryValue(Request.QueryString["menuId"].ToString())
 + "&server_id=" + ScriptQueryValue(this.TVItemType.SelectedValue) +
 "&Refreshid=" + btnRefresh.ClientID + "&value=" + ScriptQueryValue(TVItemType.SelectedNode.Text) + "&ComPage=1&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=方案新增; center=yes; scroll=no; resizable=no; status=no');</script>", false);

    }

    /// <summary>
    /// URL-encodes first and then escapes for a JavaScript string, so the value fits both as a
    /// query component and inside the single-quoted script literal; "a b&amp;c" becomes "a+b%26c".
    /// </summary>
    private static string ScriptQueryValue(string value)
    {
        return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(value));
    }
    #endregion

    #region 修改
    protected void btnModify_Click(object sender, EventArgs e)
    {
        index = gvItemFabric.CurrentPageIndex;
        // The key has the form "server_no|branch_no"; "P001|0001" gives server "P001" and branch
        // "0001". With fewer than two parts no dialog is opened.
        string[] s = hidClsNo.Text.Split('|');
        if (s.Length <= 1)
            return;
        string strPage = "var iWidth=900;var iHeight=670;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        ScriptManager.RegisterStartupScript(this.Page, GetType(), "SHOW", "<script> " + strPage + "window.showModalDialog('JCPlanDetail.aspx?menuId=" + ScriptQueryValue(Request.QueryString["menuId"].ToString())
 + "&branch_no=" + ScriptQueryValue(s[1])
 + "&server_no=" + ScriptQueryValue(s[0].ToString().Trim())
 + "&Refreshid=" + btnRefresh.ClientID
 + "&ComPage=1&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=修改方案; center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }
    #endregion

    #region 复制
    protected void btnCopy_Click(object sender, EventArgs e)
    {
        index = gvItemFabric.CurrentPageIndex;
        string[] s = hidClsNo.Text.Split('|');
        if (s.Length <= 1)
            return;
        string strPage = "var iWidth=900;var iHeight=670;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        // Same dialog as modify, with isCopy=1 added to the query.
        ScriptManager.RegisterStartupScript(this.Page, GetType(), "SHOW", "<script> " + strPage + "window.showModalDialog('JCPlanDetail.aspx?menuId=" + ScriptQueryValue(Request.QueryString["menuId"].ToString())
 + "&branch_no=" + ScriptQueryValue(s[1])
 + "&server_no=" + ScriptQueryValue(s[0].ToString().Trim())
 + "&Refreshid=" + btnRefresh.ClientID
 + "&isCopy=1"
 + "&ComPage=1&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=修改方案; center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }
    #endregion

    #region 刷新
    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        // Rebinds without resetting the page index, unlike SetData; the detail dialogs get this
        // button's client id through Refreshid.
        gvItemFabric.DataTableBing();
    }
    #endregion

    #region 删除
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string titleId = hidClsNo.Text.Trim();
        string[] titleIds = titleId.Split('|');
        // A key without a branch part is reported as a failed delete.
        if (titleIds.Length <= 1)
        {
            BasePage.Alert("删除失败！", this.Page);
            return;
        }
        titleId = titleIds[0];
        string branchNoOfProject = titleIds[1];

        // Checks run in order (operator permission, recharge records for the plan and branch,
        // linked packages, duplicate plan number), and the first one that hits shows its message
        // and stops before anything is deleted.
        if (!_sBll.CanModify(titleId, GVar.LoginBranchNo, GVar.TradeType, GVar.OperId, GVar.IsAreaOper, GVar.CBranchAearNo))
        {
            BasePage.Alert("无权限删除该计次方案", this.Page);
            return;
        }
        if (_sBll.IsJCPlanExist(titleId, branchNoOfProject))
        {
            BasePage.Alert("该方案存在计次充值信息无法删除！", this.Page);
            return;
        }
        if (_sBll.IsJCPlanLinkJCPackage(titleId))
        {
            BasePage.Alert("此计次方案已有相关联的计次套餐或者计次充值记录，不允许删除 ！", this.Page);
            return;
        }
        if (_sBll.IsDuplicate(titleId))
        {
            BasePage.Alert(string.Format("方案编号[{0}]存在重复记录，请联系代理商修改编号！", titleId), this.Page);
            return;
        }
        // A positive count of affected rows counts as success.
        if (_storedInfoBll.Delete(titleId, branchNoOfProject) > 0)
        {
            BasePage.Alert("删除成功！", this.Page);
            hidTreeSelectedValue.Value = "";
        }
        else
        {
            BasePage.Alert("删除失败！", this.Page);
            return;
        }
        // After a successful delete the tree is rebuilt keeping the chosen type, the grid returns
        // to page 0 and the row key is cleared.
        BindTree(hidParent.Text.Trim());
        SetData();
        hidClsNo.Text = "";
    }
    #endregion

    #region 检索
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // FabricDataBind reads txtQuery itself, so setting strQurey to "1" is what makes the
        // keyword take effect.
        if (txtQuery.Text == "关键字可输入编号、名称进行查询")
        { server_id = ""; }
        else { server_id = txtQuery.Text.Trim(); }

        strQurey = "1";
        SetData();
    }
    #endregion
    #endregion
    #region 增删改 后刷新按钮
    /// <summary>
    /// 刷新前端树
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void hidBtn_Click(object sender, EventArgs e)
    {
        // Rebuilds the tree with the current type still selected and rebinds from page 0.
        BindTree(hidParent.Text.Trim());
        SetData();
    }
    #endregion

    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // Printing is refused for an empty grid, and in demo mode unless the system value
        // print_demo_use is "1".
        if (gvItemFabric.RowCount == 0)
        {
            BasePage.Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }
        if (GVar.IsDemo)
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript((Page)this, this.GetType(), "commprint", "<script>alert('演示版状态下,不支持打印功能！');</script>", false);
                return;
            }
        }
        CommReport objprint = new CommReport();
        string menuId = Request.QueryString["MenuId"].ToString();
        Microsoft.Reporting.WebForms.ReportParameter p1 = new Microsoft.Reporting.WebForms.ReportParameter("inoper_id", GVar.OperName);
        Microsoft.Reporting.WebForms.ReportParameter p2 = new Microsoft.Reporting.WebForms.ReportParameter("print_title", CommonBLL.GetMenuName(menuId).Trim());
        Microsoft.Reporting.WebForms.ReportParameter p3 = new Microsoft.Reporting.WebForms.ReportParameter("searchTime", "");
        Microsoft.Reporting.WebForms.ReportParameter[] p = { p1, p2, p3 };
        // GeAllData set to true asks for every matching row instead of one page, using the same
        // filters as the grid.
        PagingBase pb = new PagingBase();
        pb.GeAllData = true;
        objprint.menuId = menuId;
        objprint.listDf = gvItemFabric.Columns;
        objprint.rptParam = p;
        objprint.dtdata = FabricDataBind(pb).ResultDt;

        // The rows are kept in session as JSON under a page-specific key; the client Print()
        // script is registered to run afterwards and can fetch them through GetPrintObj.
        Session["ProCode_Vip_JCPlan.PrintObj"] = objprint.dtdata.ToJson();
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>Print()</script>", false);
    }

    /// <summary>
    /// Page method with session access; it returns null when no print has been prepared in this
    /// session.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public static Object GetPrintObj()
    {
        return HttpContext.Current.Session["ProCode_Vip_JCPlan.PrintObj"];
    }

}
