/*
 * Page code-behind whose load handler is empty, adding no load behaviour.
 */
using System;

namespace JalviNo.CalteNo.Web.MainPage
{
    public partial class Home : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
