/*
 * BranchShDaySet page class. Page_Load is empty and does nothing on load.
 */
using JalviNo.eShop.FrameWorkLib;

namespace JalviNo.CalteNo.Web.WebPages.DCM
{
    public partial class BranchShDaySet : System.Web.UI.Page
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            
        }
    }
}
