/*
 * DivisionOfGoodsDetail page code-behind. Page_Load contains no statements, so loading the page
 * performs no server work in it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Common;
using JalviNo.eShop.FrameWorkLib;

namespace JalviNo.CalteNo.Web.WebPages.DCM
{
    public partial class DivisionOfGoodsDetail : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           
        } 
    }
}
