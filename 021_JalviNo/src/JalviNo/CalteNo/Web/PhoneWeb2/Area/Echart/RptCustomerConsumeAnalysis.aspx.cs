/*
 * Page class for customer consumption analysis; Page_Load has an empty body, so no server code
 * runs when it loads.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;
using JalviNo.CalteNo.Common.Constant.AdCodes;

namespace JalviNo.CalteNo.Web.PhoneWeb2.Area.Echart
{
    public partial class RptCustomerConsumeAnalysis : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
