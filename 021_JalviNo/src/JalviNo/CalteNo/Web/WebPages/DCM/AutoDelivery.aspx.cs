/*
 * AutoDelivery page class in the DCM area. Page_Load is empty and runs nothing on load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace JalviNo.CalteNo.Web.WebPages.DCM
{
    public partial class AutoDelivery : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
