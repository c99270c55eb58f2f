/*
 * LYSheet1 page code-behind. It declares only Page_Load, and that handler has an empty body, so
 * neither the initial request nor a postback does anything in it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Common;
using NPOI.XSSF.UserModel;
using JalviNo.eShop.FrameWorkLib;
using JalviNo.CalteNo.Domain;
using JalviNo.CalteNo.Application.Entity;
using JalviNo.eShop.FrameWorkLib;

namespace JalviNo.CalteNo.Web.WebPages.Fim
{
    public partial class LYSheet1 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
   
    }
}
