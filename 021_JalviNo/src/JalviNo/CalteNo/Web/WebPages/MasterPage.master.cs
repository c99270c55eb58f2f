/*
 * Master page with head, body and foot placeholders for content pages. Page_Load reads
 * Page.IsPostBack into a local variable and does nothing else.
 */
using System;

namespace JalviNo.CalteNo.Web.WebPages
{
    public partial class MasterPage : System.Web.UI.MasterPage
    {
        protected System.Web.UI.WebControls.ContentPlaceHolder head;
        protected System.Web.UI.WebControls.ContentPlaceHolder body;
        protected System.Web.UI.WebControls.ContentPlaceHolder foot;

        protected void Page_Load(object sender, EventArgs e)
        {
            bool IsPostBack = Page.IsPostBack;
        }
    }
}
