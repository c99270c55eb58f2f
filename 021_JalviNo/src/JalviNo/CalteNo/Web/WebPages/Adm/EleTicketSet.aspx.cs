/*
 * Page class for EleTicketSet in the Adm area. Its Page_Load handler has no statements, so neither
 * a first request nor a postback triggers any work in it.
 */
using System;
using System.Web.UI;
using System.Data.SqlClient;
using JalviNo.CalteNo.Application.Core;
using JalviNo.eShop.FrameWorkLib;
using JalviNo.CalteNo.Common;

using JalviNo.CalteNo.Domain;
using NPOI.XSSF.UserModel;
using JalviNo.eShop.FrameWorkLib.Autofac;
using EVMETOR.AjaxControls;
using Common = JalviNo.CalteNo.Application.Common;

namespace JalviNo.CalteNo.Web.WebPages.Adm
{
    public partial class EleTicketSet : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {


        }


    }
}
