/*
 * Lists the tender records for a card in gvVipTendInfo. On first load, the card id and number from
 * the request go to RMTendVipInfoBll.GetFillTendVipInfo, and the table is set as the grid's source
 * and bound. Each row's onclick then calls the browser function ClsRowSelect with the target
 * control id and the row's first-cell value.
 */
using System;
using System.Data;

using EVMETOR.ISHOP4.BLL;

public partial class CommonPage_ValueTendItemSelect : BasePage
{
    private RMTendVipInfoBll tend = new RMTendVipInfoBll();

    /// <summary>
    /// An instance field, so it holds the request value only during the first-load request and is
    /// empty when rows bind on a postback.
    /// </summary>
    private string TxtClientID = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            string cardid = "";
            string cardno = "";
            if (!string.IsNullOrEmpty(Request["cardid"]))
            {
                cardid = Request["cardid"];
            }
            if (!string.IsNullOrEmpty(Request["cardno"]))
            {
                cardno = Request["cardno"];
            }

            if (!string.IsNullOrEmpty(Request["TxtClientID"]))
            {
                TxtClientID = Request["TxtClientID"];
            }

            DataTable dt = tend.GetFillTendVipInfo(cardid, cardno);
            gvVipTendInfo.DtSource = dt;
            gvVipTendInfo.DataTableBing();
        }

    }

    protected void gvVipTendInfo_Bind()
    {
        ColumnsSetting.SetGeneralColunms(gvVipTendInfo);
    }
    
    protected void gvVipTendInfo_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
    {
        if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
        {
            string cardTendId = e.Row.Cells[0].Text;
            if (!string.IsNullOrEmpty(cardTendId))
            {
                // An empty cell renders as &nbsp;, which passes the emptiness check, so the
                // replace leaves an empty id in the call.
                string pstrOnClick = string.Format("ClsRowSelect('{0}','{1}');  ", System.Web.HttpUtility.JavaScriptStringEncode(TxtClientID), cardTendId.Replace("&nbsp;", ""));

                e.Row.Attributes.Add("onclick", pstrOnClick);
            }
        }
    }


}
