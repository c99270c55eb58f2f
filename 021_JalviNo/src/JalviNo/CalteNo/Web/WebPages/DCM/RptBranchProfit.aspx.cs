/*
 * RptBranchProfit page class. Page_Load is empty, so no chart or data is prepared in it on load.
 */
using System;
using System.Web.UI.DataVisualization.Charting;
using JalviNo.CalteNo.Application.Core;
using JalviNo.eShop.FrameWorkLib;

namespace JalviNo.CalteNo.Web.WebPages.DCM
{
    public partial class RptBranchProfit : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
  
    }
}
