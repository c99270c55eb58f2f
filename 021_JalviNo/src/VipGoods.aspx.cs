/*
 * Lists VIP gift records for the login branch in a paged grid, filtered by an optional keyword,
 * and opens VipGoodsInput.aspx in a modal dialog to add, copy or edit one record. Every grid
 * refresh goes through SetData, whether it comes from first load, a Load event argument, the query
 * button, the refresh button or the end of a delete. Insert, copy and modify pass btnRefresh's
 * client ID as refreshid, so the dialog can click it when it closes and rebind this grid. Hidden
 * text boxes hold the selected row's item, branch and flow ID for copy and modify. Printing puts
 * the full result in session, where GetPrintObj reads it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using System.Web.Services;
using Microsoft.Reporting.WebForms;

public partial class ProCode_Vip_VipGoods : BasePage
{
    private RMVipGoodBll _rmVipGoodBll = new RMVipGoodBll();
    private BDItemInfoBll _bdItemInfoBll = new BDItemInfoBll();
    private BDBranchInfoBll _dbBranchInfoBll = new BDBranchInfoBll();

    /// <summary>
    /// Menu ID saved in view state on the first load. It returns an empty string when the page was
    /// opened without a menuId query value, and that empty value then flows into the column
    /// settings and the dialog URLs.
    /// </summary>
    public string MenuID  
    {
        get 
        {
            if (this.ViewState["MenuID"] == null)
                return "";
            return this.ViewState["MenuID"].ToString(); 
        }
    }
    /// <summary>
    /// 修改及新增弹出页面地址
    /// </summary>
    public string Url
    {
        // This is a script expression, not a plain URL: {0} is the menu ID, {1} the numeric sheet
        // state and {2} extra query pairs. The appended Math.random() makes every dialog URL
        // unique, so a cached page is not reused.
        get { return "'VipGoodsInput.aspx?menuId={0}&type={1}{2}&filter='+Math.random()"; }
    }
    /// <summary>
    ///窗口属性
    /// </summary>
    public string UrlParam
    {
        // Script expression for the showModalDialog features, where {0} is the dialog title.
        // iHeight and iWidth must already be defined by the PageSize script.
        get { return " 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; center=yes; scroll=no; resizable=no; status=no;title={0}'"; }
    }
    public string PageSize
    {
        get
        {
            // Declares a 450 by 350 dialog and a centred position. With availHeight 768 the top is
            // (768 - 30 - 350) / 2 = 194. Each dialog script prepends this string so that UrlParam
            // can use iWidth and iHeight.
            return "var iWidth=450;var iHeight=350;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        }
    }
    
    protected void Page_Load(object sender, EventArgs e)
    {
        // The menu ID and the button handlers are set only once, because view state and the
        // rendered attributes carry them across postbacks.
        if (!IsPostBack)
        {
            if (Request.QueryString["menuId"] != null)
            {
                this.ViewState["MenuID"] = Request.QueryString["menuId"];
            }
            // Modify and copy need a selected row. The click is cancelled when the client
            // RunCheck, given the hidden item number box, returns false.
            btnModify.Attributes.Add("onclick", string.Format("if(!RunCheck('{0}')) return false;", hidVgNo.ClientID));
            btnCopy.Attributes.Add("onclick", string.Format("if(!RunCheck('{0}')) return false;", hidVgNo.ClientID));
            SetData();
        }
        // A postback whose event argument is Load rebinds the grid, so client script can ask for a
        // reload without a server button.
        string strParam = this.Request.Params.Get(postEventArgumentID);
        if (strParam == "Load")
        {
            ExecFunc();
        }
        // These scripts are registered on every request, including partial postbacks, so the div
        // height and the fixed header are applied again after each grid redraw.
        RegisterJs2("divHegith", "SetDivHegith(1, '', 'divQuery');", Page);
        // 设置表头
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvItemGift', 'SheetDetailDiv')", this.Page);
    }

    private void ExecFunc()
    {
        SetData();
    }

    /// <summary>
    /// Percent-encodes the value for a query string, then escapes it for a single-quoted script
    /// literal, so quotes or ampersands stay inside one parameter. For example, '&amp;' becomes %26
    /// instead of starting a new parameter. A null value becomes empty.
    /// </summary>
    private static string ScriptUrlValue(string value)
    {
        return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(value ?? ""));
    }

    /// <summary>
    /// The single rebind entry used by load, query, refresh and delete.
    /// </summary>
    public void SetData()
    {
        gvItemGift.DataTableBing();
    }

    public void gvItemGift_Bind()
    {

        // The column template for this menu, body type 1 and the current operator is applied
        // before the paging model is read, so paging works on the grid as configured.
        ColumnsSetting.GetSettings(MenuID, 1, GVar.OperId, this.gvItemGift); //提取GRIDVIEW模版
        PagingBase pagingModel = ColumnsSetting.GetPagingModel(this.gvItemGift); //返回分页模型
        // The placeholder hint text counts as no keyword, as does a blank box. Otherwise the
        // trimmed text is passed as the filter.
        if (txtItemNo.Text == "关键字可输入礼品编码、礼品名称、分店进行查询" || txtItemNo.Text.Trim() == "")
        {
            _rmVipGoodBll.GetGoodsList(pagingModel, GVar.LoginBranchNo, GVar.TradeType, "");
        }
        else
        {
            _rmVipGoodBll.GetGoodsList(pagingModel, GVar.LoginBranchNo, GVar.TradeType, txtItemNo.Text.Trim());
        }
        // GetGoodsList fills pagingModel in place, and writing it back puts the rows and the page
        // state on the grid.
        ColumnsSetting.SetPagingModel(pagingModel, this.gvItemGift);
    }

    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // Add mode uses sheet state Normal with no flow ID. refreshid names btnRefresh so the
        // dialog can trigger a rebind when it closes. The local Url hides the Url property here.
        String Url = String.Format("'VipGoodsInput.aspx?menuId={0}&type={1}&refreshid={2}&filter='+Math.random()", ScriptUrlValue(MenuID), Convert.ToInt16(SheetState.Normal), ScriptUrlValue(btnRefresh.ClientID));
        String param = String.Format(UrlParam, "新增");
        String pageSize = PageSize;
        // Under the key SHOW, a second registration with the same key in this request is ignored.
        // The opener window is passed as the dialog argument.
        ScriptManager.RegisterStartupScript(this.Page, GetType(), "SHOW", "<script>" + pageSize + "window.showModalDialog(" + Url + ", window, " + param + ");</script>", false);
    }

    protected void btnCopy_Click(object sender, EventArgs e)
    {
        // Copy reuses the selected row's item, branch and flow ID but opens in Normal state. The
        // input page then loads that record into an empty new-entry form.
        string flowParam = string.Format("&item_no={0}&branch_no={1}&flow_id={2}", ScriptUrlValue(hidVgNo.Text.Trim()), ScriptUrlValue(hidBranchNo.Text.Trim()), ScriptUrlValue(hidFlowId.Text.Trim()));
        string Url = string.Format("'VipGoodsInput.aspx?menuId={0}&type={1}{3}&refreshid={2}&filter='+Math.random()", ScriptUrlValue(MenuID), Convert.ToInt16(SheetState.Normal), ScriptUrlValue(btnRefresh.ClientID), flowParam);
        String param = String.Format(UrlParam, "新增");
        String pageSize = PageSize;
        ScriptManager.RegisterStartupScript(this.Page, GetType(), "SHOW", "<script>" + pageSize + "window.showModalDialog(" + Url + ", window, " + param + ");</script>", false);

    }

    protected void btnQuery_Click(object sender, EventArgs e)
    {
        SetData();
    }
    /// <summary>
    /// 制作列的超级链接
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvItemGift_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Only data rows get links, and only when the grid shows an item_no column. The first
        // control in that cell must be a HyperLink.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            int index = this.gvItemGift.GetColIndex("item_no");
            if (index >= 0)
            {
                string item_no = ((System.Web.UI.WebControls.HyperLink)e.Row.Cells[index].Controls[0]).Text;
                string branch_no = e.Row.Cells[this.gvItemGift.GetColIndex("branch_no")].Text;
                string flow_id = e.Row.Cells[this.gvItemGift.GetColIndex("flow_id")].Text;
                string flowParam = string.Format("&item_no={0}&branch_no={1}&flow_id={2}", ScriptUrlValue(item_no), ScriptUrlValue(branch_no), ScriptUrlValue(flow_id));
                // Builds the edit link for this row's record. It carries no refreshid, so the
                // input page falls back to its default refreshid value.
                String sUrl = String.Format(Url, ScriptUrlValue(MenuID), Convert.ToInt16(SheetState.Edit), flowParam);
                String param = String.Format(UrlParam, "修改");
                String pageSize = PageSize;
                string type = String.Format("{0}window.showModalDialog({1}, window, {2});", pageSize, sUrl, param);
                String branchNo = e.Row.Cells[this.gvItemGift.GetColIndex("branch_no")].Text;
                // When TradeType is anything other than 0, rows whose branch is ALL get an alert
                // link instead of the edit dialog, the same check btnModify_Click makes.
                if (!GVar.TradeType.Equals("0"))
                {
                    if (branchNo == "ALL")
                    {
                        type = "alert('门店不能修改所有分店的礼品！');";
                    }
                }
                (e.Row.Cells[index].Controls[0] as HyperLink).NavigateUrl = "javascript:" + type.Replace("%", "%25");
                (e.Row.Cells[index].Controls[0] as HyperLink).Style.Add("text-decoration", "underline");

                (e.Row.Cells[index].Controls[0] as HyperLink).Attributes.Add("onmouseover","this.style.color=\'red\';");
                (e.Row.Cells[index].Controls[0] as HyperLink).Attributes.Add("onmouseout", "this.style.color=\'black\';");
            }

        }
            
    }
    /// <summary>
    /// 修改
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        // Same ALL-branch restriction as the row link, checked on the server against the hidden
        // branch number.
        if (!GVar.TradeType.Equals("0"))
        {
            if (hidBranchNo.Text.Trim() == "ALL")
            {
                Alert("门店不能修改所有分店的礼品！", Page);
                return;
            }
        }
        string flowParam = string.Format("&item_no={0}&branch_no={1}&flow_id={2}", ScriptUrlValue(hidVgNo.Text.Trim()), ScriptUrlValue(hidBranchNo.Text.Trim()), ScriptUrlValue(hidFlowId.Text.Trim()));
        // Opens edit mode for the selected record, with refreshid so that closing the dialog
        // rebinds this list.
        String sUrl = String.Format("'VipGoodsInput.aspx?menuId={0}&type={1}{2}&refreshid={3}&filter='+Math.random()", ScriptUrlValue(MenuID), Convert.ToInt16(SheetState.Edit), flowParam, ScriptUrlValue(btnRefresh.ClientID));
        String param = String.Format(UrlParam, "修改");
        String pageSize = PageSize;
        ScriptManager.RegisterStartupScript(this.Page, GetType(), "SHOW", "<script>" + pageSize + "window.showModalDialog(" + sUrl + ", window, " + param + ");</script>", false);
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Holds the selected records as comma-separated flow IDs; for example, 12,15 deletes two
        // records in two calls.
        string s = ctl00_hidSheet_No.Text.Trim();
        if (string.IsNullOrEmpty(s))
        {
            Alert("选择的礼品为空！", Page);
            return;
        }
        List<string> listNames = s.Split(',').ToList<string>();
        try
        {
            int i = 0;
            foreach (string name in listNames)
            {
                // Each ID must parse as a decimal. A bad value or a failing delete jumps to the
                // catch, and records deleted before it stay deleted.
                i += _rmVipGoodBll.DelVipGoods(Convert.ToDecimal(name));
            }
            // The count is the sum of the rows each delete reports.
            Alert(string.Format("成功删除{0}条！", i.ToString()), Page);
            hidVgNo.Text = "";
        }
        catch (Exception ex)
        {
            Alert("删除失败！" + ex.Message.ToString(), Page);
        }
        // Rebinds in every case, so the grid shows what was actually removed.
        SetData();
    }
    /// <summary>
    /// 列表设置
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSet_Click(object sender, EventArgs e)
    {
        string menuId = Request.QueryString["menuId"].ToString();
        int bodyType = 1;
        // The settings window uses the raw menuId query value and body type 1, the same as
        // gvItemGift_Bind, and receives btnRefresh's client ID as the control to refresh.
        OpenColumnsSettingWindow(menuId, bodyType, GVar.OperId, gvItemGift, this.Page,btnRefresh.ClientID,null);
    }
    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        SetData();
    }
    /// <summary>
    /// 打印
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // Printing needs at least one row in the bound grid.
        if (gvItemGift.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", Page);
            return;
        }


        #region 打印控制
        // In demo or IsNoneDog state, printing is allowed only when the system value
        // print_demo_use is 1.
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            string strFlag = PubClass.GetSystemValue("print_demo_use");
            if (strFlag != "1")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }
        #endregion


        CommReport rpt = new CommReport();

        //动态拼报表
        string menuName = MenuID;

        ReportParameter operId = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter billName = new ReportParameter("print_title", CommonBLL.GetMenuName(menuName).Trim());
        ReportParameter searchTime = new ReportParameter("searchTime", "");
        ReportParameter[] param = { operId, billName, searchTime };

        //取数据
        PagingBase printModel = new PagingBase();//分页
        // GeAllData asks for every matching row rather than only the current grid page, using the
        // same branch, trade type and keyword as the list.
        printModel.GeAllData = true;
        //传参数
        rpt.menuId = menuName;
        rpt.listDf = this.gvItemGift.Columns;
        rpt.rptParam = param;
        string itemnobranchno = "";
        // Unlike the list, only the hint text is cleared here; blank text still trims to an empty
        // keyword.
        if (txtItemNo.Text != "关键字可输入礼品编码、礼品名称、分店进行查询")
        {
            itemnobranchno = txtItemNo.Text.Trim();
        }
        rpt.dtdata = _rmVipGoodBll.GetGoodsList(printModel, GVar.LoginBranchNo, GVar.TradeType, itemnobranchno).ResultDt;//数据源
        // The report object goes to pintQryData, and its rows go as JSON to the key that
        // GetPrintObj reads. The client Print() script then runs.
        Session["pintQryData"] = rpt;  //数据copy到sesssion

        Session["ProCode_Vip_VipGoods.PrintObj"] = rpt.dtdata.ToJson();

        ScriptManager.RegisterStartupScript(Page, this.Page.GetType(), "onrptprint", "<script>Print()</script>", false);
    }

    /// <summary>
    /// A page method with session enabled, so this static method can read the JSON from the last
    /// print in this session. It returns null when no print has run.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static object GetPrintObj()
    {
        return HttpContext.Current.Session["ProCode_Vip_VipGoods.PrintObj"];
    }
}
