/*
 * Maintains visit types, each a two-character code plus a name, in a paged grid with an
 * insert/modify popup, delete and print. Page_Load wires the client checks and binds once, and
 * SetData refreshes the grid after every change. VisitTypeDataBind supplies rows both to grid
 * paging and to printing. The hidden text box hidClsNo carries the selected code between browser
 * and server: empty means insert mode, non-empty means update or delete of that code. A row link
 * fills hidClsNo and the name field in the browser, then clicks btnModify, so the popup opens with
 * that row already loaded.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.DAL;
using Microsoft.Reporting.WebForms;
using EVMETOR.CalteNo.Web;

public partial class ProCode_Visit_VisitType : BasePage
{
    RMVipVisitClsBll _visitCls = new RMVipVisitClsBll();
    SYSColumnsBll _objColumnBll = new SYSColumnsBll();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Grays the search box while it still shows the prompt text. This runs on every request,
        // so the color follows the box's posted value.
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
            // Client handlers are attached only on the first load. btnModify and btnDelete post
            // back only if RunCheck accepts the hidden code field, and delete also asks for
            // confirmation.
            btnSave.Attributes.Add("onclick", "if(!SaveCheckBrand()) return false;");
            btnModify.Attributes.Add("onclick", "if(!RunCheck('" + hidClsNo.ClientID + "')) return false;");
            btnDelete.Attributes.Add("onclick", "if(!RunCheck('" + hidClsNo.ClientID + "')){return false; } " +
                " else if(!confirm('确认删除本条记录吗?')){ return false;} ");
            // Enter on the save button clicks it, then moves focus to the code field, or to the
            // name field if that focus call throws.
            btnSave.Attributes.Add("onkeydown", "if(event.keyCode==13){$('#" + btnSave.ClientID + "').click();" +
                "try{document.all." + txtCodeID.ClientID + ".focus();}" +
                "catch(e){document.all." + txtCodeName.ClientID + ".focus();}}");
            SetData();
        }
        // Registered on every request, postbacks included, so sizing and the fixed grid header are
        // reapplied after each refresh.
        RegisterJs2("divHegith", "SetDivHegith(2, '', 'divQuery');selectText();", this.Page);
        // The grid's client id is written literally here, so it must match the rendered id of
        // gvItemFabric inside the master page content area.
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvItemFabric', 'SheetDetailDiv')", this.Page);
    }
    /// <summary>
    /// 数据初始化
    /// </summary>
    public void SetData()
    {
        gvItemFabric.DataTableBing();
    }
    #region 回访类型
    protected void gvItemCls_gvItemFabric(object sender, GridViewRowEventArgs e)
    {

    }
    /// <summary>
    /// Applies the operator's column visibility for the menu in the query string. It then reads the
    /// grid's paging state, fills it through VisitTypeDataBind and writes the result back to the
    /// grid.
    /// </summary>
    public void gvItemFabric_Bind()
    {
        String sMenuId = Request["menuId"].Trim();

        ColumnsSetting.GetSettings(sMenuId, 1, GVar.OperId, gvItemFabric);//根据用户权限显示列
        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvItemFabric);
        pageModel = VisitTypeDataBind(pageModel);
        ColumnsSetting.SetPagingModel(pageModel, gvItemFabric);

    }
    public PagingBase VisitTypeDataBind(PagingBase pageModel)
    {

        // When the box still holds the prompt text, the search term becomes empty, so the prompt
        // is never sent as a keyword.
        string sQuery = txtQuery.Text.Trim().ToString();
        if (txtQuery.Text.Trim().ToString() == "关键字可输入编码、名称进行查询")
        {
            sQuery = "";
        }
        // The same paging model comes back filled. The print path passes one with GeAllData set to
        // get every matching row instead of one page.
        pageModel = _visitCls.SelectVisitType(sQuery, pageModel);

        return pageModel;
    }
    #endregion

    /// <summary>
    /// 查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        SetData();
    }

    #region 回访类型操作按钮
    /// <summary>
    /// 分类数结点选中
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void TVItemType_SelectedNodeChanged(object sender, EventArgs e)
    {        
        // Rebinds without reading the selected tree node; the list is filtered only by the keyword
        // box.
        SetData();
    }

    /// <summary>
    /// 新增回访类型
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        txtCodeID.Text = "";
        txtCodeName.Text = "";
        lblClsTitle.Text = "回访类型新增";
        hidClsNo.Text = "";
        txtCodeID.Enabled = true;
        txtCodeName.Enabled = true;
        chkInsert.Checked = true;
        chkInsert.Enabled = true;
        txtCodeID.Focus();
        RegisterJs("openDiv('" + pnlInsert.ClientID + "');", this.Page);
    }

    /// <summary>
    /// 保存回访类型
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {        
            // An empty hidClsNo means a new record; otherwise the record for the code in txtCodeID
            // is updated.
            if (hidClsNo.Text == "")
            {
                    string sClsID = txtCodeID.Text.Trim();
                    string sClsName = txtCodeName.Text.Trim();
                    t_rm_vip_visit_cls m = new t_rm_vip_visit_cls();
                    m.visit_typeno = sClsID;
                    m.visit_type = sClsName;
                    // The trimmed code must be exactly two characters: "1" or "001" is rejected,
                    // "01" is accepted. Length is checked before duplicates.
                    if (sClsID.Length != 2)
                    {
                        Alert("请输入两位数的回访类型编码！", this.Page);
                        // Removing BigDiv and reopening the panel keeps the popup visible after
                        // the postback so the input can be corrected.
                        RegisterJs("$('#BigDiv').remove();openDiv('" + pnlInsert.ClientID + "');", this.Page);
                        txtCodeID.Focus();
                        return;
                    }
                    else if (_visitCls.Exists(sClsID))
                    {
                        // An existing code is rejected and cleared, so Insert is only attempted
                        // for a code not yet present.
                        Alert("已存在此回访类型编码,请重新输入！", this.Page);
                        txtCodeID.Text = "";
                        RegisterJs("$('#BigDiv').remove();openDiv('" + pnlInsert.ClientID + "');", this.Page);
                        return;
                    }
                    else
                    {
                        // Insert and Update report success as a positive return value; zero or
                        // less shows the failure message.
                        if (_visitCls.Insert(m) > 0)
                        {
                            Alert("回访类型信息增加成功!", this.Page);
                        }
                        else
                        {
                            Alert("回访类型信息增加失败!", this.Page);
                        }
                    }              
            }
            else
            {
                string sClsID = txtCodeID.Text.Trim();
                string sClsName = txtCodeName.Text.Trim();
                t_rm_vip_visit_cls m = new t_rm_vip_visit_cls();
                m.visit_typeno = sClsID;
                m.visit_type = sClsName;
                if (_visitCls.Update(m) > 0)
                {
                    Alert("回访类型信息修改成功!", this.Page);
                }
                else
                {
                    Alert("回访类型信息修改失败!", this.Page);
                }
                // Clearing the hidden code returns the page to insert mode once the update
                // finishes.
                hidClsNo.Text = "";
            }
            // With continuous insert checked, the panel reopens empty for the next record;
            // otherwise it closes. Modify mode unchecks and disables this box, so after an update
            // the panel always closes.
            if (chkInsert.Checked)
            {
                RegisterJs("$('#BigDiv').remove();openDiv('" + pnlInsert.ClientID + "');", this.Page);
                lblClsTitle.Text = "回访类型新增";
                hidClsNo.Text = "";
                txtCodeID.Text = "";
                txtCodeName.Text = "";
                chkInsert.Checked = true;
                txtCodeID.Focus();
                txtCodeID.Enabled = true;
            }
            else
            {
                RegisterJs("closeDiv('" + pnlInsert.ClientID + "');", this.Page);
            }
            SetData();
    }

    /// <summary>
    /// 修改回访类型
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        // The row link script has already put the code into hidClsNo and the name into
        // txtCodeName. The code field is locked so the key cannot be changed.
        txtCodeID.Enabled = false;
        chkInsert.Checked = false;
        chkInsert.Enabled = false;
        string sClsNo = hidClsNo.Text.Trim();        
        txtCodeID.Text = sClsNo;
        lblClsTitle.Text = "回访类型修改";
        txtCodeName.Focus();
        // Code "99" also locks the name field, so that record cannot be renamed here.
        if (txtCodeID.Text == "99")
        {
            txtCodeName.Enabled = false;
        }
        else
        {
            txtCodeName.Enabled = true;
        }
        RegisterJs("openDiv('" + pnlInsert.ClientID + "');", this.Page);
    }

    /// <summary>
    /// 删除回访类型
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string sClsNo = hidClsNo.Text;
        // Deletion is refused while ExistsVisitType returns any row for the code, that is, while
        // visit subjects still reference it.
        System.Data.DataTable typeTable = _visitCls.ExistsVisitType(sClsNo.Trim());
        if (typeTable.Rows.Count > 0)
        {
            Alert("该回访类型已经在回访主题中引用过，不允许删除!", this.Page);
            return;
        }
        if (_visitCls.Delete(sClsNo) > 0)
        {
            Alert("删除成功！", this.Page);
        }
        else
        {
            Alert("删除失败！", this.Page);
        }
        // The selection is cleared whether or not the delete succeeded, before rebinding.
        hidClsNo.Text = "";
        SetData();
    }
    #endregion

    

   
    /// <summary>
    /// 关闭新增、修改界面
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        // Clearing the hidden code means the panel opens in insert mode next time.
        hidClsNo.Text = "";
        txtCodeID.Text = "";
        txtCodeName.Text = "";
        RegisterJs("closeDiv('" + pnlInsert.ClientID + "');", this.Page);
    }

    /// <summary>
    /// 列显隐设置
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSet_Click(object sender, EventArgs e)
    {
        string sMenuId = Request.QueryString["menuId"].ToString();
        int iType = 1;
        OpenColumnsSettingWindow(sMenuId, iType, GVar.OperId, gvItemFabric, this.Page, btnQuery.ClientID, null);
    }
    CommReport objprint = new CommReport();

    /// <summary>
    /// 打印
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        if (this.gvItemFabric.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }
        // In demo or no-lock mode, printing is allowed only when the system value print_demo_use
        // is "1".
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }
        CommReport objPrint = new CommReport();

        string strMenuId = Request.QueryString["MenuId"].ToString();
        string reportName = "BasicCode";

        //参数赋值  

        ReportParameter[] para;

        // Report parameters: the operator name, the menu's name as print title, and an empty
        // search time.
        ReportParameter brand = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter print_title = new ReportParameter("print_title", CommonBLL.GetMenuName(strMenuId).Trim());
        ReportParameter beginTime = new ReportParameter("searchTime", "");
        para = new ReportParameter[] { brand, print_title,  beginTime };

        // GeAllData asks VisitTypeDataBind for every matching row, not just the current page; the
        // keyword filter still applies.
        PagingBase pMode = new PagingBase();
        pMode.GeAllData = true;

        objPrint.menuId = strMenuId;
        objPrint.listDf = this.gvItemFabric.Columns;
        objPrint.rptParam = para;

        objPrint.dtdata =VisitTypeDataBind(pMode).ResultDt;
        // The print model is handed off through the session under this key. The report window
        // opened below gets only ReportName and menuId in its query string.
        Session["pintQryData"] = objPrint;
        ScriptManager.RegisterStartupScript(Page, Page.GetType(), "onrptprint", "<script>var win=" +
            "window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" +
            reportName + "&menuId=" + HttpUtility.UrlEncode(strMenuId) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');" +
            "var h = screen.availHeight;var w = screen.availWidth;" +
            "win.resizeTo(w,h);" +
            "window.opener=null;window.open('','_self');  </script>", false);
    }
    #region 回访类型编码列超链接
    /// <summary>
    /// 回访类型编码列超链接
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvItemFabric_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The script copies this row's code and name into the form fields, then clicks
            // btnModify. The values go through JsUrlString because they sit inside single-quoted
            // literals in a javascript: URL.
            string sAction1 = " document.getElementById('" + hidClsNo.ClientID + "').value='" + JsUrlString((e.Row.DataItem as System.Data.DataRowView)["visit_typeno"].ToString()) + "'; ";
            sAction1 += " document.getElementById('" + txtCodeName.ClientID + "').value='" + JsUrlString((e.Row.DataItem as System.Data.DataRowView)["visit_type"].ToString()) + "'; ";
            sAction1 += " document.all." + btnModify.ClientID + ".click();";
            // The link is set only when the grid reports an index for the code column, and the
            // cell's first control is treated as a HyperLink.
            int i = gvItemFabric.GetColIndex("visit_typeno");
            if (i >= 0)
            {
                (e.Row.Cells[i].Controls[0] as HyperLink).NavigateUrl = "javascript:" + sAction1;
                (e.Row.Cells[i].Controls[0] as HyperLink).Style.Add("text-decoration", "underline");
                (e.Row.Cells[i].Controls[0] as HyperLink).Attributes.Add("onmouseover", "this.style.color='red';");
                (e.Row.Cells[i].Controls[0] as HyperLink).Attributes.Add("onmouseout", "this.style.color='black';");
            }           
        }
    }

    private static string JsUrlString(string value)
    {
        return HttpUtility.JavaScriptStringEncode(value).Replace("%", "\\u0025");
    }
    #endregion          
}
