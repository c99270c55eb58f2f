/*
 * Page class for the stock query by item; its Page_Load is empty, so the page does no server work.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using AjaxPro;
using EVMETOR.WebControl;
using EVMETOR.Common;

namespace JalviNo.CalteNo.Web.PhoneWeb2.Area.Echart
{
    public partial class RptStockQueryForItem : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        { }
    }
}
