/*
 * Lists member point-discount entries in a paged grid and opens ScoreDiscountInput in a modal
 * dialog to add or edit them. The Url, UrlParam and PageSize strings are put together into one
 * script: PageSize declares iWidth and iHeight, which UrlParam then uses, so PageSize is always
 * placed first. Grid rows and the modify button open the dialog in edit mode, using the type id
 * and points held in hidTypeId and hidAccNum. The grid is rebound on first load, on refresh, after
 * a delete, and on a postback whose event argument is "Load". Printing puts a report object and a
 * JSON copy of the data into session, and GetPrintObj returns that copy.
 */
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class ProCode_Vip_ScoreDiscount : BasePage
{
    protected UpdatePanel UpdatePanel1;
    protected HtmlTable mainTB;
    protected TextBox hidTypeId;
    protected TextBox hidAccNum;
    protected TextBox hidNotCheckMod;
    protected Button btnRefresh;
    protected TextBox hidParentCls;
    protected HtmlButton btnInsert;
    protected HtmlButton btnModify;
    protected HtmlButton btnDelete;
    protected HtmlButton btnPrint;
    protected HtmlButton btnSet;
    protected HtmlButton btnReturn;
    protected EVMETOR.WebControl.GridViewEx gvScoreDiscount;

    RMVipDiscountBll _rmVipDiscBll = new RMVipDiscountBll();
    RMVipTypeBll _rmVipTypeBll = new RMVipTypeBll();
       
    /// <summary>
    /// Filled from the menuId query value on first load; empty when that value is missing.
    /// </summary>
    public string MenuID
    {
        get
        {
            if (ViewState["MenuID"] == null)
                return "";
            return ViewState["MenuID"].ToString();
        }
    }

    /// <summary>
    /// 要打开请求的URL字符串
    /// </summary> 
    public string Url
    {
        get
        {
            // {0} is the menu id, {1} the sheet state, {2} the type id and {3} the points. For
            // example, "M01", 2, "T1" and 100 give
            // 'ScoreDiscountInput.aspx?menuId=M01&type_id=T1&acc_num=100&type=2&filter='+Math.random(),
            // and the random part changes each time it is opened.
            return "'ScoreDiscountInput.aspx?menuId={0}&type_id={2}&acc_num={3}&type={1}&filter='+Math.random()";
        }
    }

    /// <summary>
    /// 打开窗口的参数
    /// </summary>
    public string UrlParam
    {
        get
        {
            // {0} is the dialog title. The string concatenates the iHeight and iWidth variables
            // that PageSize declares.
            return " 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; center=yes; scroll=no; resizable=no; status=no;title={0}'";
        }
    }

    /// <summary>
    /// 弹出窗口的大小 
    /// </summary>
    public string PageSize
    {
        get
        {
            // Declares a 450x250 dialog and the offsets that would center it on the available
            // screen.
            return "var iWidth=450;var iHeight=250;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request.QueryString["menuId"] != null)
                ViewState["MenuID"] = Request.QueryString["menuId"];

            // Both handlers cancel the postback when RunCheck on the hidden type id returns false.
            // Delete also asks for confirmation, showing the selected type and points.
            this.btnModify.Attributes.Add("onclick", " var score=document.getElementById('" + hidAccNum.ClientID + "');var typeid=document.getElementById('" + hidTypeId.ClientID + "'); if(!RunCheck('" + hidTypeId.ClientID + "')) return false;");
            this.btnDelete.Attributes.Add("onclick", " var score=document.getElementById('" + hidAccNum.ClientID + "');var typeid=document.getElementById('" + hidTypeId.ClientID + "'); if(!RunCheck('" + hidTypeId.ClientID + "')){return false; } else if(!confirm('确认删除编号为['+typeid.value+']积分为['+score.value+']的会员积分折扣吗?')){return false;} ");
            SetData();
        }
        string strEventArgs = Request.Params.Get(postEventArgumentID);
        // A client-side postback with this event argument rebinds the grid; the ExecFun call from
        // the input dialog's close button leads here.
        if (strEventArgs == "Load")
        {
            this.ExecFunc();
        }
        // These scripts are registered on every request, including postbacks, so the grid height
        // and fixed header are set up again after each one.
        RegisterJs2("divHegith", "SetDivHegith(1, '', 'divQuery');", this.Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvScoreDiscount', 'SheetDetailDiv')", this.Page);
    }

    #region 按钮事件集合

    /// <summary>
    /// 执行函数
    /// </summary>
    private void ExecFunc()
    {
        SetData();
    }

    /// <summary>
    /// 设置表格数据
    /// </summary>
    public void SetData()
    {
        // Every rebind in this class goes through here.
        this.gvScoreDiscount.DataTableBing();
    }

    /// <summary>
    /// 绑定表格数据
    /// </summary>
    public void gvScoreDiscount_Bind()
    {
        // The operator's column layout for this menu is applied before the paging model is read
        // from the grid.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvScoreDiscount);

        // The paging model is read from the grid, filled by SelectAll, and written back so the
        // grid shows the current page.
        PagingBase pg = ColumnsSetting.GetPagingModel(gvScoreDiscount);
        _rmVipDiscBll.SelectAll(pg);
        ColumnsSetting.SetPagingModel(pg, gvScoreDiscount);
    }

    private bool ExistType(string typeID)
    {
        // A false result leads btnModify_Click to refuse editing because the type's offer kind is
        // not a discount.
        bool exist = _rmVipDiscBll.ExistsVipType(typeID);
        return exist;
    }

    /// <summary>
    /// 新增按钮事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // In add mode the type id and points slots are empty strings.
        string urlPath = string.Format(Url, MenuID, Convert.ToInt16(SheetState.Add), "", "");
        string urlParam = string.Format(UrlParam, "新增");
        string pageSize = PageSize;
        // The script is registered through ScriptManager under the key "SHOW" so it also runs
        // after an UpdatePanel postback.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", string.Format("<script>{0}window.showModalDialog({1}, window, {2});</script>", pageSize, urlPath, urlParam), false);
    }

    /// <summary>
    /// 刷新数据按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        SetData();
    }

    /// <summary>
    /// 表格行绑定事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvScoreDiscount_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)//绑定超连接事件
        {
            int colIndex = this.gvScoreDiscount.GetColIndex("vip_type");//获取会员类型的列号
            // A negative index means the vip_type column was not found, and the row keeps its
            // plain link.
            if (colIndex >= 0)
            {
                // The type id is the link's text. The points come from cell index 3 whatever the
                // column settings are, with "&nbsp;" removed so an empty cell gives "".
                string typeId = ((HyperLink)e.Row.Cells[colIndex].Controls[0]).Text;
                string checkNum = e.Row.Cells[3].Text.Replace("&nbsp;", "").Trim();//获取第三列(非选择)的数据
                string urlPath = string.Format(Url, MenuID, Convert.ToInt16(SheetState.Modify), typeId, checkNum);
                string urlParam = string.Format(UrlParam, "修改");
                string pageSize = PageSize;
                string jsStr = string.Format("{0}window.showModalDialog({1}, window, {2});", pageSize, urlPath, urlParam);
                ((HyperLink)e.Row.Cells[colIndex].Controls[0]).NavigateUrl = "javascript:" + jsStr;
                ((HyperLink)e.Row.Cells[colIndex].Controls[0]).Style.Add("TEXT-DECORATION", "underline");
                ((HyperLink)e.Row.Cells[colIndex].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[colIndex].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");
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
        string type = hidTypeId.Text;
        //判断是否存在非折扣优惠方式
        bool exist = ExistType(type);
        if (!exist)
        {
            Alert(string.Format("{0}的优惠方式为非折扣类型，不能设置积分折扣！", type), this.Page);
            return;
        }
        // The parsed points fill the {3} slot. Text that is not numeric throws here.
        decimal score = Convert.ToDecimal(hidAccNum.Text.Trim());
        string urlPath = string.Format(Url, MenuID, Convert.ToInt16(SheetState.Modify), type, score);
        string urlParam = string.Format(UrlParam, "修改");
        string pageSize = PageSize;
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", string.Format("<script>{0}window.showModalDialog({1}, window, {2});</script>", pageSize, urlPath, urlParam), false);
    }

    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string type = hidTypeId.Text;
        decimal score = Convert.ToDecimal(hidAccNum.Text.Trim());
        // The row is deleted by type and points; a zero count shows no message but still clears
        // the selection and rebinds.
        int numR = _rmVipDiscBll.Delete(type, score);
        if (numR > 0)
        {
            Alert("删除成功！", this.Page);
        }
        // The selection is cleared so the next modify or delete needs a new row to be chosen.
        hidTypeId.Text = "";
        SetData();
    }

    /// <summary>
    /// 设置列表
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSet_Click(object sender, EventArgs e)
    {
        string menu_id = Request.QueryString["menuId"].ToString();
        int colstate = 1;
        OpenColumnsSettingWindow(menu_id, colstate, GVar.OperId, gvScoreDiscount, this.Page, btnRefresh.ClientID, null);
    }

    /// <summary>
    /// 打印
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        if (gvScoreDiscount.RowCount == 0)
        {
            BasePage.Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }
        // Printing stops when GVar.IsDemo or GVar.IsNoneDog is true, unless the print_demo_use
        // setting is "1".
        if ((GVar.IsDemo || GVar.IsNoneDog) && PubClass.GetSystemValue("print_demo_use") != "1")
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "commprint",
                 "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);

            return;
        }
        CommReport rpt = new CommReport();

        string rpt_control = Request.QueryString["MenuId"].ToString();
        Microsoft.Reporting.WebForms.ReportParameter param1 = new Microsoft.Reporting.WebForms.ReportParameter("inoper_id", GVar.OperName);
        Microsoft.Reporting.WebForms.ReportParameter param2 = new Microsoft.Reporting.WebForms.ReportParameter("print_title", CommonBLL.GetMenuName(rpt_control).Trim());
        Microsoft.Reporting.WebForms.ReportParameter param3 = new Microsoft.Reporting.WebForms.ReportParameter("searchTime", "");
        var rptPara = new Microsoft.Reporting.WebForms.ReportParameter[] { param1, param2, param3 };

        PagingBase pg = new PagingBase();
        // Requests every row instead of only the current page, so the report holds the full list.
        pg.GeAllData = true;

        rpt.menuId = rpt_control;
        rpt.listDf = gvScoreDiscount.Columns;
        rpt.rptParam = rptPara;
        rpt.dtdata = _rmVipDiscBll.SelectAll(pg).ResultDt;
        // The report object is stored in session under "pintQryData", and the client Print()
        // function then runs.
        Session["pintQryData"] = rpt;

        Session["ProCode_Vip_ScoreDiscount.PrintObj"] = rpt.dtdata.ToJson();
        System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint",
                 "<script>Print()</script>", false);
    }

    /// <summary>
    /// A session-enabled page method. It returns the JSON stored by the latest print in this
    /// session, or null if nothing has been printed yet.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static object GetPrintObj()
    {
        return HttpContext.Current.Session["ProCode_Vip_ScoreDiscount.PrintObj"];
    }
    #endregion
}
