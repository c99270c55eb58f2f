/*
 * RptTryStockQuery page class. Its Page_Load handler is empty, so nothing happens in it on any
 * request.
 */
using System;
using JalviNo.eShop.FrameWorkLib;
using System.Data.SqlClient;
using JalviNo.CalteNo.Application.Core;

namespace JalviNo.CalteNo.Web.WebPages.DCM
{
    public partial class RptTryStockQuery : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
         
         }   


    }
}
