/*
 * RptDeliveryProfit page class in the DCM area. Page_Load contains no statements, so loading or
 * posting back the page runs nothing in it.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.Application.Core;
using EVMETOR.AjaxControls;
using NPOI.XSSF.UserModel;
using JalviNo.eShop.FrameWorkLib;
using JalviNo.CalteNo.Domain;

namespace JalviNo.CalteNo.Web.WebPages.DCM
{
    public partial class RptDeliveryProfit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
       
    }
}
