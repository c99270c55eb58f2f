/*
 * FUSheetQuery page class in the Fim area. Page_Load is empty, so neither a first request nor a
 * postback does anything in this handler.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.Application.Core;
using EVMETOR.AjaxControls;
using JalviNo.eShop.FrameWorkLib;
using Common = JalviNo.CalteNo.Application.Common;

namespace JalviNo.CalteNo.Web.WebPages.Fim
{
    public partial class FUSheetQuery : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        
        }
    
    }
}
