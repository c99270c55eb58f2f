/*
 * GFSheet page code-behind. It declares only Page_Load, and that handler holds nothing but blank
 * lines, so requesting or posting back the page runs no logic in it.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Application.Entity;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain;
using NPOI.XSSF.UserModel;
using JalviNo.eShop.FrameWorkLib;

namespace JalviNo.CalteNo.Web.WebPages.Fim
{
    public partial class GFSheet : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        { 
        
        
        
        }
    }
}
