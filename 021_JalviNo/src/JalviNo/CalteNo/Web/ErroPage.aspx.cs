/*
 * Page code-behind whose load handler is empty, so loading adds no behaviour.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace JalviNo.CalteNo.Web
{
    public partial class ErroPage : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
