/*
 * Page class for supplier or customer creation whose Page_Load is empty.
 */
using System;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;

namespace JalviNo.CalteNo.Web.PhoneWeb2.Area.Base
{
    public partial class SupcustCreate : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
