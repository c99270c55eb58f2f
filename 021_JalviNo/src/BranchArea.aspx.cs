/*
 * Maintains a hierarchy of branch areas: a tree lists every area by parent code, and a paged grid
 * lists areas filtered by the selected node and a keyword. Codes are prefixes: each level adds two
 * characters to the parent's code, so every ancestor's code starts the code of its descendants.
 * Insert and Modify open one shared form, and the hidden box hidClsNo decides whether Save inserts
 * (when it is empty) or updates (when it holds the code picked in the grid). After each successful
 * change the tree is rebuilt from hidParentCls and the grid is rebound. Printing stores the full
 * filtered result in session as JSON, and GetPrintObj reads it back.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.Common;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.BLL;
using System.Xml.Serialization;
using System.Web.Services;

public partial class ProCode_Bas_BranchArea : BasePage
{
    private BDBaseCodeBll _bcb = new BDBaseCodeBll();
    /// <summary>
    /// Business object behind every tree and grid query, existence check, insert, update and delete
    /// on areas.
    /// </summary>
    private BDBranchAreaBll _bab = new BDBranchAreaBll();
    private CommReport objprint = new CommReport();
    private SYSColumnsBll _objColumnBll = new SYSColumnsBll();

    #region 页面方法
    protected void Page_Load(object sender, EventArgs e)
    {
        // The query box shows a hint text in grey and a real keyword in black. FabricDataBind and
        // GetData compare against the same literal and treat it as no keyword, so all three
        // comparisons must change together.
        if (this.txtQuery.Text == "关键字可输入编码、名称进行查询")
        {
            this.txtQuery.ForeColor = System.Drawing.Color.Silver;
        }
        else
        {
            this.txtQuery.ForeColor = System.Drawing.Color.Black;
        }
        if (!IsPostBack)
        {
            // Client hooks are attached on the first request only. RunCheck gets the client id of
            // hidClsNo, so Modify and Delete are checked against the code that the grid link
            // writes there. Enter in the query box clicks the query button and returns false to
            // stop the browser's default submit.
            btnSave.Attributes.Add("onclick", "if(!SaveCheck()) return false;");
            btnSave.Attributes.Add("onkeydown", "if(event.keyCode==13) {$('#" + btnSave.ClientID + "').click();}");
            btnModify.Attributes.Add("onclick", "if(!RunCheck('"+hidClsNo.ClientID+"')) return false;");
            btnDelete.Attributes.Add("onclick", "if(!RunCheck('" + hidClsNo.ClientID + "')){return false; } else if(!confirm('确认删除本条记录吗?')){return false;} ");
            txtQuery.Attributes.Add("onkeydown", "if(event.keyCode==13) {$('#" + btnQuery.ClientID + "').click();return false;}");
            BindTree("");
            SetData();
        }
        // These are registered on every request, including postbacks, so the layout scripts run
        // again after each refresh.
        BasePage.RegisterJs2("divHegith", "SetDivHegith(2, '', 'divQuery');", this.Page);
        BasePage.RegisterJs2("divHegith2", "SetDivTreeHeightIn5();", this.Page);
        BasePage.RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvItemFabric', 'SheetDetailDiv')", this.Page);
    }
    #endregion

    #region 方法

    /// <summary>
    /// 区域树
    /// </summary>
    /// <param name="selNode"></param>
    private void BindTree(string selNode)
    {

        // Rebuilds the tree from a single fetch. Rows with an empty parent go under a fixed root,
        // and AddChilNode adds their descendants when has_child is 1. The node whose code equals
        // selNode is marked selected.
        this.TVItemType.Nodes.Clear();
        //绑定大类
        DataTable dtSub = _bab.GetBranchAreaAll("");
        // With no data, the tree stays empty and does not even get the root node.
        if (dtSub == null)
            return;
        bool hasSel = false;
        // The root's value is empty, so choosing it makes FabricDataBind pass an empty area code
        // and lets btnInsert_Click create top-level areas.
        TreeNode root2 = new TreeNode("所有区域", "");
        root2.Expanded = true;
        foreach (DataRow drow in dtSub.Rows)
        {
            TreeNode node = new TreeNode();
            if (drow["branch_cls_parent"].ToString().Trim().Equals(""))
            {
                node.Text = "[" + drow["branch_clsno"].ToString().Trim() + "]" + drow["branch_clsname"].ToString().Trim();
                node.Value = drow["branch_clsno"].ToString().Trim();
                node.Expanded = false;
                if (drow["branch_clsno"].ToString().Trim().Equals(selNode))
                {
                    node.Selected = true;
                    hasSel = true;
                }

                //2级分类
                if (drow["has_child"].ToString().Trim().Equals("1"))
                {
                    AddChilNode(node, dtSub, hasSel, selNode);
                }

                root2.ChildNodes.Add(node);
            }

            // This is a prefix match: with selNode 0102, the top-level row 01 is expanded. With an
            // empty selNode nothing matches.
            if (selNode.StartsWith(drow["branch_clsno"].ToString().Trim()))
            {
                node.Expanded = true;
            }
            else
            {
                node.Expanded = false;
            }

        }
        this.TVItemType.Nodes.Add(root2);
    }

    /// <summary>
    /// 加子类
    /// </summary>
    /// <param name="fnode">父类TreeNode</param>
    /// <param name="dtAll">所有类</param>
    /// <param name="hasSel">是否已为默认选择</param>
    private void AddChilNode(TreeNode fnode, DataTable dtAll, bool hasSel, string selNode)
    {
        // Children are matched by exact parent code in the table already fetched, so the whole
        // hierarchy comes from BindTree's single query.
        DataRow[] drow = dtAll.Select("branch_cls_parent='" + fnode.Value + "'");
        foreach (DataRow node in drow)
        {
            TreeNode node2 = new TreeNode();
            node2.Text = "[" + node["branch_clsno"].ToString().Trim() + "]" + node["branch_clsname"].ToString().Trim();
            node2.Value = node["branch_clsno"].ToString().Trim();
            if (node["branch_clsno"].ToString().Trim().Equals(selNode))
            {
                node2.Selected = true;
            }

            //下级分类
            if (node["has_child"].ToString().Trim().Equals("1"))
            {
                // Recursion goes one call deeper per level and stops at rows whose has_child is
                // not 1.
                AddChilNode(node2, dtAll, false, selNode);
            }

            fnode.ChildNodes.Add(node2);
            node2.Expanded = false;
            // Opens only the nodes on the path to the selected code. With selNode 010203, nodes
            // 01, 0102 and 010203 open. Codes longer than 12 characters (six levels of two
            // characters) stay collapsed.
            if ((selNode.Trim() != "") && selNode.StartsWith(node2.Value.Trim()) && node2.Value.Trim().Length <= 12)
            {
                node2.Expanded = true;
            }

        }
    }
    #endregion
    #region 按钮事件
    /// <summary>
    /// 选择分类触发事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void TVItem_clsno_SelectedNodeChanged(object sender, EventArgs e)
    {
        // Clearing hidClsNo makes the next Save insert. hidParentCls records the chosen node so
        // BindTree can restore it after a save or delete. The grid goes back to its first page
        // before rebinding.
        this.hidClsNo.Text = "";
        if (TVItemType.SelectedNode.ChildNodes != null)
        {
            this.hidParentCls.Text = TVItemType.SelectedNode.Value;
        }
        else if (this.TVItemType.SelectedNode.Parent != null)
        {

            this.hidParentCls.Text = TVItemType.SelectedNode.Parent.Value;
        }
        this.gvItemFabric.CurrentPageIndex = 0;
        this.gvItemFabric.DataTableBing();
    }

    protected void gvItemFabric_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            string clsNoJs = HttpUtility.JavaScriptStringEncode((e.Row.DataItem as DataRowView)["branch_clsno"].ToString()).Replace("%", "\\u0025");
            string strscript2 = "  document.getElementById('" + hidClsNo.ClientID + "').value='" + clsNoJs + "';";
            strscript2 = strscript2 + " document.all." + btnModify.ClientID + ".click();";

            //修改Hyperlink
            int colindex = gvItemFabric.GetColIndex("branch_clsno");
            // Only a found code column (index 0 or more) gets the link. Its first control is cast
            // to HyperLink.
            if (colindex >= 0)
            {
                ((HyperLink)e.Row.Cells[colindex].Controls[0]).NavigateUrl = "javascript:" + strscript2;
                ((HyperLink)e.Row.Cells[colindex].Controls[0]).Style.Add("text-decoration", "underline");
                ((HyperLink)e.Row.Cells[colindex].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[colindex].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");
            }
        }
    }

    public void SetData()
    {

        this.gvItemFabric.DataTableBing();
    }

    protected void btnQuery_Click(object sender, EventArgs e)
    {
        SetData();
    }

    public void gvItemFabric_Bind()
    {
        // The column layout is loaded for this menu, colType 1 and the current operator. The
        // grid's paging model then goes through FabricDataBind and the filled model goes back to
        // the grid. Request["menuId"] must be present, because Trim on null throws.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, BasePage.GVar.OperId, gvItemFabric);
        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvItemFabric);

        pageModel = FabricDataBind(pageModel);

        ColumnsSetting.SetPagingModel(pageModel, gvItemFabric);
    }

    /// <summary>
    /// 根据左边树选中的区域和关键字分页查询区域资料．
    /// </summary>
    /// <param name="pageModel">分页参数</param>
    public PagingBase FabricDataBind(PagingBase pageModel)
    {
        // With no selected node, or with the root selected, the area code is empty.
        string TreeViewSelectNodeValue = "";
        if (TVItemType.SelectedNode != null)
        {
            TreeViewSelectNodeValue = TVItemType.SelectedNode.Value.Trim();
        }
        string strKey = txtQuery.Text.Trim().ToString();
        if (txtQuery.Text.Trim().ToString() == "关键字可输入编码、名称进行查询")
        {
            strKey = "";
        }
        return _bab.GetBranchByID(strKey, TreeViewSelectNodeValue, pageModel);
    }

    /// <summary>
    /// 字段设置
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSet_Click(object sender, EventArgs e)
    {
        // colType 1 must match the value used in gvItemFabric_Bind, or the settings window would
        // edit a different column set from the one the grid loads.
        string menuId = Request.QueryString["menuId"].ToString();
        int colType = 1;//此为查询结果列定义，是在SYSColumns表中对应的colType的值
        BasePage.OpenColumnsSettingWindow(menuId, colType, BasePage.GVar.OperId, gvItemFabric, this.Page, btnQuery.ClientID, "BranchArea");
    }

    protected void TVItemType_SelectedNodeChanged(object sender, EventArgs e)
    {
        SetData();
    }

    /// <summary>
    /// 增加区域
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // branch_cls_level is the configured depth and defaults to 3. Because each level adds two
        // characters, a parent whose code is 2×level characters or longer is already at the
        // deepest level. With level 3, parent 0102 (4 characters) may take a child, but 010203 (6
        // characters) is refused.
        string branchArea = PubClass.GetSystemValue("branch_cls_level", "3");
        if (branchArea == "6")
        {
            if ((this.TVItemType.SelectedNode != null) && this.TVItemType.SelectedNode.Value.Length >= 12)//如果是第六级和六级以上
            {
                Alert("目前系统设定无法新增6级以上区域!", this.Page);
                return;
            }
        }
        else if(branchArea=="5")
        {
            if ((this.TVItemType.SelectedNode != null) && this.TVItemType.SelectedNode.Value.Length >= 10)//如果是第五级和五级以上
            {
                Alert("目前系统设定无法新增5级以上区域!", this.Page);
                return;
            }
        }
        else if (branchArea == "4")
        {
            if ((this.TVItemType.SelectedNode != null) && this.TVItemType.SelectedNode.Value.Length >= 8)//如果是第四级和四级以上
            {
                Alert("目前系统设定无法新增4级以上区域!", this.Page);
                return;
            }
        }
        else if (branchArea == "3")
        {
            if ((this.TVItemType.SelectedNode != null) && this.TVItemType.SelectedNode.Value.Length >= 6)//如果是第三级和三级以上
            {
                Alert("目前系统设定无法新增3级以上区域!", this.Page);
                return;
            }
        }
        else if (branchArea == "2")
        {
            if ((this.TVItemType.SelectedNode != null) && !String.IsNullOrEmpty(TVItemType.SelectedNode.Value) && TVItemType.SelectedNode.Value.Length >= 4)//如果是第二级和二级以上
            {
                Alert("目前系统设定无法新增2级以上区域!", this.Page);
                return;
            }
        }
        else if (branchArea == "1")
        {
            // At level 1, selecting any node other than the root blocks the insert, so only
            // top-level areas can be created.
            if ((this.TVItemType.SelectedNode != null) && !String.IsNullOrEmpty(TVItemType.SelectedNode.Value))//如果是第一级和一级以上
            {
                Alert("目前系统设定无法新增1级以上区域!", this.Page);
                return;
            }
        }

        // The parent label holds either the selected code or the root text; btnSave_Click turns
        // the root text back into an empty parent.
        if (this.TVItemType.SelectedNode == null || String.IsNullOrEmpty(TVItemType.SelectedNode.Value))
            lbParentNo.Text = "所有区域";
        else
            lbParentNo.Text = this.TVItemType.SelectedNode.Value;
        this.txtCodeID.Text = "";
        this.txtCodeName.Text = "";
        this.txtCodeID.Enabled = true;
        this.txtMemo.Text = "";
        this.chkInsert.Enabled = true;
        // An empty hidClsNo tells btnSave_Click that the form is in insert mode.
        this.hidClsNo.Text = "";
        this.txtCodeID.Focus();
        BasePage.RegisterJs("OpenFrom();", this.Page);
    }

    /// <summary>
    /// 保存或修改操作
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        string strAlert = string.Empty;
        // An empty hidClsNo means insert. Otherwise it holds the code loaded by btnModify_Click,
        // and Save updates that row.
        if (this.hidClsNo.Text == "")//新增
        {
            string str = this.lbParentNo.Text.ToString().Trim() == "所有区域" ? "" : this.lbParentNo.Text.ToString().Trim();
            string strclsid = txtCodeID.Text.Trim();
            string strclsname = txtCodeName.Text;
            string strmemo = txtMemo.Text;

            t_bd_branch_area _branchModel = new t_bd_branch_area();
            // The full code is the parent code plus the two typed characters: parent 01 and input
            // 03 give 0103, and with the root as parent the code is just 03. Both values are
            // upper-cased before the checks and the insert, so 0a and 0A produce the same code.
            _branchModel.branch_clsno = str + strclsid;
            _branchModel.branch_clsname = strclsname;
            _branchModel.branch_cls_parent = str;


            _branchModel.branch_clsno = _branchModel.branch_clsno.ToUpper(); //区域编码大写
            _branchModel.branch_cls_parent = _branchModel.branch_cls_parent.ToUpper();//区域编码大写

            if (strclsname.Trim() == "")
            {
                BasePage.Alert("请输入区域名称！", this.Page);
                BasePage.RegisterJs("OpenFrom();", this.Page);
                return;
            }
            // Requiring exactly two characters keeps the length-based level limits in
            // btnInsert_Click and AddChilNode correct.
            if (strclsid.Length != 2)
            {
                BasePage.Alert("请输入两位的区域编码！", this.Page);
                BasePage.RegisterJs("OpenFrom();", this.Page);
                txtCodeID.Focus();
                return;
            }
            // Duplicates are checked first on the full upper-cased code, then on the name together
            // with the new code.
            if (_bab.Exists(_branchModel.branch_clsno, "B"))
            {
                BasePage.Alert("已存在此区域编码,请重新输入！", this.Page);
                txtCodeID.Text = "";
                txtCodeID.Focus();
                BasePage.RegisterJs("OpenFrom();", this.Page);
                return;
            }
            if(_bab.ExistsBranchClsName(strclsname,_branchModel.branch_clsno))
            {
                BasePage.Alert("已存在此区域名称,请重新输入！", this.Page);
                txtCodeName.Text = "";
                txtCodeName.Focus();
                BasePage.RegisterJs("OpenFrom();", this.Page);
                return;
            }

            int i = _bab.Insert(_branchModel);
            if (i > 0)
            {
                // Rebuilding with hidParentCls keeps the node the user last chose selected and its
                // ancestors expanded.
                BindTree(this.hidParentCls.Text.Trim());
                strAlert = " 区域信息增加成功!";
                SetData();
            }
            else
            {
                strAlert = " 区域信息增加失败!";
            }
        }
        else//修改
        {
            // btnModify_Click filled and disabled the code box, so the stored code is used as it
            // is, without adding the parent prefix. Only the name and parent change.
            string str = this.lbParentNo.Text.ToString().Trim()=="所有区域"?"": this.lbParentNo.Text.ToString().Trim();
            string strclsid = txtCodeID.Text;
            string strclsname = txtCodeName.Text;
            string strmemo = txtMemo.Text;

            t_bd_branch_area _branchModel = new t_bd_branch_area();
            _branchModel.branch_clsno = strclsid;
            _branchModel.branch_clsname = strclsname;
            _branchModel.branch_cls_parent = str;


            if (strclsname.Trim() == "")
            {
                BasePage.Alert("请输入区域名称！", this.Page);
                BasePage.RegisterJs("OpenFrom();", this.Page);
                return;
            }

            if (_bab.ExistsBranchClsName(strclsname, strclsid))
            {
                BasePage.Alert("已存在此区域名称,请重新输入！", this.Page);
                txtCodeName.Text = "";
                txtCodeName.Focus();
                BasePage.RegisterJs("OpenFrom();", this.Page);
                return;
            }

            int i = _bab.Update(_branchModel);
            if (i > 0)
            {
                BindTree(this.hidParentCls.Text.Trim());
                strAlert = " 区域信息修改成功!";
                SetData();
            }
            else
            {
                strAlert = " 区域信息修改失败!";
            }
            txtCodeName.Focus();
        }

        // With "insert again" checked, the form stays open and is cleared for the next entry, and
        // lbParentNo keeps the same parent. Otherwise the form closes. Modify mode unchecks and
        // disables this box, so the reopen path follows inserts.
        if (chkInsert.Checked == true)
        {
            BasePage.RegisterJs("OpenFrom();", this.Page);
            this.txtCodeID.Text = "";
            this.txtCodeID.Enabled = true;
            this.txtCodeName.Text = "";
            this.hidClsNo.Text = "";
            this.txtMemo.Text = "";
            chkInsert.Checked = true;
            this.txtCodeID.Focus();
        }
        else
        {
            BasePage.RegisterJs("CloseFrom();", this.Page);
        }

        //提示框
        if (!string.IsNullOrEmpty(strAlert))
        {
            BasePage.Alert(strAlert, this.Page);
        }
    }

    /// <summary>
    /// 区域修改,在gvItemFabric控件中用JavaScript调用
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        // hidClsNo was set by the grid link's script. The row is read back from the store so the
        // form shows the saved values. The code box is locked and "insert again" is turned off, so
        // Save takes the update path for this code.
        string strid = this.hidClsNo.Text.Trim();

        DataTable dtItemTypeInfo = _bab.GetBranchClsInfo(strid);

        this.txtCodeName.Text = "";

        this.txtCodeID.Text = dtItemTypeInfo.Rows[0]["branch_clsno"].ToString();
        this.txtCodeName.Text = dtItemTypeInfo.Rows[0]["branch_clsname"].ToString();
        if (dtItemTypeInfo.Rows[0]["branch_cls_parent"].ToString().Trim() != "")
        {
            this.lbParentNo.Text = dtItemTypeInfo.Rows[0]["branch_cls_parent"].ToString().Trim();
        }
        else
        {
            lbParentNo.Text = "所有区域";
        }
        this.txtCodeID.Enabled = false;

        this.chkInsert.Checked = false;
        this.chkInsert.Enabled = false;

        this.txtCodeName.Focus();
        BasePage.RegisterJs("OpenFrom();", this.Page);
    }

    /// <summary>
    /// 区域删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Deletion is refused while any branch refers to the area or any sub-area exists, so no
        // branch or child is left pointing at a missing area.
        string strid = this.hidClsNo.Text;
        if (String.IsNullOrEmpty(strid))
            return;

        //是否存在仓库信息
        DataTable dt = _bab.GetBranchByareaNo(strid);
        if (dt.Rows.Count > 0)
        {
            BasePage.Alert("该区域下存在仓库信息，不允许删除！", this.Page);
            // Clearing the code stops a later Save from treating the form as an edit of this row.
            this.hidClsNo.Text = "";
            return;
        }

        if (_bab.IsHaveSubCls(strid))
        {
            BasePage.Alert("该区域下存在子区域信息，请先删除子区域信后再删除！", this.Page);
            this.hidClsNo.Text = "";
            return;
        }

        int i = _bab.Delete(strid, "B");

        if (i > 0)
        {
            BasePage.Alert("删除成功！", this.Page);
        }
        else
        {
            BasePage.Alert("删除失败！", this.Page);
        }

        this.hidClsNo.Text = "";
        // The tree and grid are rebuilt whether or not the delete succeeded, with the previously
        // chosen node kept selected.
        this.BindTree(this.hidParentCls.Text.Trim());
        this.SetData();
    }

    /// <summary>
    /// 取消操作
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        // Clearing hidClsNo resets the edit state, so the next Save inserts.
        this.hidClsNo.Text = "";
        this.txtCodeID.Text = "";
        this.txtCodeName.Text = "";
        BasePage.RegisterJs("CloseFrom();", this.Page);
    }

    #endregion

    /// <summary>
    /// Runs an unpaged keyword search over all areas, ignoring the tree selection; the hint text
    /// counts as no keyword.
    /// </summary>
    public DataTable GetData()
    {
        string strKey = txtQuery.Text.Trim().ToString();
        if (txtQuery.Text.Trim().ToString() == "关键字可输入编码、名称进行查询")
        {
            strKey = "";
        }
        return _bab.GetBranch(strKey);

    }

    protected void btnPrint_Click(object sender, EventArgs e)
    {
        if (gvItemFabric.RowCount == 0)//当前列表是否有数据
        {
            BasePage.Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }

        // When GVar.IsDemo or GVar.IsNoneDog is set, printing continues only if the system value
        // print_demo_use is 1.
        if (BasePage.GVar.IsDemo||BasePage.GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }

        CommReport report = new CommReport();

        // MenuId must be in the query string; if it is missing, ToString on null throws here.
        string menuId = this.Request.QueryString["MenuId"].ToString();

        Microsoft.Reporting.WebForms.ReportParameter param1 = new Microsoft.Reporting.WebForms.ReportParameter("inoper_id", BasePage.GVar.OperName);
        Microsoft.Reporting.WebForms.ReportParameter param2 = new Microsoft.Reporting.WebForms.ReportParameter("print_title", CommonBLL.GetMenuName(menuId).Trim());
        Microsoft.Reporting.WebForms.ReportParameter param3 = new Microsoft.Reporting.WebForms.ReportParameter("searchTime", "");

        Microsoft.Reporting.WebForms.ReportParameter[] para = new Microsoft.Reporting.WebForms.ReportParameter[] { param1, param2, param3 };


        // Uses the same tree-and-keyword filter as the grid, but on a fresh paging model with
        // GeAllData set instead of the grid's current page.
        PagingBase pModel = new PagingBase();
        pModel.GeAllData = true;

        report.menuId = menuId;
        report.listDf = this.gvItemFabric.Columns;//打印格式grid
        report.rptParam = para;
        report.dtdata = this.FabricDataBind(pModel).ResultDt;//打印数据

        // GetPrintObj reads this same session key, so the two names must match.
        Session["BranchArea_PrintObj"] = report.dtdata.ToJson();
        ScriptManager.RegisterStartupScript(this.Page, Page.GetType(), "onrptprint", "<script>Print();</script>", false);
    }

    /// <summary>
    /// EnableSession lets this static page method reach Session. It returns whatever the last print
    /// in this session stored, or null if nothing was stored.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static object GetPrintObj()
    {
        return HttpContext.Current.Session["BranchArea_PrintObj"];
    }
}
