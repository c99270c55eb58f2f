/*
 * RptExpiredOrderQuery page class in the Wsm area. Its Page_Load handler is empty and does no work
 * on load.
 */
using System;
using System.Web.UI;
using JalviNo.CalteNo.Application.Core;
using JalviNo.eShop.FrameWorkLib;

namespace JalviNo.CalteNo.Web.WebPages.Wsm
{
    public partial class RptExpiredOrderQuery : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        
        }

    }
}
