/*
 * Master page providing head and cphWhere placeholders for content pages. Page_Load reads
 * IsPostBack into a local and does nothing else.
 */
using System;

namespace JalviNo.CalteNo.Web.WebPages
{
    public partial class BaseDataListInfo : System.Web.UI.MasterPage
    {
        protected System.Web.UI.WebControls.ContentPlaceHolder head;
        protected System.Web.UI.WebControls.ContentPlaceHolder cphWhere;

        protected void Page_Load(object sender, EventArgs e)
        {
            bool IsPostBack = Page.IsPostBack;
        }
    }
}
