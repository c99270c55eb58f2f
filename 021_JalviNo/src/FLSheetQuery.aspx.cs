/*
 * Builds the filter for the FL sheet query page and keeps it in the master's WhereObject. On the
 * first request it hides the master's stop-order button and, when a "general" query value is
 * present, deserializes it as JSON into a SheetWhere and copies its customer number and order
 * status into the controls. It then fixes the filter to transaction "FL". On every request, first
 * or postback, the branch box and status list are copied back into the filter. OpenUrl points rows
 * at FLSheet.aspx with an empty SHEET_NO parameter, the value FLSheet reads to load a sheet.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.WebControl;
using System.Web.Script.Serialization;
using EVMETOR.Common;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL;
/// <summary>
/// 返利单查询
/// </summary>
public partial class ProCode_Fim_FLSheetQuery : BasePage {
    public ProCode_SheetQueryPage Master {
        get { return (ProCode_SheetQueryPage)base.Master; }
    }

    #region 语句
    protected void Page_Load(object sender, EventArgs e) {
        if (!this.Page.IsPostBack) {

            HtmlButton Btn_isselect = (HtmlButton)Master.FindControl("btnStopOrder");
            Btn_isselect.Visible = false;

            //从接受的参数实体生成 查询页查询条件(面板会随着条件不同有不同的设计)
            if (!string.IsNullOrEmpty(Request.QueryString["general"])) {
                JavaScriptSerializer jsonSearializer = new JavaScriptSerializer();
                Master.WhereObject = jsonSearializer.Deserialize<SheetWhere>(Request.QueryString["general"]);

                txtBranchNo.objNo.Text = Master.WhereObject.SupcustNo;
                // OrderStatus is only copied when present, so a filter without a status keeps the
                // list's default selection.
                if (Master.WhereObject.OrderStatus != null)
                {
                    rblStatus_flag.SelectedValue = Master.WhereObject.OrderStatus.ToString();
                }
              
          }

            // These run whether or not "general" was given, so the filter is always non-default
            // and limited to FL sheets.
            Master.WhereObject.IsDefault = false;
            Master.WhereObject.TransNo = "FL";
        }

        // An empty branch box sets SupcustNo to null, which clears the customer filter rather than
        // matching an empty number.
        if (txtBranchNo.objNo.Text.Trim() != "")
        {
            Master.WhereObject.SupcustNo = txtBranchNo.objNo.Text.Trim();
        }
        else
        {
            Master.WhereObject.SupcustNo = null;
        }
        // With no status selected the previous OrderStatus stays in the filter; a non-numeric
        // selection becomes 0 through TryInt.
        if (!string.IsNullOrEmpty(rblStatus_flag.SelectedValue))
        {
            Master.WhereObject.OrderStatus = SIString.TryInt(rblStatus_flag.SelectedValue, 0);
        }

        Master.OpenUrl = "FLSheet.aspx?menuId=" + Request.QueryString["menuId"] + "&SHEET_NO=";
    }

    #endregion
}
