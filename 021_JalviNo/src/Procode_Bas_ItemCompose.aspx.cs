/*
 * Lists item composition records filtered by item number, component item number and item type, and
 * shows the detail rows of one item in a second grid. On the first request it runs the query,
 * loads the detail grid and adds extra type options that depend on system settings.
 * gvSheetQuery_Bind applies the operator's saved column settings, fills a paging model through
 * DataBindGridView, clears the selected item number and reloads the details. Printing stores a
 * CommReport holding every matching row in session under "pintQryData", and the static GetPrintObj
 * web method reads that same entry back as JSON.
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
using EVMETOR.WebControl;
using System.Collections.Generic;
using Microsoft.Reporting.WebForms;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL.PromViewSetting;
using EVMETOR.WebControlNew;

/// <summary>
/// 商品组成设置
/// </summary>
public partial class ProCode_Bas_ItemCompose : BasePage
{
    /// <summary>
    /// Business object shared by the list query (SelectQurey) and the detail query
    /// (SelectOrderMessage).
    /// </summary>
    private BDItemCombsplitBll _objItemCombsplit = new BDItemCombsplitBll();
    private SYSColumnsBll _objColumnBll = new SYSColumnsBll();
    private CommReport objprint = new CommReport();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            this.btnQuery_Click(sender, e);
            // hidSheet_No is empty at this point, so the detail grid is bound to the result for an
            // empty item number.
            this.btnSelectRow_Click(null, null);

            ddlItemType.Items.Add(new ListItem("自动转货", "4"));

            // The setting defaults to "0" when unset, so automatic processing counts as enabled
            // only when it is exactly "1" after trimming.
            bool is_proccess = PubClass.GetSystemValue("Open_Auto_Process", "0").Trim().Equals("1");
            // The "P" option needs both conditions: TradeVersions must be "A" and is_proccess must
            // be true.
            if (PubClass.GetSystemValue("TradeVersions") == "A" )
            {
                if (is_proccess)
                {
                    ddlItemType.Items.Add(new ListItem("自动加工","P"));
                }
                
            }
        }
        // These scripts are registered on every request, postbacks included, so the layout and
        // fixed header are set again after each update.
        RegisterJs2("divHegith", "SetDivHegithByCompose(5,'QueryWhere','SheetDetailDiv');", this.Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvSheetQuery', 'SheetDetailDiv')", this.Page);
    }

    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // Going back to the first page stops a narrower filter from leaving the grid on a page
        // that no longer exists.
        gvSheetQuery.CurrentPageIndex = 0;
        this.gvSheetQuery.DataTableBing();
    }

    protected void gvSheetQuery_Bind()
    {
        // Column settings are loaded for this menu and operator before querying, so the paging
        // model and columns match the operator's layout.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, this.gvSheetQuery);
        PagingBase pagingModel = ColumnsSetting.GetPagingModel(gvSheetQuery);
        pagingModel = this.DataBindGridView(pagingModel);
        ColumnsSetting.SetPagingModel(pagingModel, gvSheetQuery);
        // The previous selection is dropped because the listed rows may have changed, and the
        // detail grid is rebound for no item.
        this.hidSheet_No.Text = "";
        //加载详细
        this.btnSelectRow_Click(null, null);
    }

    protected void gvStandard_Bind()
    {
    }

    protected void gvSheetQuery_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header, footer and pager rows are skipped because only data rows carry an item_no value.
        if (e.Row.RowType != DataControlRowType.DataRow) { return; }

        int item_noIdx = this.gvSheetQuery.GetColIndex("item_no");
        // If column settings have removed the item_no column, its index is negative and rows are
        // left unchanged.
        if (item_noIdx < 0) { return; }
        ((HyperLink)e.Row.Cells[item_noIdx].Controls[0]).NavigateUrl = "ItemComposeInput.aspx?menuId=" + Request.QueryString["MenuId"] + "&item_no=" + (e.Row.DataItem as DataRowView)["item_no"].ToString();
        ((HyperLink)e.Row.Cells[item_noIdx].Controls[0]).Style.Add("text-decoration", "underline");
        ((HyperLink)e.Row.Cells[item_noIdx].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
        ((HyperLink)e.Row.Cells[item_noIdx].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");

    }

    /// <summary>
    /// The filter values are read from the controls, and SelectQurey fills the paging model it is
    /// given; the same object is returned. The grid binding and printing both call this method.
    /// </summary>
    public PagingBase DataBindGridView(PagingBase pageModel)
    {
        string item_no = txtItemNo.objNo.Text.Trim();
        string com_item_no = txtComItemNo.objNo.Text.Trim();
        string item_type = ddlItemType.SelectedValue.Trim();
        _objItemCombsplit.SelectQurey(item_no, com_item_no, item_type, pageModel);
        return pageModel;
    }

    protected void btnSet_Click(object sender, EventArgs e)
    {
        string menuId = Request.QueryString["menuId"].ToString();
        int viewType = 1;
        OpenColumnsSettingWindow(menuId, viewType, GVar.OperId, gvSheetQuery, this.Page, btnQuery.ClientID, "ItemCompose");
    }

    protected void btnSelectRow_Click(object sender, EventArgs e)
    {
        // Loads details for whatever item number hidSheet_No currently holds; an empty value is
        // passed through as is.
        string item_no = this.hidSheet_No.Text;
        DataTable dtReceiveDet = _objItemCombsplit.SelectOrderMessage(item_no);  
        this.ResetItemDetail(dtReceiveDet);
    }

    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // An empty list stops printing before any report is built.
        if (this.gvSheetQuery.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }

        // In demo or no-dongle mode, printing continues only when the print_demo_use setting is
        // "1".
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }

        CommReport rpt = new CommReport();

        string menuId = Request.QueryString["MenuId"].ToString();
        ReportParameter inoper_id = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter print_title = new ReportParameter("print_title", CommonBLL.GetMenuName(menuId).Trim());
        ReportParameter searchTime = new ReportParameter("searchTime", "");
        ReportParameter[] reportParameter = new ReportParameter[] { inoper_id, print_title, searchTime };
        PagingBase pageModel = new PagingBase();
        // GeAllData asks the query for all matching rows, so the report is not limited to the page
        // on screen.
        pageModel.GeAllData = true;

        rpt.menuId = menuId;
        rpt.listDf = this.gvSheetQuery.Columns;
        rpt.rptParam = reportParameter;
        rpt.dtdata = this.DataBindGridView(pageModel).ResultDt;
        // GetPrintObj reads the report from this same session key.
        Session["pintQryData"] = rpt;

        ScriptManager.RegisterStartupScript(Page, Page.GetType(), "onrptprint", "<script>Print()</script>", false);
    }

    [System.Web.Services.WebMethod(EnableSession = true)]
    public static object GetPrintObj()
    {
        HttpContext context = HttpContext.Current;
        // Returns null when there is no session or no stored report, for example before any print
        // request.
        if (context == null || context.Session == null)
        {
            return null;
        }
        CommReport rpt = context.Session["pintQryData"] as CommReport;
        if (rpt == null || rpt.dtdata == null)
        {
            return null;
        }
        return rpt.dtdata.ToJson();
    }

    #region private method
    /// <summary>
    /// Builds a fixed column set: a 35-pixel row number column, item number, name, and sale price
    /// shown with four decimals and governed by the sale-price permission.
    /// </summary>
    private List<DataControlField> GetGridViewColumns()
    {
        List<DataControlField> list = new List<DataControlField>();

        TemplateFieldEx colRowNum = new TemplateFieldEx();
        colRowNum.ColName = "row_number";
        colRowNum.HeaderText = "行号";
        colRowNum.ColFlag = 1;
        colRowNum.HeaderStyle.Width = Unit.Pixel(35);
        list.Add(colRowNum);

        BoundFieldEx item_no = new BoundFieldEx();
        item_no.ColName = "item_no";
        item_no.DataField = "item_no";
        item_no.HeaderText = "货号";
        item_no.HeaderStyle.Width = Unit.Pixel(120);
        list.Add(item_no);

        BoundFieldEx item_name = new BoundFieldEx();
        item_name.ColName = "item_name";
        item_name.DataField = "item_name";
        item_name.HeaderText = "品名";
        item_name.HeaderStyle.Width = Unit.Pixel(130);
        list.Add(item_name);

        BoundFieldEx price_t = new BoundFieldEx();
        price_t.ColName = "sale_price";
        price_t.DataField = "sale_price";
        price_t.HeaderText = "零售价";
        price_t.HeaderStyle.Width = Unit.Pixel(90);
        price_t.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
        price_t.GlobalFormat = GlobalFormatType.Decimal4;
        price_t.PriceGrant = PriceGrantType.SalePrice;
        list.Add(price_t);
        return list;
    }

    public void ResetItemDetail(DataTable dt)
    {
        // The general column layout is applied before the new source is bound, so the columns
        // match the detail table.
        ColumnsSetting.SetGeneralColunms(this.gvStandard);
        this.gvStandard.DtSource = dt;
        this.gvStandard.DataTableBing();
    }
    #endregion
}

/// <summary>
/// Plain property holder for a type's number, name, parent number and store flag.
/// </summary>
public class SynchroItemType
{
    public string type_no { get; set; }
    public string type_name { get; set; }
    public string parentno { get; set; }
    public bool IsOnStore { get; set; }
}
