/*
 * FGSheetQuery page code-behind. Its Page_Load handler contains no statements, so the page runs no
 * logic in it when requested.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Domain;
using JalviNo.eShop.FrameWorkLib;

namespace JalviNo.CalteNo.Web.WebPages.Fim
{
    public partial class FGSheetQuery : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

         }
    }
}
