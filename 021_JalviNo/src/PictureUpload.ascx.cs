/*
 * Code-behind for a user control whose page load does nothing.
 */
using System;
using System.Web.UI;

public class Controls_PictureUpload : UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
