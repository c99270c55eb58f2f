/*
 * RptTrySaleQuery page code-behind. Page_Load contains only whitespace, so loading the page runs
 * no code here.
 */
using System;
using System.Data.SqlClient;

using JalviNo.eShop.FrameWorkLib;
using JalviNo.CalteNo.Application.Core;

namespace JalviNo.CalteNo.Web.WebPages.DCM
{
    public partial class RptTrySaleQuery : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {         
                
         }   

    }
}
