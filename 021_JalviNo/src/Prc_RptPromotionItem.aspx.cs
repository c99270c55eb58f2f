/*
 * Builds a promotion report page that shows one of five grids. The rdbType radio value, "1" to
 * "5", picks the grid, which has its own settings slot and its own RptQueryBll query. On first
 * load the page sets a default date range and loads saved column and paging settings for all five
 * grids, but shows only the first. rdbType_SelectedIndexChanged switches the visible grid, records
 * the mode in the master page's hdTableID, clears the filter text and enables only the inputs that
 * mode uses. GetConditions turns those inputs into query parameters. gvRpt_Bind and PrintSheet
 * both send them to the same per-mode query, one to fill the grid and the other to fill a print
 * model.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JalviNo.CalteNo.Application;
using JalviNo.CalteNo.Common;
using EVMETOR.ISHOP4.BLL;
using System.Collections.Generic;

using EVMETOR.Common;
using EVMETOR.ISHOP4.MODEL;
using AjaxPro;
using EVMETOR.WebControl;
using System.Data.Common;
using SIString = EVMETOR.Common.SIString;

public partial class ProCode_Prc_RptPromotionItem : BasePage, ICommPrint
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The setup below runs only on the first request; postbacks skip straight to the script
        // registration at the end of the method.
        if (!IsPostBack)
        {
           // The item-level columns go only into gvRpt1, and they are added before that grid's
           // settings calls below, so those calls see the grid with these columns already in
           // place.
           List<BoundFieldEx> columns = GetItemProColumn();
            foreach (BoundFieldEx item in columns)
            {
                gvRpt1.Columns.Add(item);
            }

            // The default range ends today and starts Report_Query_day days earlier. If that
            // system value is missing or not a whole number, TryInt falls back to 30, giving a
            // start 30 days before today.
            txtOperDate.Text2 = DateTime.Now.ToShortDateString();
            txtOperDate.Text = DateTime.Now.AddDays(-SIString.TryInt(PubClass.GetSystemValue("Report_Query_day", "30"), 30)).ToShortDateString();
            ((HiddenField)Master.FindControl("hdTableID")).Value = "1";
            // Each grid is given the settings slot that matches its rdbType value, and gvRpt_Bind
            // passes the same slot again. The menuId query value is required, since Trim on a
            // missing value throws.
            ColumnsSetting.DefaultSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvRpt1);
            ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvRpt1);
            // The paging model is read from the grid and written straight back with no query in
            // between, so each grid is configured before any report data exists.
            PagingBase paging = ColumnsSetting.GetPagingModel(gvRpt1);
            ColumnsSetting.SetPagingModel(paging, gvRpt1);
            gvRpt1.ResetEmptyData();

            ColumnsSetting.DefaultSettings(Request["menuId"].Trim(), 2, GVar.OperId, gvRpt2);
            ColumnsSetting.GetSettings(Request["menuId"].Trim(), 2, GVar.OperId, gvRpt2);
            PagingBase paging1 = ColumnsSetting.GetPagingModel(gvRpt2);
            ColumnsSetting.SetPagingModel(paging1, gvRpt2);
            gvRpt2.ResetEmptyData();

            ColumnsSetting.DefaultSettings(Request["menuId"].Trim(), 3, GVar.OperId, gvRpt3);
            ColumnsSetting.GetSettings(Request["menuId"].Trim(), 3, GVar.OperId, gvRpt3);
            PagingBase paging2 = ColumnsSetting.GetPagingModel(gvRpt3);
            ColumnsSetting.SetPagingModel(paging2, gvRpt3);
            gvRpt3.ResetEmptyData();

            ColumnsSetting.DefaultSettings(Request["menuId"].Trim(), 4, GVar.OperId, gvRpt4);
            ColumnsSetting.GetSettings(Request["menuId"].Trim(), 4, GVar.OperId,  gvRpt4);
            PagingBase paging3 = ColumnsSetting.GetPagingModel(gvRpt4);
            ColumnsSetting.SetPagingModel(paging3, gvRpt4);
            gvRpt4.ResetEmptyData();

            // gvRpt5 uses slot 5, matching what gvRpt_Bind reads for it.
            ColumnsSetting.DefaultSettings(Request["menuId"].Trim(), 5, GVar.OperId, gvRpt5);
            ColumnsSetting.GetSettings(Request["menuId"].Trim(), 5, GVar.OperId, gvRpt5);
            PagingBase paging4 = ColumnsSetting.GetPagingModel(gvRpt5);
            ColumnsSetting.SetPagingModel(paging4, gvRpt5);
            gvRpt5.ResetEmptyData();

            // Only gvRpt1 starts visible, matching the hdTableID of "1" set above and rdbType mode
            // "1".
            gvRpt2.Visible =gvRpt3.Visible =gvRpt4.Visible=gvRpt5.Visible= false;

          
        }
        // These scripts are registered on every request, postbacks included, so the layout and
        // fixed header are set up again after each round trip.
        RegisterJs("SetDivHegith(7, '', 'SheetDetailDiv');", Page);
        if (rdbType.SelectedValue == "1")
        {
            RegisterJs2("", "SetHeader('div_RootHeader','ctl00_rptDetail_gvRpt1', 'SheetDetailDiv')", Page);
        }
        else
        {
            // The client id is built from the mode, so mode "3" targets 'ctl00_rptDetail_gvRpt3'.
            // This relies on the grids rendering ids of that form; mode "1" yields the same string
            // as the branch above.
            RegisterJs2("", "SetHeader('div_RootHeader','ctl00_rptDetail_gvRpt" + rdbType.SelectedValue + "', 'SheetDetailDiv')", Page);
        }
    }

    #region 加载查询条件
    /// <summary>
    /// Builds the name-value parameters for the report queries from the search inputs. Each call
    /// also rewrites the date boxes, so afterwards they show the normalized range that was actually
    /// queried.
    /// </summary>
    private Dictionary<string, string> GetConditions()
    {
        Dictionary<string, string> Conditions = new Dictionary<string, string>();
        // An unparseable start date falls back to yesterday and an unparseable end date to today.
        // Both are written back in yyyy-MM-dd form.
        this.txtOperDate.Text = SIString.TryDateTime(this.txtOperDate.Text.Trim(), DateTime.Now.AddDays(-1)).ToString("yyyy-MM-dd");
        this.txtOperDate.Text2 = SIString.TryDateTime(this.txtOperDate.Text2.Trim(), DateTime.Now).ToString("yyyy-MM-dd");
        // The appended times stretch the dates to whole days, from 00:00:01 on the start day to
        // 23:59:59 on the end day. When start and end are the same date, that one day is covered.
        Conditions.Add("beginDate", this.txtOperDate.Text + " 00:00:01");
        Conditions.Add("endDate", this.txtOperDate.Text2 + " 23:59:59");
        if (!string.IsNullOrEmpty(this.txtSheetNo.Text.Trim()))
        {
            Conditions.Add("planNo", this.txtSheetNo.Text.Trim());
        }
        if (!string.IsNullOrEmpty(this.txtBranch.objNo.Text.Trim()))
        {
            Conditions.Add("branchNo", this.txtBranch.objNo.Text.Trim());
        }


        // The Enabled checks tie these three filters to the report mode. Mode 1 sends all three,
        // mode 2 only the category, mode 3 only the brand, mode 4 none, and mode 5 category and
        // brand.
        if (this.txtItemNo.Enabled && !string.IsNullOrEmpty(this.txtItemNo.Text.Trim()))
        {
            Conditions.Add("itemNo", this.txtItemNo.Text.Trim());
        }
        if (this.ucClsNo.objNo.Enabled && !string.IsNullOrEmpty(this.ucClsNo.objNo.Text.Trim()))
        {
            Conditions.Add("itemclsNo", this.ucClsNo.objNo.Text.Trim());
        }
        if (this.ucBrand.objNo.Enabled && !string.IsNullOrEmpty(this.ucBrand.objNo.Text.Trim()))
        {
            Conditions.Add("itemBrand", this.ucBrand.objNo.Text.Trim());
        }
        // The client address is added under "ip" only when the request reports one.
        string ip = "";
        ip = Request.UserHostAddress;
        if (!string.IsNullOrEmpty(ip))
        {
            Conditions.Add("ip", ip);
        }
        // The data-permission conditions go last, into the same dictionary, passed by reference.
        GetDataGrantConditions(ref Conditions);

        return Conditions;
    }
    #endregion

    #region 加载GridView
    /// <summary>
    /// Queries and fills the grid for the selected mode. It reloads that grid's saved settings,
    /// takes its paging model, adds the master page's filter text if any, lets the mode's
    /// RptQueryBll method fill the model, then writes the model back to the grid. A value outside
    /// "1" to "5" matches no branch and leaves every grid unchanged.
    /// </summary>
    protected void gvRpt_Bind()
    {
        Dictionary<string, string> param = GetConditions();
        if (rdbType.SelectedValue == "1")
        {
            #region 方案按商品


            ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId,gvRpt1);
            PagingBase paging = ColumnsSetting.GetPagingModel(gvRpt1);
            // The filter box lives on the master page, and its text is applied to whichever grid
            // is selected.
            TextBox txtFiltrate = Master.FindControl("txtFiltrate") as TextBox;
            if (!string.IsNullOrEmpty(txtFiltrate.Text))
            {
                paging.FiltrateWhere = CreateFiltrateWhere(txtFiltrate.Text);
            }
            RptQueryBll BLL = new RptQueryBll();
            // The query fills the paging model itself, as PrintSheet's later read of ResultDt
            // shows. SetPagingModel then carries the result into gvRpt1.
            BLL.GetItemPromoteInfo(paging, param);
            ColumnsSetting.SetPagingModel(paging, gvRpt1);
            #endregion
        }
        else if (rdbType.SelectedValue == "2")
        {
            #region 方案按类别
            ColumnsSetting.GetSettings(Request["menuId"].Trim(), 2, GVar.OperId,gvRpt2);
            PagingBase paging = ColumnsSetting.GetPagingModel(gvRpt2);
            TextBox txtFiltrate = Master.FindControl("txtFiltrate") as TextBox;
            if (!string.IsNullOrEmpty(txtFiltrate.Text))
            {
                paging.FiltrateWhere = CreateFiltrateWhere(txtFiltrate.Text);
            }
            RptQueryBll BLL = new RptQueryBll();
            BLL.GetClsPromoteInfo(paging, param);
            ColumnsSetting.SetPagingModel(paging, gvRpt2);
            #endregion
        }
        else if (rdbType.SelectedValue == "3")
        {
            #region 方案按品牌
            ColumnsSetting.GetSettings(Request["menuId"].Trim(), 3, GVar.OperId,gvRpt3);
            PagingBase paging = ColumnsSetting.GetPagingModel(gvRpt3);
            TextBox txtFiltrate = Master.FindControl("txtFiltrate") as TextBox;
            if (!string.IsNullOrEmpty(txtFiltrate.Text))
            {
                paging.FiltrateWhere = CreateFiltrateWhere(txtFiltrate.Text);
            }
            RptQueryBll BLL = new RptQueryBll();
            BLL.GetBrandPromoteInfo(paging, param);
            ColumnsSetting.SetPagingModel(paging, gvRpt3);
            #endregion
        }
        else if (rdbType.SelectedValue == "4")
        {
            #region 方案全部
            ColumnsSetting.GetSettings(Request["menuId"].Trim(), 4, GVar.OperId,gvRpt4);
            PagingBase paging = ColumnsSetting.GetPagingModel(gvRpt4);
            TextBox txtFiltrate = Master.FindControl("txtFiltrate") as TextBox;
            if (!string.IsNullOrEmpty(txtFiltrate.Text))
            {
                paging.FiltrateWhere = CreateFiltrateWhere(txtFiltrate.Text);
            }
            RptQueryBll BLL = new RptQueryBll();
            BLL.GetAllPromoteInfo(paging, param);
            ColumnsSetting.SetPagingModel(paging, gvRpt4);
            #endregion
        }
        else if (rdbType.SelectedValue == "5")
        {
            #region 方案按商品类别/品牌
            // Mode 5 can filter by both category and brand, because it is the only mode besides
            // mode 1 that keeps both pickers enabled.
            ColumnsSetting.GetSettings(Request["menuId"].Trim(), 5, GVar.OperId, gvRpt5);
            PagingBase paging = ColumnsSetting.GetPagingModel(gvRpt5);
            TextBox txtFiltrate = Master.FindControl("txtFiltrate") as TextBox;
            if (!string.IsNullOrEmpty(txtFiltrate.Text))
            {
                paging.FiltrateWhere = CreateFiltrateWhere(txtFiltrate.Text);
            }
            RptQueryBll BLL = new RptQueryBll();
            BLL.GetClsBrandPromoteInfo(paging, param);
            ColumnsSetting.SetPagingModel(paging, gvRpt5);
            #endregion
        }
    }
    #endregion

    /// <summary>
    /// Switches the report mode: it shows just the matching grid and enables only the search inputs
    /// that mode filters on. It queries nothing itself; a later bind or print picks up the new mode
    /// and the new Enabled states.
    /// </summary>
    protected void rdbType_SelectedIndexChanged(object sender, EventArgs e)
    {
        gvRpt1.Visible = rdbType.SelectedValue.Equals("1");
        // Every branch stores the mode in the master page's hdTableID and empties the master
        // filter box, so a filter typed for one grid's columns is not applied to another grid.
        if (rdbType.SelectedValue == "2")
        {
            ((HiddenField)Master.FindControl("hdTableID")).Value = "2";
            ((TextBox)Master.FindControl("txtFiltrate")).Text = "";
            gvRpt1.Visible = false;
            gvRpt2.Visible = true;
            gvRpt3.Visible = false;
            gvRpt4.Visible = false;
            gvRpt5.Visible = false;
            // When grouping by category, the item and brand inputs are disabled. Any text still in
            // them is skipped by GetConditions and does not filter the result.
            txtItemNo.Enabled = false;
            imgBtnItem.Enabled = false;
            ucBrand.objNo.Enabled = false;
            ucBrand.objImage.Disabled = true;
            ucClsNo.objNo.Enabled = true;
            ucClsNo.objImage.Disabled = false;
        }
        else if (rdbType.SelectedValue == "3")
        {
            ((HiddenField)Master.FindControl("hdTableID")).Value = "3";
            ((TextBox)Master.FindControl("txtFiltrate")).Text = "";
            gvRpt1.Visible = false;
            gvRpt2.Visible = false;
            gvRpt3.Visible = true;
            gvRpt4.Visible = false;
            gvRpt5.Visible = false;
            // In brand mode only the brand picker stays enabled, so GetConditions sends itemBrand
            // but never itemNo or itemclsNo.
            ucClsNo.objNo.Enabled = false;
            ucClsNo.objImage.Disabled = true;
            txtItemNo.Enabled = false;
            imgBtnItem.Enabled = false;
            ucBrand.objNo.Enabled = true;
            ucBrand.objImage.Disabled = false;
        }
        else if (rdbType.SelectedValue == "4")
        {
            ((HiddenField)Master.FindControl("hdTableID")).Value = "4";
            ((TextBox)Master.FindControl("txtFiltrate")).Text = "";
            gvRpt1.Visible = false;
            gvRpt2.Visible = false;
            gvRpt3.Visible = false;
            gvRpt4.Visible = true;
            gvRpt5.Visible = false;
            // Mode 4 disables all three pickers, so its query gets only the date, plan, branch, ip
            // and permission conditions.
            ucBrand.objNo.Enabled = false;
            ucBrand.objImage.Disabled = true;
            ucClsNo.objNo.Enabled = false;
            ucClsNo.objImage.Disabled = true;
            txtItemNo.Enabled = false;
            imgBtnItem.Enabled = false;
        }
        else if (rdbType.SelectedValue == "1")
        {
            ((HiddenField)Master.FindControl("hdTableID")).Value = "1";
            ((TextBox)Master.FindControl("txtFiltrate")).Text = "";
            gvRpt1.Visible = true;
            gvRpt2.Visible = false;
            gvRpt3.Visible = false;
            gvRpt4.Visible = false;
            gvRpt5.Visible = false;
            // Mode 1 re-enables every picker, undoing whatever an earlier mode disabled.
            ucBrand.objNo.Enabled = true;
            ucBrand.objImage.Disabled = false;
            ucClsNo.objNo.Enabled = true;
            ucClsNo.objImage.Disabled = false;
            txtItemNo.Enabled = true;
            imgBtnItem.Enabled = true;
        }
        else if (rdbType.SelectedValue == "5")
        {
            ((HiddenField)Master.FindControl("hdTableID")).Value = "5";
            ((TextBox)Master.FindControl("txtFiltrate")).Text = "";
            gvRpt1.Visible = false;
            gvRpt2.Visible = false;
            gvRpt3.Visible = false;
            gvRpt4.Visible = false;
            gvRpt5.Visible = true;
            ucBrand.objNo.Enabled = true;
            ucBrand.objImage.Disabled = false;
            ucClsNo.objNo.Enabled = true;
            ucClsNo.objImage.Disabled = false;
            // Mode 5 keeps category and brand enabled but turns off the item input and its button.
            txtItemNo.Enabled = false;
            imgBtnItem.Enabled = false;
        }
    }
    #region 打印
    /// <summary>
    /// Fills the CommReport passed in as printModel with the rows for the current mode. It uses the
    /// same query and filters as gvRpt_Bind, with GeAllData set to true on the paging model. The
    /// result table goes to dtdata instead of the grid. printModel must be a CommReport, or the
    /// cast gives null and the assignment throws.
    /// </summary>
    public void PrintSheet(object printModel)
    {
        #region 方案按商品

        if (rdbType.SelectedValue == "1")
        {
            PagingBase paging = ColumnsSetting.GetPagingModel(gvRpt1);
            paging.GeAllData = true;
            TextBox txtFiltrate = Master.FindControl("txtFiltrate") as TextBox;
            if (!string.IsNullOrEmpty(txtFiltrate.Text))
            {
                paging.FiltrateWhere = CreateFiltrateWhere(txtFiltrate.Text);
            }
            // GetConditions runs before the caption is built at the end, so the caption shows the
            // yyyy-MM-dd dates it wrote back into the date boxes.
            Dictionary<string, string> param = GetConditions();
            RptQueryBll BLL = new RptQueryBll();
            BLL.GetItemPromoteInfo(paging, param);
            (printModel as CommReport).dtdata = paging.ResultDt;
            #endregion
        }
        else if (rdbType.SelectedValue == "2")
        {
            #region 方案按类别
            PagingBase paging = ColumnsSetting.GetPagingModel(gvRpt2);
            paging.GeAllData = true;
            TextBox txtFiltrate = Master.FindControl("txtFiltrate") as TextBox;
            if (!string.IsNullOrEmpty(txtFiltrate.Text))
            {
                paging.FiltrateWhere = CreateFiltrateWhere(txtFiltrate.Text);
            }
            Dictionary<string, string> param = GetConditions();
            RptQueryBll BLL = new RptQueryBll();
            BLL.GetClsPromoteInfo(paging, param);
            (printModel as CommReport).dtdata = paging.ResultDt;
            #endregion
        }
        else if (rdbType.SelectedValue == "3")
        {
            #region 方案按品牌
            PagingBase paging = ColumnsSetting.GetPagingModel(gvRpt3);
            paging.GeAllData = true;
            TextBox txtFiltrate = Master.FindControl("txtFiltrate") as TextBox;
            if (!string.IsNullOrEmpty(txtFiltrate.Text))
            {
                paging.FiltrateWhere = CreateFiltrateWhere(txtFiltrate.Text);
            }
            Dictionary<string, string> param = GetConditions();
            RptQueryBll BLL = new RptQueryBll();
            BLL.GetBrandPromoteInfo(paging, param);
            (printModel as CommReport).dtdata = paging.ResultDt;
            #endregion
        }
        else if (rdbType.SelectedValue == "4")
        {
            #region 方案全部
            PagingBase paging = ColumnsSetting.GetPagingModel(gvRpt4);
            paging.GeAllData = true;
            TextBox txtFiltrate = Master.FindControl("txtFiltrate") as TextBox;
            if (!string.IsNullOrEmpty(txtFiltrate.Text))
            {
                paging.FiltrateWhere = CreateFiltrateWhere(txtFiltrate.Text);
            }
            Dictionary<string, string> param = GetConditions();
            RptQueryBll BLL = new RptQueryBll();
            BLL.GetAllPromoteInfo(paging, param);
            (printModel as CommReport).dtdata = paging.ResultDt;
            #endregion
        }
        else if (rdbType.SelectedValue == "5")
        {
            #region 方案按商品类别/品牌
            PagingBase paging = ColumnsSetting.GetPagingModel(gvRpt5);
            paging.GeAllData = true;
            TextBox txtFiltrate = Master.FindControl("txtFiltrate") as TextBox;
            if (!string.IsNullOrEmpty(txtFiltrate.Text))
            {
                paging.FiltrateWhere = CreateFiltrateWhere(txtFiltrate.Text);
            }
            Dictionary<string, string> param = GetConditions();
            RptQueryBll BLL = new RptQueryBll();
            // If rdbType holds a value outside "1" to "5", no branch runs: dtdata is left unset
            // and only the date caption below is filled.
            BLL.GetClsBrandPromoteInfo(paging, param);
            (printModel as CommReport).dtdata = paging.ResultDt;
            #endregion
        }
        (printModel as CommReport).OtherShowInfo = "日期： " + this.txtOperDate.Text + "至 " + this.txtOperDate.Text2 + " ";


    }
    #endregion
}
