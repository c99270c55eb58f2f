/*
 * Maintains the base codes of branch cost types. A tree of code types comes from BDBaseCodeBll,
 * and the grid lists the codes of the selected type. A popup panel handles insert and modify, and
 * the page also deletes codes, opens column settings and prints. The hidden box hidClsNo carries
 * the mode between requests: empty means the next save inserts, and a code ID means it updates
 * that code. The grid row links fill hidClsNo in the browser. Printing puts a CommReport in the
 * session under "pintQryData", and the page method GetPrintObj returns its data as JSON to the
 * client script.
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
using EVMETOR.ISHOP4.MODEL;
using Microsoft.Reporting.WebForms;

public partial class ProCode_Bas_BranchCostType : BasePage
{    
    /// <summary>
    /// Business object behind every tree, grid, existence check, insert, update and delete call on
    /// this page.
    /// </summary>
    private EVMETOR.ISHOP4.BLL.BDBaseCodeBll _bcb = new EVMETOR.ISHOP4.BLL.BDBaseCodeBll();
    CommReport objprint = new CommReport();
    EVMETOR.ISHOP4.BLL.SYSColumnsBll _objColumnBll = new EVMETOR.ISHOP4.BLL.SYSColumnsBll();
    protected void Page_Load(object sender, EventArgs e) {
        if (!IsPostBack) {
            // After Save loses focus, focus returns to the code ID box, or to the name box if
            // focusing the ID box throws.
            this.btnSave.Attributes.Add("onblur", "try{document.all." + this.txtCodeID.ClientID + ".focus();}catch(e){document.all." + this.txtCodeName.ClientID + ".focus();}");
            // The Save postback only goes ahead when the client-side SaveCheckCode returns true.
            this.btnSave.Attributes.Add("onclick", "if(!SaveCheckCode()) return false;");
            this.btnSave.Attributes.Add("onkeydown", "if(event.keyCode==13) {$('#" + this.btnSave.ClientID + "').click();}");
            // Modify and Delete post back only when RunCheck passes for the hidClsNo box; Delete
            // also asks the user to confirm.
            this.btnModify.Attributes.Add("onclick", "if(!RunCheck('" + this.hidClsNo.ClientID + "')) return false;");
            this.btnDelete.Attributes.Add("onclick", "if(!RunCheck('" + this.hidClsNo.ClientID + "')){return false; } else if(!confirm('确认删除本条记录吗?')){return false;} ");
            // The tree is built only on the first load because TreeView nodes persist in view
            // state, so rebuilding on postback would add a second root.
            BindTree();
            SetData();
        }
        // Registered on every request, including postbacks, so the layout and header scripts run
        // again after each round trip.
        RegisterJs2("divHegith", "SetDivHegith(1, '', 'divQuery');SetDivTreeHeightIn5();", Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvItemFabric', 'SheetDetailDiv')", Page);
    }
    /// <summary>
    /// 绑定树
    /// </summary>
    private void BindTree()
    {
        // The root node gets no Value, so its Value equals its Text, which is why the handlers
        // compare SelectedValue with "代码类别".
        TreeNode trNode = new TreeNode("代码类别");
        DataTable dtClassType = _bcb.SelectBranchCostCode();
        for (int i = 0; i < dtClassType.Rows.Count; i++)
        {
            TreeNode childNode = new TreeNode();         
            // Column 1 holds the type number and column 0 the name, so a row ("Rent", "01") shows
            // as "[01]Rent" with value "01".
            childNode.Text = "[" + dtClassType.Rows[i][1].ToString() + "]" + dtClassType.Rows[i][0].ToString();
            childNode.Value = dtClassType.Rows[i][1].ToString();
            // The first type is preselected so the grid load on first view already has a type to
            // filter by.
            if (i == 0)
            {
                childNode.Selected = true;
            }
            trNode.ChildNodes.Add(childNode);
        }
        this.TVItemType.Nodes.Add(trNode);
    }

    public void SetData()
    {
        gvItemFabric.DataTableBing();
    }

    protected void gvItemFabric_RowDataBound(object sender, GridViewRowEventArgs e)
    {        
        if (e.Row.RowType == DataControlRowType.DataRow)
        {        
            // The script copies the row's code_id into hidClsNo and txtCodeID, fills the name and
            // memo boxes, then clicks Modify, so clicking a code opens it for editing.
            // JavaScriptStringEncode escapes quotes so values such as O'Brien don't end the
            // string.
            string jsString = "  document.getElementById('" + hidClsNo.ClientID + "').value='" + HttpUtility.JavaScriptStringEncode((e.Row.DataItem as DataRowView)["code_id"].ToString()) + "';";
            jsString += " document.getElementById('" + txtCodeID.ClientID + "').value='" + HttpUtility.JavaScriptStringEncode((e.Row.DataItem as DataRowView)["code_id"].ToString()) + "'; ";
            jsString += " document.getElementById('" + txtCodeName.ClientID + "').value='" + HttpUtility.JavaScriptStringEncode((e.Row.DataItem as DataRowView)["code_name"].ToString()) + "'; ";
            jsString += " document.getElementById('" + txtMemo.ClientID + "').value='" + HttpUtility.JavaScriptStringEncode((e.Row.DataItem as DataRowView)["memo"].ToString()) + "'; ";           
            jsString += " document.all." + btnModify.ClientID + ".click();";
            // The link is only rewired when the code_id column is present in the grid, so a layout
            // without it leaves rows unchanged.
            int _indexid = gvItemFabric.GetColIndex("code_id");         
            if (_indexid >= 0)
            {

                ((HyperLink)e.Row.Cells[_indexid].Controls[0]).NavigateUrl = "javascript:" + jsString;
                ((HyperLink)e.Row.Cells[_indexid].Controls[0]).Style.Add("text-decoration", "underline");
                ((HyperLink)e.Row.Cells[_indexid].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[_indexid].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");
            }
        }
    }
    /// <summary>
    /// 单据数据绑定
    /// </summary>
    public void gvItemFabric_Bind()
    {
        // The column layout is loaded for this menu, operator and control type 1. The grid's
        // paging model is then filled with data and written back.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvItemFabric);
        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvItemFabric);
        pageModel = GetAllCode(pageModel);
        ColumnsSetting.SetPagingModel(pageModel, gvItemFabric);
    }
    //获取数据源
    public PagingBase GetAllCode(PagingBase pageModel)
    {
        // Filters by the code type selected in the tree and returns the filled paging model.
        pageModel = _bcb.GetAllCode(TVItemType.SelectedValue.ToString(), pageModel);           
        return pageModel;     
    }
   
    #region 点击事件  
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        gvItemFabric.DataTableBing();
    }
    /// <summary>
    /// 节点绑定事件
    /// </summary>
    protected void TVItemType_SelectedNodeChanged(object sender, EventArgs e)
    {
        // When the root is selected the grid is emptied first, since the root has no codes of its
        // own.
        if (TVItemType.SelectedValue == "代码类别")
        {
            gvItemFabric.ResetEmptyData();       
        }     
        SetData();
    }
    /// <summary>
    /// 新增事件
    /// </summary>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // New codes need a concrete type, so the root or no selection is rejected.
        if (TVItemType.SelectedValue == "代码类别" || TVItemType.SelectedValue == "")
        {
            Alert("请先选择需要新增的代码类别！", Page);
            return;
        }
        this.chkInsert.Enabled = true;
        this.txtCodeID.Text = "";
        txtCodeID.Enabled = true;
        txtCodeName.Text = "";        
        txtMemo.Text = "";     
        lbItemCls.Text = TVItemType.SelectedNode.Text;
        // An empty hidClsNo puts btnSave into insert mode.
        hidClsNo.Text = "";
        this.txtCodeID.Focus();
        RegisterJs("openDiv('" + pnlInsert.ClientID + "');", Page);
    }
    /// <summary>
    /// 保存事件
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // An empty hidClsNo means insert; otherwise it holds the code being modified.
        if (hidClsNo.Text == "")
        {
            string _TypeID = txtCodeID.Text;
            string _TypeName = txtCodeName.Text;
            string _Memo = this.txtMemo.Text;
            t_bd_base_code model = new t_bd_base_code();
            model.code_id = _TypeID;
            model.code_name = _TypeName;
            model.memo = _Memo;
            model.type_no = TVItemType.SelectedValue;
            //判断代码是否已经存在
            if (_bcb.Exists(TVItemType.SelectedValue, _TypeID))
            {
                Alert("已存在此编码,请重新输入！", Page);
                txtCodeID.Text = "";
                txtCodeID.Focus();
                RegisterJs("$('#BigDiv').remove();openDiv('" + pnlInsert.ClientID + "');", Page);
                return;
            }
            //判断同一分类下代码名称是否已经存在
            if (_bcb.ExistName(TVItemType.SelectedValue,_TypeID, _TypeName, true))
            {
                Alert("同类别中已存在相同名称项,请重新输入！", Page);
                txtCodeName.Focus();
                RegisterJs("$('#BigDiv').remove();openDiv('" + pnlInsert.ClientID + "');", Page);
                return;
            }
           
            #region 增加操作
            // A result above zero counts as success.
            int _index = _bcb.Insert(model);
            if (_index > 0)
            {
                Alert("增加成功!", Page);         
            }
            else
            {
                Alert("增加失败!", Page);
            }
            #endregion
        }
        else
        {
            // In modify mode the key comes from hidClsNo, which the row link set, while the ID box
            // is locked.
            string _TypeID = hidClsNo.Text;
            string _TypeName = txtCodeName.Text;
            string _Memo = this.txtMemo.Text;
            t_bd_base_code model = new t_bd_base_code();
            model.code_id = _TypeID;
            model.code_name = _TypeName;
            model.memo = _Memo;
            model.type_no = TVItemType.SelectedValue;
            //判断修改后的名称是否与同类别中其他名称重复
            if (_bcb.ExistName(TVItemType.SelectedValue, _TypeID, _TypeName,false))
            {
                Alert("同类别中已存在相同名称项,请重新输入！", Page);
                txtCodeName.Focus();
                RegisterJs("$('#BigDiv').remove();openDiv('" + pnlInsert.ClientID + "');", Page);
                return;
            }
            #region 修改操作
            int _index = _bcb.Update(model);
            if (_index > 0)
            {
                Alert(" 修改成功!", Page);            
            }
            else
            {
                Alert("修改失败!", Page);
            }
            #endregion
        }
        //继续新建
        if (chkInsert.Checked == true)
        {
            RegisterJs("$('#BigDiv').remove();openDiv('" + pnlInsert.ClientID + "');", Page);
            lblClsTitle.Text = "基础代码新增";
            hidClsNo.Text = "";
            txtMemo.Text = "";
            txtCodeID.Text = "";
            txtCodeName.Text = "";
            txtCodeID.Enabled = true;
            chkInsert.Checked = true;
            this.txtCodeID.Focus();
        }
        else //关闭小窗口
        {                      
            RegisterJs("closeDiv('" + pnlInsert.ClientID + "');", Page);
        }
        // Rebinds so the grid shows the inserted or changed row.
        SetData();
    }
    /// <summary>
    /// 修改事件
    /// </summary>
    protected void btnModify_Click(object sender, EventArgs e)
    {             
            // The row link script has already filled the fields. The ID is locked, and "continue"
            // is unchecked and disabled so the save closes the popup.
            this.txtCodeID.Enabled = false;
            this.chkInsert.Enabled = false;
            this.chkInsert.Checked = false;
            this.txtCodeName.Focus();
            RegisterJs("openDiv('" + pnlInsert.ClientID + "');", Page);        
    }
    /// <summary>
    /// 删除事件
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {            
        string _TypeID = hidClsNo.Text;                    
        // Any row returned means the code is used in business data, so the delete is refused.
        DataTable dt = _bcb.ExitBranchCost(_TypeID.Trim());
        if (dt != null && dt.Rows.Count > 0)
        {
            Alert("此费用代码存在业务，不能删除！", Page);
            return;
        }            
        // Deletes by type and code ID; a result above zero means a row was removed.
        if (_bcb.Delete(TVItemType.SelectedValue, _TypeID) > 0)
        {
            Alert("删除成功！", Page);
        }
        else
        {
            Alert("删除失败！", Page);
        }
        // Clears the selection so the deleted code is no longer the current row.
        hidClsNo.Text = "";       
        SetData();
    }
    /// <summary>
    /// 返回事件
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        // Clearing hidClsNo means the next save from the popup inserts.
        hidClsNo.Text = "";
        txtCodeID.Text = "";
        txtCodeName.Text = "";
        RegisterJs("closeDiv('" + pnlInsert.ClientID + "');", Page);
    }
    /// <summary>
    /// 列设置按扭
    /// </summary>
    protected void btnSet_Click(object sender, EventArgs e)
    {       
        string menuId = Request.QueryString["menuId"].ToString();
        int controlType = 1;
        // Opens the column settings for this menu, operator and grid, passing the query button's
        // client ID and a page key.
        OpenColumnsSettingWindow(menuId, controlType, GVar.OperId, this.gvItemFabric, Page, btnQuery.ClientID, "BranchCostType");
    }
    /// <summary>
    /// 打印
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // No rows, or a first row whose first cell is empty, counts as nothing to print.
        if (gvItemFabric.RowCount == 0 || gvItemFabric.DtSource.Rows[0][0].ToString()=="")
        {
            Alert("当前列表无数据，不能打印！", Page);
            return;
        }
        // In demo or no-dog mode, printing is only allowed when the system value print_demo_use is
        // "1".
        if (GVar.IsDemo || BasePage.GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }
        
        CommReport comReport = new CommReport();
        string menuId = Request.QueryString["MenuId"].ToString();
        ReportParameter oper_id = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter rp_menu_id = new ReportParameter("print_title", EVMETOR.ISHOP4.BLL.CommonBLL.GetMenuName(menuId).Trim());
        ReportParameter searchTime = new ReportParameter("searchTime", "");
        ReportParameter[] u_print_parm = new ReportParameter[] { oper_id, rp_menu_id, searchTime };
        // Sets GeAllData on a fresh paging model, then fills it through GetAllCode with the same
        // type filter as the grid.
        PagingBase pb = new PagingBase();
        pb.GeAllData = true;
        comReport.menuId = menuId;
        comReport.listDf = gvItemFabric.Columns;
        comReport.rptParam = u_print_parm;
        comReport.dtdata = GetAllCode(pb).ResultDt;
        // The report is handed over through the session; the client Print() script reads it back
        // through GetPrintObj.
        Session["pintQryData"] = comReport;
     
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>Print();</script>", false);
    }
    #endregion

    /// <summary>
    /// Returns null when there is no session, no stored report or no report data; otherwise returns
    /// the stored table as JSON.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public static object GetPrintObj()
    {
        HttpContext context = HttpContext.Current;
        if (context == null || context.Session == null)
        {
            return null;
        }
        CommReport comReport = context.Session["pintQryData"] as CommReport;
        if (comReport == null || comReport.dtdata == null)
        {
            return null;
        }
        return comReport.dtdata.ToJson();//转化json格式
    }
}
