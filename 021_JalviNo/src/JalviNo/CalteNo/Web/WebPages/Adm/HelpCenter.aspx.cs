/*
 * Code-behind for the HelpCenter page. It holds the form1 HtmlForm field for the markup's server
 * form, and its Page_Load handler is empty.
 */
using JalviNo.CalteNo.Application.Core;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalviNo.eShop.FrameWorkLib;
using Common = JalviNo.CalteNo.Application.Common;

namespace JalviNo.CalteNo.Web.WebPages.Adm
{
    public partial class HelpCenter : Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
           
        }
    }
}
