/*
 * Shows an error page. On first load, a LastUrl value that passes IsLocalUrl triggers an alert and
 * a client-side redirect to it. Otherwise the page clears the shared exError flag and shows the
 * server's last exception message, the request URL and the stack trace.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class ErrorPage : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            var url = Request["LastUrl"];
            if (!string.IsNullOrEmpty(url) && IsLocalUrl(url))
            {
                this.Page.ClientScript.RegisterClientScriptBlock(GetType(), "keys", string.Format("alert('该单据已被删除'); window.location.href = '{0}'; ", HttpUtility.JavaScriptStringEncode(url)), true);
                return;
            }
        }
        if (Application["exError"] != null)
        {
            Application["exError"] = null;
        }
        if (Server.GetLastError() != null)
        {
            ltlErrorSummary.Text = Server.GetLastError().Message;
            ltlPage.Text = Request.Url.ToString();
            ltlStack.Text = Server.GetLastError().StackTrace;
        }
    }

    private static bool IsLocalUrl(string url)
    {
        foreach (char c in url)
        {
            if (char.IsControl(c)) return false;
        }
        var path = url.Trim().Replace('\\', '/');
        if (path.StartsWith("//")) return false;
        int end = path.IndexOfAny(new[] { '/', '?', '#' });
        return path.IndexOf(':', 0, end < 0 ? path.Length : end) < 0;
    }
}
