/*
 * Dialog page that, on its first request, copies the setId and sendValue query parameters into
 * hidden controls, so client script can still read them after postbacks. btnSelectAllEvent has an
 * empty body.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EVMETOR.ISHOP4.MODEL;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.BLL;

public partial class CommonPage_DaySelect : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Each value is copied only when present; otherwise the hidden control keeps its
            // markup value.
            if (Request.QueryString["setId"] != null)
            {
                this.hidsetId.Text = Request.QueryString["setId"].ToString();
            }
            if (Request.QueryString["sendValue"] != null)
            {
                this.hidsendValue.Text = Request.QueryString["sendValue"].ToString();
            }            
        }
    }

    public void btnSelectAllEvent(object sender, EventArgs e)
    { 
    }
}
