/*
 * ItemMatch page class in the Bas area. Page_Load is empty, so the page performs no server work in
 * it.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Domain;

namespace JalviNo.CalteNo.Web.WebPages.Bas
{
    public partial class ItemMatch : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           
        }
    }
}
