/*
 * FSSheetQuery page class. Page_Load has an empty body, so loads and postbacks perform no work in
 * this handler.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.Application.Core;
using JalviNo.eShop.FrameWorkLib;
using Common = JalviNo.CalteNo.Application.Common;

namespace JalviNo.CalteNo.Web.WebPages.Fim
{
    public partial class FSSheetQuery : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
     

    }
}
