/*
 * RptSelfpurchaseQuery page code-behind. Page_Load has an empty body, so loads and postbacks do no
 * work in this handler.
 */
using System;
using System.Web.Script.Serialization;
using System.Web.UI;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain;
using System.Data.SqlClient;
using JalviNo.eShop.FrameWorkLib;

namespace JalviNo.CalteNo.Web.WebPages.Bas
{
    public partial class RptSelfpurchaseQuery : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

    }
}
