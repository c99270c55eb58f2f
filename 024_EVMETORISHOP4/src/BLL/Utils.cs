using System;
using System.Text;
using System.Web;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 页面工具: whether a request is an UpdatePanel's partial postback, and text escaped as JavaScript's
    /// escape() does, for the scripts the pages write.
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
        /// escape(): letters, digits and @*_+-./ stay; other characters below 256 become %XX, the rest %uXXXX.
        /// </summary>
        public static string Escape(string text)
        {
            if (text == null)
            {
                return null;
            }
            var sb = new StringBuilder();
            foreach (char c in text)
            {
                if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || "@*_+-./".IndexOf(c) >= 0)
                {
                    sb.Append(c);
                }
                else if (c < 256)
                {
                    sb.Append('%').Append(((int)c).ToString("X2"));
                }
                else
                {
                    sb.Append("%u").Append(((int)c).ToString("X4"));
                }
            }
            return sb.ToString();
        }
    }
}
