/*
 * SelfpurchaseInfo page code-behind. The one declared handler, Page_Load, contains no statements,
 * so page requests trigger no work in it.
 */
using System;
using System.Web.Script.Serialization;
using System.Web.UI;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain;
using JalviNo.eShop.FrameWorkLib;
using System.Data.SqlClient;
using System.Web.SessionState;
using JalviNo.eShop.FrameWorkLib.Autofac;

namespace JalviNo.CalteNo.Web.WebPages.Bas
{
    public partial class SelfpurchaseInfo : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

    }
}
