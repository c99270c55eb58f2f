/*
 * RptConsignmentQuery page class. Its Page_Load handler contains no statements, so loading the
 * page runs nothing in it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalviNo.eShop.FrameWorkLib;
using JalviNo.CalteNo.Application.Core;

namespace JalviNo.CalteNo.Web.WebPages.Fim
{
    public partial class RptConsignmentQuery : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
       }
    }
}
