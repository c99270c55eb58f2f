/*
 * FBSheet page class in the Fim area. Page_Load has an empty body, so neither a first request nor
 * a postback runs code in it.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.Application.Core;
using JalviNo.eShop.FrameWorkLib;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Web.WebPages.Fim
{
    public partial class FBSheet : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           }    


    }
}
