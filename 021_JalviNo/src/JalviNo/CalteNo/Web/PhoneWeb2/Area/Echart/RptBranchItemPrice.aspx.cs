/*
 * Page class for the branch item price report; Page_Load is empty, so each request renders markup
 * only.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;

namespace JalviNo.CalteNo.Web.PhoneWeb2.Area.Echart
{
    public partial class RptBranchItemPrice : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        { }
    }
}
