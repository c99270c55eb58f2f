/*
 * Master page that exposes four content placeholders (head, cphCustom, cphWhere, layoutBody) for
 * content pages to fill. Its Page_Load tests IsPostBack with an empty branch, so it changes
 * nothing.
 */
using System;

namespace JalviNo.CalteNo.Web.WebPages
{
    public partial class BaseDataInfo : System.Web.UI.MasterPage
    {
        protected System.Web.UI.WebControls.ContentPlaceHolder head;
        protected System.Web.UI.WebControls.ContentPlaceHolder cphCustom;
        protected System.Web.UI.WebControls.ContentPlaceHolder cphWhere;
        protected System.Web.UI.WebControls.ContentPlaceHolder layoutBody;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Page.IsPostBack) { }
        }
    }
}
