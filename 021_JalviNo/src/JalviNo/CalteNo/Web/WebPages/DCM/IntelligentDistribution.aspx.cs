/*
 * IntelligentDistribution page class. Page_Load has an empty body and runs nothing when requested.
 */
using System;
using System.Data.SqlClient;
using JalviNo.CalteNo.Common;
using JalviNo.eShop.FrameWorkLib;

namespace JalviNo.CalteNo.Web.WebPages.DCM
{
    public partial class IntelligentDistribution : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }


    }
}
