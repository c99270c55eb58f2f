/*
 * VersionHistory page class. It declares the form1 HtmlForm field for its server form and an empty
 * Page_Load that performs no work on load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.Application.Core;
using Common = JalviNo.CalteNo.Application.Common;

namespace JalviNo.CalteNo.Web.WebPages.Adm
{
    public partial class VersionHistory : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
          
        }
  
    }
}
