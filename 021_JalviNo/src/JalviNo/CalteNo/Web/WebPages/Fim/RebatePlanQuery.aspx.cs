/*
 * RebatePlanQuery page code-behind. Page_Load contains no statements and does nothing on load.
 */
using System;
using System.Web;
using JalviNo.eShop.FrameWorkLib;
using JalviNo.CalteNo.Application.Core;

namespace JalviNo.CalteNo.Web.WebPages.Fim
{
    public partial class RebatePlanQuery : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

    }
}
