/*
 * Room page class in the Bas area. It declares only Page_Load, and that handler has an empty body,
 * so neither the initial request nor a postback does anything in it.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain;
using EVMETOR.AjaxControls;
using JalviNo.eShop.FrameWorkLib;
using XConst = JalviNo.eShop.FrameWorkLib.SESSION;
using NPOI.XSSF.UserModel;
using JalviNo.eShop.FrameWorkLib.Autofac;
using JalviNo.eShop.FrameWorkLib;

namespace JalviNo.CalteNo.Web.WebPages.Bas
{
    public partial class Room : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
          
        }
        
    }
}
