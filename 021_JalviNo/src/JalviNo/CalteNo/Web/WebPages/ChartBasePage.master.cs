/*
 * Master page offering head and dgList placeholders plus a lblTime label field. Its Page_Load
 * handler is empty, so nothing is set at load.
 */
using System;

namespace JalviNo.CalteNo.Web.WebPages
{
    public partial class ChartBasePage : System.Web.UI.MasterPage
    {
        protected System.Web.UI.WebControls.ContentPlaceHolder head;
        protected System.Web.UI.WebControls.ContentPlaceHolder dgList;
        protected System.Web.UI.WebControls.Label lblTime;

        protected void Page_Load(object sender, EventArgs e)
        {
        }   
    }
}
