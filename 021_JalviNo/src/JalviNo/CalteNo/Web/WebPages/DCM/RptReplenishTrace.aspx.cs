/*
 * RptReplenishTrace page class in the DCM area. Its Page_Load is empty, so requesting the page
 * runs no logic in it.
 */
using System;
using System.Web.UI.WebControls;
using System.Web;
using System.Web.UI;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain;
using NPOI.XSSF.UserModel;

namespace JalviNo.CalteNo.Web.WebPages.DCM
{
    public partial class RptReplenishTrace : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
          
        }

    }
}
