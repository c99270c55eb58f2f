/*
 * AutoDeliverySetting page code-behind. Its Page_Load handler has an empty body, so neither the
 * initial request nor a postback triggers any work in it.
 */
using System;
using System.Web.UI;
using System.Data.SqlClient;
using JalviNo.CalteNo.Application.Core;

using JalviNo.CalteNo.Domain;
using NPOI.XSSF.UserModel;
using JalviNo.eShop.FrameWorkLib;
using JalviNo.eShop.FrameWorkLib.Autofac;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.Application;

namespace JalviNo.CalteNo.Web.WebPages.DCM
{
    public partial class AutoDeliverySetting : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
        }
 
    }
}
