/*
 * Master page for the chart area whose Page_Load does nothing; content pages fill the style,
 * query, body and scripts placeholders declared in its designer part.
 */
namespace JalviNo.CalteNo.Web.PhoneWeb2.Area.Echart
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Resources;
    using EVMETOR.ISHOP4.BLL;

    public partial class Mechart : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
