/*
 * Lists licence types for the current branch in a paged grid and lets users open add or edit
 * dialogs, delete a type, set columns and print. The Url, UrlParam and PageSize templates are
 * combined into one showModalDialog script. PageSize declares iWidth and iHeight, which UrlParam's
 * expression reads, so it must come first. Type numbers and menu ids are passed through
 * ScriptUrlValue before going into that script. Printing stores the full list in session, both as
 * a report object and as JSON returned by GetPrintObj.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;


public class ProCode_Bas_ItemLicenceType : BasePage
{
    protected UpdatePanel UpdatePanel1;
    protected HtmlTable mainTB;
    protected TextBox hidTypeNo;
    protected Button btnRefresh;
    protected TextBox hidParentCls;
    protected HtmlButton btnInsert;
    protected HtmlButton btnModify;
    protected HtmlButton btnDelete;
    protected HtmlButton btnPrint;
    protected HtmlButton btnSet;
    protected HtmlButton btnReturn;
    protected TextBox txtQuery;
    protected Button btnQuery;
    protected GridViewEx gvItemGift;

    BDItemLicenceTypeBll _bdLicence = new BDItemLicenceTypeBll();
    BDItemInfoBll _bdItemInfoBll = new BDItemInfoBll();
    BDBranchInfoBll _dbBranchInfoBll = new BDBranchInfoBll();

    /// <summary>
    /// 返回菜单编号
    /// </summary>
    public string MenuID
    {
        // Returns an empty string until the first load has copied menuId from the query string
        // into ViewState; the value then lasts across postbacks.
        get
        {
            if (this.ViewState["MenuID"] == null)
                return "";
            else
                return this.ViewState["MenuID"].ToString();
        }
    }
    /// <summary>
    /// 进入菜单编号
    /// </summary>
    public string Url
    {
        get
        {
            // This is a JavaScript expression, not a plain URL. {0} is the menu id, {1} the
            // sheet-state number and {2} extra parameters, and a random filter value is added on
            // the client. For example, menu M1 with {2} set to "&type_no=T01" gives
            // 'ItemLicenceTypeInput.aspx?menuId=M1&type=…&type_no=T01&filter='+Math.random().
            return "'ItemLicenceTypeInput.aspx?menuId={0}&type={1}{2}&filter='+Math.random()";
        }
    }

    /// <summary>
    /// URL参数传递
    /// </summary>
    public string UrlParam
    {
        get
        {
            // The dialog features string is built on the client from iWidth and iHeight; {0}
            // becomes the dialog title.
            return " 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; center=yes; scroll=no; resizable=no; status=no;title={0}'";
        }
    }

    public string PageSize
    {
        get
        {
            // Sets a 350 by 200 pixel dialog and centres it, taking 30 and 10 pixels off the
            // available height and width.
            return "var iWidth=350;var iHeight=200;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        }
    }

    private static string ScriptUrlValue(string value)
    {
        // Null becomes empty. The value is percent-encoded and then JavaScript-escaped, so it can
        // sit inside single-quoted script text within a URL.
        return HttpUtility.JavaScriptStringEncode(Uri.EscapeDataString(value ?? string.Empty));
    }
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            if (Request.QueryString["menuId"] != null)
            {
                this.ViewState["MenuID"] = Request.QueryString["menuId"];
            }
            // Modify and delete first run client-side RunCheck on the selected type number; delete
            // also asks for confirmation showing that number.
            this.btnModify.Attributes.Add("onclick", string.Format("if(!RunCheck('{0}')) return false;", this.hidTypeNo.ClientID));
            this.btnDelete.Attributes.Add("onclick", "var typeid=document.getElementById('" + hidTypeNo.ClientID + "'); if(!RunCheck('" + this.hidTypeNo.ClientID + "')){return false; } else if(!confirm('确认删除编号为['+typeid.value+']的证照类型吗?')){return false;} ");
            SetData();

        }
        // A postback whose event argument is "Load" rebinds the grid; this is how other script can
        // request a refresh.
        string requestStr = Request.Params.Get(postEventArgumentID);
        if (requestStr == "Load")
        {
            this.ExecFunc();
        }
        RegisterJs2("divHegith", "SetDivHegith(1, '', 'divQuery');", this.Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvItemGift', 'SheetDetailDiv')", this.Page);
    }

    private void ExecFunc()
    {
        this.SetData();
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    public void SetData()
    {
        this.gvItemGift.DataTableBing();
    }

    public void gvItemGift_Bind()
    {
        ColumnsSetting.GetSettings(MenuID, 1, GVar.OperId, gvItemGift);//用户自定义列设置
        EVMETOR.ISHOP4.MODEL.PagingBase page = ColumnsSetting.GetPagingModel(this.gvItemGift);
        // The placeholder hint text is treated as an empty query, so a box still showing the hint
        // returns all types.
        string queryCondition = this.txtQuery.Text.Trim().ToString();
        if (this.txtQuery.Text.Trim().ToString() == "关键字可输入编码、名称、备注进行查询")
        {
            queryCondition = "";
        }
        // The lookup fills the paging model in place, and that model is then applied back to the
        // grid.
        this._bdLicence.GetGoodsList(page, GVar.LoginBranchNo, queryCondition);
        ColumnsSetting.SetPagingModel(page, this.gvItemGift);
    }


    protected void btnInsert_Click(object sender, EventArgs e)
    {
        string par = "";
        string url = string.Format(this.Url, ScriptUrlValue(MenuID), Convert.ToInt16(SheetState.ADD), par);
        string arg = string.Format(UrlParam, "新增");
        string pageSize = PageSize;
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", string.Format("<script>{0}window.showModalDialog({1}, window, {2});</script>", pageSize, url, arg), false);
    }

    protected void gvItemGift_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // A negative index means the type_no column is not among the grid's columns, and the
            // row is left as is.
            int colIndex = gvItemGift.GetColIndex("type_no");
            if (colIndex >= 0)
            {
                // The cell's first control is expected to be a HyperLink; its text is the type
                // number used in the edit dialog URL.
                string strId = ((HyperLink)e.Row.Cells[colIndex].Controls[0]).Text;
                string par = string.Format("&type_no={0}", ScriptUrlValue(strId));
                string url = string.Format(this.Url, ScriptUrlValue(MenuID), Convert.ToInt16(SheetState.MODIFY), par);
                string arg = string.Format(UrlParam, "修改");
                string pageSize = PageSize;
                string script = string.Format("{0}window.showModalDialog({1}, window, {2});", pageSize, url, arg);
                ((HyperLink)e.Row.Cells[colIndex].Controls[0]).NavigateUrl = "javascript:" + script;
                ((HyperLink)e.Row.Cells[colIndex].Controls[0]).Style.Add("text-decoration", "underline");
                ((HyperLink)e.Row.Cells[colIndex].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[colIndex].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");
            }
        }
    }

    protected void btnModify_Click(object sender, EventArgs e)
    {
        // Uses the type number selected on the client; RunCheck has already gated the click.
        string par = string.Format("&type_no={0}", ScriptUrlValue(this.hidTypeNo.Text.Trim()));
        string url = string.Format(this.Url, ScriptUrlValue(MenuID), Convert.ToInt16(SheetState.MODIFY), par);
        string arg = string.Format(UrlParam, "修改");
        string pageSize = PageSize;
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", string.Format("<script>{0}window.showModalDialog({1}, window, {2});</script>", pageSize, url, arg), false);

    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Only a GVar.TradeType of "0" may delete.
        if (!GVar.TradeType.Equals("0"))
        {
            Alert("门店不能删除证照类型！", this.Page);
            return;
        }
        string typeId = this.hidTypeNo.Text;
        try
        {
            //删品牌用到的证照类型时提示
            if (this._bdLicence.ExistsLicenceTypByBrand(new t_bd_licence_type { type_no = typeId }))
            {
                Alert(string.Format("已有品牌关联证照类型{0},不能删除！", typeId), this.Page);
                return;
            }
            // A result above zero counts as deleted; the selection is then cleared so modify and
            // delete cannot target the removed type.
            int result = this._bdLicence.Delete(new  t_bd_licence_type { type_no = typeId });
            if (result > 0)
            {
                Alert("删除成功！", this.Page);
                this.hidTypeNo.Text = "";
            }
            else
                Alert("删除失败！", this.Page);
        }
        catch (Exception ex)
        {
            Alert("删除失败！" + ex.Message.ToString(), this.Page);
        }
        // Rebinds whether the delete succeeded, failed or threw.
        SetData();
    }

    protected void btnSet_Click(object sender, EventArgs e)
    {
        string MenuId = Request.QueryString["menuId"].ToString();
        int interfaceId = 1;
        string operId = GVar.OperId;
        //列设置表准标集合
        OpenColumnsSettingWindow(MenuId, interfaceId, operId, gvItemGift, Page, this.btnRefresh.ClientID, null);
    }
    protected void btnRefresh_Click(object sender, EventArgs e)//列设置成功后事件未触发,后来增加了这个刷新按钮
    {
        SetData();
    }
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // An empty grid blocks printing.
        if (this.gvItemGift.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }
        CommReport rpt = new CommReport();
        string MenuId = MenuID;
        Microsoft.Reporting.WebForms.ReportParameter inoper_id = new Microsoft.Reporting.WebForms.ReportParameter("inoper_id", GVar.OperName);
        Microsoft.Reporting.WebForms.ReportParameter print_title = new Microsoft.Reporting.WebForms.ReportParameter("print_title", CommonBLL.GetMenuName(MenuId).Trim());
        Microsoft.Reporting.WebForms.ReportParameter searchTime = new Microsoft.Reporting.WebForms.ReportParameter("searchTime", "");
        Microsoft.Reporting.WebForms.ReportParameter[] rptParams = new Microsoft.Reporting.WebForms.ReportParameter[] { inoper_id, print_title, searchTime };
        PagingBase page = new PagingBase();
        page.GeAllData = true;
        rpt.menuId = MenuId;
        rpt.listDf = this.gvItemGift.Columns;
        rpt.rptParam = rptParams;
        // Prints every licence type for the branch with an empty query, not just the rows the
        // current search shows.
        rpt.dtdata = this._bdLicence.GetGoodsList(page, GVar.LoginBranchNo,"").ResultDt;
        Session["pintQryData"] = rpt;
        // The same rows are stored as JSON under a page-specific key for the client Print script,
        // which can read them through GetPrintObj.
        Session["ProCode_Bas_ItemLicenceType.PrintObj"] = rpt.dtdata.ToJson();
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>Print()</script>", false);
    }

    /// <summary>
    /// A session-enabled page method; it returns whatever JSON the last print stored, or null if
    /// none was stored in this session.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public static object GetPrintObj()
    {
        return HttpContext.Current.Session["ProCode_Bas_ItemLicenceType.PrintObj"];
    }

}
