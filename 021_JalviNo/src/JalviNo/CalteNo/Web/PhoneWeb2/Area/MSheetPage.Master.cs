/*
 * Master page for sheet screens that declares three content placeholders, search, detail and
 * scripts, which child pages fill; its load handler runs no code.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace JalviNo.CalteNo.Web.PhoneWeb2.Area {
    public partial class MSheetPage : System.Web.UI.MasterPage {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder search;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder detail;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder scripts;

        protected void Page_Load(object sender, EventArgs e) {

        }
    }
}
