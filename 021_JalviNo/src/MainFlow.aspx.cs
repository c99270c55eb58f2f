/*
 * Page code-behind whose load handler is empty, adding no load behaviour.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class MainPage_MainFlow : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
