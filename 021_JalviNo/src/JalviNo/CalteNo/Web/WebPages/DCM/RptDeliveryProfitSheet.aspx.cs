/*
 * RptDeliveryProfitSheet page code-behind. It declares only Page_Load, whose body is empty, so the
 * page does no server-side work in it on any request.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Common;
using EVMETOR.AjaxControls;
using NPOI.XSSF.UserModel;
using JalviNo.eShop.FrameWorkLib;
using JalviNo.CalteNo.Domain;

namespace JalviNo.CalteNo.Web.WebPages.DCM
{
    public partial class RptDeliveryProfitSheet : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
          
        }
     
    }
}
