/*
 * Code-behind for RptSaleQueryByItem; Page_Load does nothing, so no server-side data is prepared
 * on load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace JalviNo.CalteNo.Web.PhoneWeb2.Area.Rpt
{
    public partial class RptSaleQueryByItem : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
