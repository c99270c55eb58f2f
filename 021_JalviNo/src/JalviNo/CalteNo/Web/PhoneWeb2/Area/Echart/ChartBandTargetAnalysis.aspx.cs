/*
 * Chart page for band target analysis whose Page_Load is empty, so it renders markup only.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;

namespace JalviNo.CalteNo.Web.PhoneWeb2.Area.Echart
{
    public partial class ChartBandTargetAnalysis : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
