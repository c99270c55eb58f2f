/*
 * ItemTVShowSet page class. It has a form1 HtmlForm field for its server form and a Page_Load
 * handler with no statements.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Domain;
namespace JalviNo.CalteNo.Web.WebPages.Bas
{
    public partial class ItemTVShowSet : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

    }
}
