/*
 * Page class for customer creation whose Page_Load is empty, so it does no server work.
 */
using System;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;

namespace JalviNo.CalteNo.Web.PhoneWeb2.Area.Base
{
    public partial class CustomerCreate : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        { }
    }
}
