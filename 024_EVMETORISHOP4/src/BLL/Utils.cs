using System;
using System.Web;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 页面工具: whether a request is an UpdatePanel's partial postback, and text escaped for the scripts the pages
    /// write.
    /// </summary>
    public static class Utils
    {
        public static bool IsMsAjaxCallback(HttpRequest request)
        {
            string header = request.Headers["X-MicrosoftAjax"];
            return (header != null && header.IndexOf("Delta=true", StringComparison.OrdinalIgnoreCase) >= 0)
                || string.Equals(request.Form["__ASYNCPOST"], "true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The text made safe inside a quoted string of the scripts the pages write (quotes, backslashes and line breaks
        /// escaped), and shown as it is in a text box.
        /// </summary>
        public static string Escape(string text)
        {
            return text == null ? null : text.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n");
        }
    }
}
