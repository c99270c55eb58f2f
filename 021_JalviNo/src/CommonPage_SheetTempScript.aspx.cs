using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;

/// <summary>
/// Function   :公共弹出页->临时单据. Lists the operator's unsaved sheets of the type (trans_no, oper_id); the one clicked
/// is returned to SheetQueryPage.Master, which opens the sheet page with it as TEMP_SHEET_NO.
/// </summary>
public partial class CommonPage_SheetTempScript : BasePage
{
    protected GridView gvTempSheet;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            gvTempSheet.DataSource = new SheetManageBLL().GetTempSheetList(Request.QueryString["trans_no"], Request.QueryString["oper_id"]);
            gvTempSheet.DataBind();
        }
    }

    protected void gvTempSheet_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("onclick", "retToParent('" + HttpUtility.JavaScriptStringEncode(DataBinder.Eval(e.Row.DataItem, "sheet_no").ToString().Trim()) + "');");
        }
    }
}
