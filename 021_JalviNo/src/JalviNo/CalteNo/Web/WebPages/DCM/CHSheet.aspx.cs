/*
 * CHSheet page class. Its Page_Load handler is empty.
 */
using System;

namespace JalviNo.CalteNo.Web.WebPages.DCM
{
    public class CHSheet : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
