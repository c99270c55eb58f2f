/*
 * Pop-up page that lists every row from BDItemInfoBll.Select in gvItemNo and hands the clicked row
 * back to the page that opened it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;

public class CommonPage_UCItemNo : System.Web.UI.Page
{
    protected HtmlForm form1;
    protected HtmlGenericControl divDetail;
    protected Label lblQuery;
    protected TextBox txtQuery;
    protected Button hidQuery;
    protected GridViewEx gvItemNo;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.gvItemNo.DataTableBing();
        }
    }

    protected void gvItemNo_Bind()
    {
        BDItemInfoBll _itembll = new BDItemInfoBll();
        gvItemNo.DtSource = _itembll.Select();
    }

    protected void hidQuery_OnClick(object sender, EventArgs e)
    {
    }

    protected void gvItemNo_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Cells 1 and 2 become the two arguments of the client ReturnToParent function; an
            // empty cell arrives as the literal &nbsp; because nothing strips it here.
            e.Row.Attributes.Add("onclick", "ReturnToParent('" + e.Row.Cells[1].Text + "','" + e.Row.Cells[2].Text + "')");
        }
    }
}
