/*
 * Finds the client IP address of the current web request by checking sources in order: a
 * Cdn-Src-Ip header, the X-Forwarded-For server variable, then REMOTE_ADDR. If the result is
 * "unknown", it falls back to UserHostAddress. Without a request context it returns an empty
 * string, and any exception yields a fixed placeholder message.
 */
using System;
using System.Web;


namespace JalviNo.CalteNo.Common
{
    public class IPHelper
    {

        public static String GetIP()
        {
            String ipAddress = "未获取用户IP";
            try
            {
                if (HttpContext.Current == null || HttpContext.Current.Request == null || HttpContext.Current.Request.ServerVariables == null)
                {
                    return "";
                }

                String ipAddr = "";
                ipAddr = HttpContext.Current.Request.Headers["Cdn-Src-Ip"];
                if (!String.IsNullOrEmpty(ipAddr))
                {
                    return ipAddr;
                }

                // X-Forwarded-For may hold a comma-separated chain of addresses, and it is
                // returned as is.
                ipAddr = HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
                if (!String.IsNullOrEmpty(ipAddr))
                {
                    return ipAddr;
                }

                if (HttpContext.Current.Request.ServerVariables["HTTP_VIA"] != null)
                {
                    ipAddr = HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
                    if (ipAddr == null)
                    {
                        ipAddr = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
                    }
                }
                else
                {
                    ipAddr = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
                }

                // The comparison ignores case, so "Unknown" also triggers the UserHostAddress
                // fallback.
                if (string.Compare(ipAddr, "unknown", true) == 0)
                {
                    return HttpContext.Current.Request.UserHostAddress;
                }

                return ipAddr;
            }
            catch
            {
            }

            return ipAddress;
        }
    }
}
