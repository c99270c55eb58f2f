/*
 * RptSelfpurchaseAnalysis page class. Its Page_Load handler is empty, so requesting the page runs
 * no logic from this handler.
 */
using System;
using System.Web.Script.Serialization;
using System.Web.UI;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Common;
using NPOI.XSSF.UserModel;
using JalviNo.eShop.FrameWorkLib;
using JalviNo.CalteNo.Domain;

namespace JalviNo.CalteNo.Web.WebPages.Bas
{
    public partial class RptSelfpurchaseAnalysis : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

    }
}
