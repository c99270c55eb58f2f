/*
 * Master page with a single head placeholder. Page_Load copies IsPostBack into a local and stops.
 */
using System;

namespace JalviNo.CalteNo.Web.WebPages
{
    public partial class BaseInfo : System.Web.UI.MasterPage
    {
        protected System.Web.UI.WebControls.ContentPlaceHolder head;

        protected void Page_Load(object sender, EventArgs e)
        {
            bool IsPostBack = Page.IsPostBack;
        }
    }
}
