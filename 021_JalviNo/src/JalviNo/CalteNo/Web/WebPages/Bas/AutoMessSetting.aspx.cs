/*
 * Non-partial page class whose Page_Load handler does nothing on load.
 */
using System;

namespace JalviNo.CalteNo.Web.WebPages.Bas
{
    public class AutoMessSetting : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
