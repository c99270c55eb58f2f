/*
 * PhraseSetting page under AutoMess. It holds a form1 HtmlForm field for the server form, and its
 * Page_Load handler has an empty body.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.AjaxControls;
using JalviNo.CalteNo.Application.Core;
using JalviNo.eShop.FrameWorkLib;

namespace JalviNo.CalteNo.Web.WebPages.AutoMess
{
    public partial class PhraseSetting : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
 
    }
}
