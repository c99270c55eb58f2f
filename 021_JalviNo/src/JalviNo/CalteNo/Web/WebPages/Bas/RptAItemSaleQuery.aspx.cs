/*
 * RptAItemSaleQuery page code-behind. Page_Load has an empty body, so loading or posting back this
 * report page runs nothing in it.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Common;

using JalviNo.CalteNo.Domain;
using JalviNo.eShop.FrameWorkLib;

namespace JalviNo.CalteNo.Web.WebPages.Bas
{
    public partial class RptAItemSaleQuery : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
          
        }

    }
}
