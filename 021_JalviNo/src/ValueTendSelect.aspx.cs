/*
 * Shows a searchable, paged grid of tend records for the TranNO passed in the request. The first
 * load binds the grid, or binds empty rows when TranNO is missing, and the search button rebinds
 * it. Clicking a row calls client-side ClsRowSelect with that row's id.
 */
using System;
using System.Data;

using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;

public partial class CommonPage_ValueTendSelect : BasePage
{
    private RMTendVipInfoBll tend = new RMTendVipInfoBll();

    private string BtnClientID = "";

    private string TranNO = "CF";

    protected void Page_Load(object sender, EventArgs e)
    {
        // This runs on every request, postbacks included, so a missing TranNO replaces the "CF"
        // default with null.
        this.TranNO = Request["TranNO"];

        if (!IsPostBack)
        {
            if (!string.IsNullOrEmpty(Request["BtnClientID"]))
            {
                BtnClientID = Request["BtnClientID"];
            }

            if (string.IsNullOrEmpty(this.TranNO))
            {
                gvVipTendInfo.ResetEmptyData();        //部分单据，促销方案，多余空行绑定
                return;
            }

            gvVipTendInfo.DataTableBing();
        }
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        gvVipTendInfo.DataTableBing();
    }

    protected void gvVipTendInfo_Bind()
    {

        string txtSearch = txtQuery.Text.Trim();

        // The paging model goes from the grid into GetTendInfo and is then written back, so the
        // grid shows the paged query result.
        PagingBase page = ColumnsSetting.GetPagingModel(this.gvVipTendInfo);

        tend.GetTendInfo(this.TranNO, txtSearch, page);

        ColumnsSetting.SetPagingModel(page, this.gvVipTendInfo);
    }

    /// <summary>
    /// 行单击选中对应商品详细
    /// </summary>
    protected void gvVipTendInfo_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
    {
        if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
        {
            string cardTendId = e.Row.Cells[0].Text;
            if (!string.IsNullOrEmpty(cardTendId))
            {
                // Empty grid cells render as "&nbsp;", which is stripped from the id, and
                // BtnClientID is JavaScript-encoded before it goes into the script.
                string pstrOnClick = string.Format("ClsRowSelect('{0}','{1}');  ", cardTendId.Replace("&nbsp;", ""), (string.IsNullOrEmpty(Request["BtnClientID"]) ? "" : System.Web.HttpUtility.JavaScriptStringEncode(Request["BtnClientID"].ToString())));

                e.Row.Attributes.Add("onclick", pstrOnClick);
            }
        }
    }
}
