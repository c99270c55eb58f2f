/*
 * JalvinoOnline page class. It has a form1 HtmlForm field and a Page_Load handler that does
 * nothing when the page loads.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.Application.Core;

namespace JalviNo.CalteNo.Web.WebPages.Adm
{
    public partial class JalvinoOnline : Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

    }
}
