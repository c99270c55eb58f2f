/*
 * RptDirectDeliveryQuery page code-behind. Page_Load has an empty body, so neither loads nor
 * postbacks do anything in this handler.
 */
using System;
using System.Data.SqlClient;
using System.Web.UI.DataVisualization.Charting;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain;
using JalviNo.eShop.FrameWorkLib;

namespace JalviNo.CalteNo.Web.WebPages.DCM
{
    public partial class RptDirectDeliveryQuery : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
        }
      
    }
}
