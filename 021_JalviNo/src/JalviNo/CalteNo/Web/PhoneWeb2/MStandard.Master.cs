/*
 * Top-level master page declaring a server form and three content placeholders, head, body and
 * scripts, that content pages fill; its load handler runs no code on any request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace JalviNo.CalteNo.Web.PhoneWeb2 {
    public partial class MStandard : System.Web.UI.MasterPage {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder body;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder scripts;

        protected void Page_Load(object sender, EventArgs e) {

        }
    }
}
