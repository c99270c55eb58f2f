/*
 * Page class for the MCRSheet query screen, with an empty Page_Load.
 */
using System;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;
using JalviNo.CalteNo.Common.Constant.AdCodes;

namespace JalviNo.CalteNo.Web.PhoneWeb2.Area.CR
{
    public partial class MCRSheetQuery : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
