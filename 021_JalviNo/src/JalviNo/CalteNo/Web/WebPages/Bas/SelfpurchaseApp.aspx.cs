/*
 * SelfpurchaseApp page class in the Bas area. It declares only Page_Load, and that handler is
 * empty, so no code in it runs on the first request or on postbacks.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain;
using JalviNo.eShop.FrameWorkLib;
using System.Data.SqlClient;
using JalviNo.eShop.FrameWorkLib.Autofac;
using System.Web.SessionState;

namespace JalviNo.CalteNo.Web.WebPages.Bas
{
    public partial class SelfpurchaseApp : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
