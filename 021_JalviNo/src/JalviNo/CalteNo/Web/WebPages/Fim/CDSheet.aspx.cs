/*
 * CDSheet page code-behind in the Fim area. Its Page_Load handler is empty, so loading or posting
 * back the page runs nothing in it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain;
using NPOI.XSSF.UserModel;
using JalviNo.eShop.FrameWorkLib;


namespace JalviNo.CalteNo.Web.WebPages.Fim
{
    public partial class CDSheet : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
   }
}
