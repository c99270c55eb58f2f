/*
 * BatchItemImport page code-behind in the Bas area. Its Page_Load is empty, so loading the page
 * does no work here.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Domain;
using NPOI.XSSF.UserModel;

namespace JalviNo.CalteNo.Web.WebPages.Bas
{
    public partial class BatchItemImport : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

    }
}
