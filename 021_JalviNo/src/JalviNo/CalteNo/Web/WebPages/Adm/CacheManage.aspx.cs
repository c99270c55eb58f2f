/*
 * CacheManage page class. Page_Load is empty and does nothing on load.
 */
using JalviNo.eShop.FrameWorkLib;
using System;

namespace JalviNo.CalteNo.Web.WebPages.Adm
{
    public partial class CacheManage : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
