/*
 * Lists the multi-unit item groups in a paged grid, filtered by the query box text. Each row's
 * unit_id becomes a link to the edit page, and the insert button opens that page with no item;
 * both carry the menuId from the query string. gvList_Bind reads the grid's paging model, lets
 * SelectGroups fill it, and writes it back to the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;

/// <summary>
/// 功能：多规格商品列表 (the groups WshopMultiUnitInput edits; 新增 and each group's code open it, its 返回 comes back here)
/// </summary>
public class ProCode_Bas_WshopMultiUnit : BasePage
{
    private BDItemMultiUnitBll _itemMultiUnitBll = new BDItemMultiUnitBll();

    protected TextBox txtQuery;
    protected Button btnQuery;
    protected Button btnInsert;
    protected GridViewEx gvList;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            gvList.DataTableBing();
        }
    }

    protected void gvList_Bind()
    {
        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvList);
        // SelectGroups fills pageModel with the requested page of groups that match the text.
        _itemMultiUnitBll.SelectGroups(txtQuery.Text, pageModel);
        ColumnsSetting.SetPagingModel(pageModel, gvList);
    }

    protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The trimmed unit_id is both the link text and the URL-encoded item_no that the edit
            // page receives.
            string unitId = (e.Row.DataItem as DataRowView)["unit_id"].ToString().Trim();
            e.Row.Cells[0].Controls.Add(new HyperLink { Text = unitId, NavigateUrl = "WshopMultiUnitInput.aspx?menuId=" + HttpUtility.UrlEncode(Request.QueryString["menuId"].Trim()) + "&item_no=" + HttpUtility.UrlEncode(unitId) });
        }
    }

    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // Going back to the first page keeps a new filter from landing on a page past the end of
        // its results.
        gvList.CurrentPageIndex = 0;
        gvList.DataTableBing();
    }

    protected void btnInsert_Click(object sender, EventArgs e)
    {
        Response.Redirect("WshopMultiUnitInput.aspx?menuId=" + HttpUtility.UrlEncode(Request.QueryString["menuId"].Trim()));
    }
}
