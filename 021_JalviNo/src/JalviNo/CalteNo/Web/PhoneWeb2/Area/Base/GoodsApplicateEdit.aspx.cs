/*
 * Page class for the goods application edit screen; Page_Load is empty, so nothing runs on the
 * server when the page loads and the markup is rendered unchanged.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;

using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Web.PhoneWeb2.Area.Base
{
    public partial class GoodsApplicateEdit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        { 
        }
    }
}
