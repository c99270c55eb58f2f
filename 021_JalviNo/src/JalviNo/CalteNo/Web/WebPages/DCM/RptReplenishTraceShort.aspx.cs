/*
 * RptReplenishTraceShort page class. Its Page_Load handler has an empty body, so loading the page
 * performs nothing from this handler.
 */
using System;
using System.Web.UI.WebControls;
using System.Web;
using System.Web.UI;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain;
using NPOI.XSSF.UserModel;
using JalviNo.eShop.FrameWorkLib;

namespace JalviNo.CalteNo.Web.WebPages.DCM
{
    public partial class RptReplenishTraceShort : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
         
        }

    }
}
