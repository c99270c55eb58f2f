/*
 * DYNewSheet page code-behind. Its Page_Load handler is empty and runs nothing when the page
 * loads.
 */
using System;
using System.Data.SqlClient;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Application.Core;
using JalviNo.eShop.FrameWorkLib;

namespace JalviNo.CalteNo.Web.WebPages.DCM
{
    public partial class DYNewSheet : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
        }
      
    }
}
