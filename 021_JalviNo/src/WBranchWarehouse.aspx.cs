/*
 * Shows branch records in a paged grid whose columns follow the menu's saved layout, and drives
 * search, add, edit, delete, column setup and printing from toolbar buttons. Add and edit open
 * WBranchWarehouseDetail.aspx as a modal dialog, which later clicks a button on this page to
 * rebind the grid. gvItemFabric_Bind applies the column settings, passes the grid's paging model
 * to FabricDataBind for one page of rows and writes the result back. A search flag kept in
 * ViewState decides whether the query box filters the data, and printing reuses FabricDataBind
 * with every row requested.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.Reporting.WebForms;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;

public class ProCode_Weixin_WBranchWarehouse : BasePage
{
    EVMETOR.ISHOP4.BLL.t_bd_branch_info_weixin _bif = new EVMETOR.ISHOP4.BLL.t_bd_branch_info_weixin();
    /// <summary>
    /// Search flag kept in ViewState so it survives postbacks; it reads as empty until
    /// btnQuery_Click stores "1", after which every rebind, including paging and refresh, filters
    /// by the query box.
    /// </summary>
    string strQurey
    {
        get { return ViewState["strQurey"] == null ? string.Empty : ViewState["strQurey"].ToString(); }
        set { ViewState["strQurey"] = value; }
    }
    CommReport objprint = new CommReport();
    SYSColumnsBll _objColumnBll = new SYSColumnsBll();

    protected UpdatePanel UpdatePanel1;
    protected System.Web.UI.HtmlControls.HtmlTable mainTB;
    protected System.Web.UI.HtmlControls.HtmlButton btnInsert;
    protected System.Web.UI.HtmlControls.HtmlButton btnModify;
    protected System.Web.UI.HtmlControls.HtmlButton btnDelete;
    protected System.Web.UI.HtmlControls.HtmlButton btnSet;
    protected System.Web.UI.HtmlControls.HtmlButton btnPrint;
    protected Button hidBtn;
    protected TextBox hidClsNo;
    protected TextBox hidParent;
    protected HiddenField hidMenuId;
    protected HiddenField hidTreeSelectedValue;
    protected TextBox txtQuery;
    protected Button btnQuery;    
    protected GridViewEx gvItemFabric;
    protected Button btnRefresh;

    /// <summary>
    /// Static fields hold one value for the whole application domain, shared by every user and
    /// request rather than belonging to this page instance.
    /// </summary>
    static string branchNo = "";
    static int index = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        // The box holds the fixed hint text when no keyword is entered; it is greyed while the
        // hint is present, and this runs on every load so the colour follows the current text
        // after postbacks.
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
            if (Request.QueryString["menuId"] != null)
            {
                this.hidMenuId.Value = Request.QueryString["menuId"].ToString();
            }

            // Client-side guards attached on first load: RunCheck on the hidden selected-code box
            // must pass before the edit postback, delete also asks for confirmation, and Enter in
            // the query box clicks the query button.
            this.btnModify.Attributes.Add("onclick", "if(!RunCheck('" + hidClsNo.ClientID + "')) return false;");  
            this.btnDelete.Attributes.Add("onclick", "if(!RunCheck('" + this.hidClsNo.ClientID + "')){return false; } else if(!confirm('确认删除本条记录吗?')){return false;}else{} ");            
            this.txtQuery.Attributes.Add("onkeydown", "if(event.keyCode==13) {$('#" + this.btnQuery.ClientID + "').click();}");

            this.SetData();
        }       

        this.hidTreeSelectedValue.Value = "";

        // Layout and fixed-header scripts are registered on every request, postbacks included, so
        // they run again after each partial update.
        RegisterJs2("divHegith", "SetDivHegith(2, '', 'divQuery');$('#divTree').height(window.screen.availHeight-window.screenTop - 79);", this.Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvItemFabric', 'SheetDetailDiv')", this.Page);
    }

    /// <summary>
    /// Percent-encodes a value for a URL query string, then escapes the result for a JavaScript
    /// string literal; null becomes an empty string. Example: "A 1" becomes "A%201", which needs no
    /// further JavaScript escaping.
    /// </summary>
    private static string ScriptQueryValue(string value)
    {
        return HttpUtility.JavaScriptStringEncode(Uri.EscapeDataString(value ?? string.Empty));
    }

    public void SetData()//初始化绑定列筛选数据
    {
        gvItemFabric.DataTableBing();       
    }

    public void gvItemFabric_Bind()
    {
        // Request["menuId"] searches the query string, form, cookies and server variables in turn;
        // if none has it, Trim throws NullReferenceException. The layout must be applied before
        // the paging model is read from the grid.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvItemFabric);
        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvItemFabric);

        pageModel = FabricDataBind(pageModel);

        ColumnsSetting.SetPagingModel(pageModel, gvItemFabric);

    }

    public PagingBase FabricDataBind(PagingBase pageModel)
    {
        // Local variable that hides the static field of the same name, so only the query box
        // decides the filter.
        string branchNo = string.Empty;

        // Without the search flag the filter stays empty; the flag is also passed to
        // GetBranchByID, so the data layer knows whether a search is active.
        if (strQurey == "1")
        {
            // The hint text counts as no keyword, so searching with the box untouched returns the
            // unfiltered list.
            if (this.txtQuery.Text != "关键字可输入编码、名称进行查询")
            {
                branchNo = this.txtQuery.Text.Trim();
            }
            else
            {
                branchNo = "";//可按分店查询
            }
        }

        pageModel = _bif.GetBranchByID(branchNo, strQurey, pageModel);
        return pageModel;
    }


    protected void gvItemFabric_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Script that opens the edit dialog for this row's branch_no; Refreshid names the
            // button the dialog clicks to rebind, and the Math.random filter value makes every
            // dialog URL different so the browser does not reuse a cached page.
            string script = "var iWidth=550;var iHeight=290;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;\r\n" +
                        "                        window.showModalDialog('WBranchWarehouseDetail.aspx?menuId=" + ScriptQueryValue(Uri.EscapeDataString(Request.QueryString["menuId"].ToString())) +
                        "&branch_no=" + ScriptQueryValue(Uri.EscapeDataString((e.Row.DataItem as DataRowView)["branch_no"].ToString().Trim())) +
                        "&Refreshid=" + btnRefresh.ClientID + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=修改门店; center=yes; scroll=no; resizable=no; status=no');";

            // A negative index means branch_no is not in the current layout, so rows keep plain
            // text; otherwise the cell's first control is cast to HyperLink, which requires that
            // column to render as a hyperlink field.
            int indexBranchNo = gvItemFabric.GetColIndex("branch_no");
            if (indexBranchNo >= 0)
            {
                ((HyperLink)e.Row.Cells[indexBranchNo].Controls[0]).NavigateUrl = "javascript:" + script;
                ((HyperLink)e.Row.Cells[indexBranchNo].Controls[0]).Style.Add("text-decoration", "underline");

                ((HyperLink)e.Row.Cells[indexBranchNo].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[indexBranchNo].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");
            }
        }
    }

    public void btnSet_Click(object sender, EventArgs e)
    {
        var logId = Request.QueryString["menuId"].ToString();
        int type = 1;
        OpenColumnsSettingWindow(logId, type, GVar.OperId, this.gvItemFabric, this.Page, this.btnRefresh.ClientID, null);
    }

    /// <summary>
    /// Sends neither branch_no nor Refreshid, so the detail page opens in add mode and refreshes
    /// the list through the hidden button.
    /// </summary>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        string script = "var iWidth=550;var iHeight=290;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        ScriptManager.RegisterStartupScript(Page, this.GetType(), "SHOW", "<script> " + script +
                            " window.showModalDialog('WBranchWarehouseDetail.aspx?menuId=" +
                            ScriptQueryValue(Request.QueryString["menuId"].ToString()) +
                            "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=分店新增; center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }

    protected void btnModify_Click(object sender, EventArgs e)
    {
        index = this.gvItemFabric.CurrentPageIndex;
        string script = "var iWidth=550;var iHeight=290;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        // hidClsNo holds the branch code selected on the client; the RunCheck guard from Page_Load
        // has already required it before this postback.
        ScriptManager.RegisterStartupScript(Page, this.GetType(), "SHOW", "<script> " + script
            + "window.showModalDialog('WBranchWarehouseDetail.aspx?menuId=" + ScriptQueryValue(Request.QueryString["menuId"].ToString()) +
            "&branch_no=" + ScriptQueryValue(this.hidClsNo.Text.ToString().Trim()) +
            "&Refreshid=" + btnRefresh.ClientID + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=修改门店; center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }

    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        gvItemFabric.DataTableBing();
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {

        // Deletes the branch in hidClsNo, rebinds whether or not the delete succeeded, then clears
        // the selection so the next edit or delete needs a fresh pick.
        string branchNo = this.hidClsNo.Text.Trim();

        if (_bif.Delete(branchNo))
        {
            Alert("删除成功！", this.Page);
        }
        else
        {
            Alert("删除失败！", this.Page);
        }

        SetData();
        this.hidClsNo.Text = "";
    }

    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // Setting strQurey to "1" is what turns filtering on; FabricDataBind reads the query box
        // again on every bind.
        if (this.txtQuery.Text == "关键字可输入编码、名称进行查询")
        {
            branchNo = "";
        }
        else
        {
            branchNo = this.txtQuery.Text.Trim();
        }

        strQurey = "1";
        SetData();
    }

    /// <summary>
    /// Clicked by the detail dialog's script after a save, so the list shows the change.
    /// </summary>
    protected void hidBtn_Click(object sender, EventArgs e)
    {
        SetData();
    }

    /// <summary>
    /// 分店资料打印
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        if (gvItemFabric.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }
        // In demo or no-lock mode printing is refused unless the system value print_demo_use is
        // "1".
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (!(PubClass.GetSystemValue("print_demo_use") == "1"))
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);                
                return;
            }
        }

        CommReport objprint = new CommReport();

        string menuId = Request.QueryString["MenuId"].ToString();
        string rdlcName = "BasicCode";

        ReportParameter P0 = new Microsoft.Reporting.WebForms.ReportParameter("inoper_id", GVar.OperName);
        ReportParameter P1 = new ReportParameter("print_title", CommonBLL.GetMenuName(menuId).Trim());
        ReportParameter P2 = new ReportParameter("searchTime", "");
        ReportParameter[] parameters = new ReportParameter[] { P0, P1, P2 };

        // GeAllData asks FabricDataBind for every row instead of one page; the current search
        // filter still applies.
        PagingBase objPage = new PagingBase();
        objPage.GeAllData = true;

        objprint.menuId = menuId;
        objprint.listDf = gvItemFabric.Columns;
        objprint.rptParam = parameters;
        objprint.dtdata = this.FabricDataBind(objPage).ResultDt;//绑定全部要打印列

        // The report settings are stored in session under pintQryData before the client script
        // opens the report page, which receives only the report name and menu id.
        Session["pintQryData"] = objprint;
        ScriptManager.RegisterStartupScript(Page, this.Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + rdlcName + "&menuId=" + ScriptQueryValue(menuId) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);
    }
}
