/*
 * Page class for branch VIP sale orders, derived straight from System.Web.UI.Page, with a
 * Page_Load that does nothing.
 */
namespace JalviNo.CalteNo.Web.PhoneWeb2.Area.Echart
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using EVMETOR.ISHOP4.DAL;
    using EVMETOR.ISHOP4.BLL;
    using EVMETOR.Common;

    public partial class RptBranchVipSaleOrders : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
