/*
 * Page code-behind whose load handler is empty, adding no load behaviour.
 */
using System;
using System.Web;

public partial class MainPage_MainBottom : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
