/*
 * ItemShowGroup page class. Its Page_Load handler is empty and does nothing.
 */
using JalviNo.eShop.FrameWorkLib;
using System;
namespace JalviNo.CalteNo.Web.WebPages.Bas
{
    public partial class ItemShowGroup : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
