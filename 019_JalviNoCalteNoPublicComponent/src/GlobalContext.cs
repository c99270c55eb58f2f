/*
 * Keeps the logged-in operator's state for an ASP.NET request in three places: the session holds a
 * GlobalVar object, a cookie named SessionVar holds URL-encoded copies of its fields (with a
 * TimeOut cookie holding the write time), and a static cache holds per-operator brand and class
 * grant strings. SetContext writes all three at login. Gvar reads the session and, when the
 * session is empty, rebuilds the object from the cookies within the configured timeout.
 * RemoveContext clears all three at logout. Every member depends on HttpContext.Current, so it
 * must run inside a request.
 */
using JalviNo.CalteNo.Infrastructure.Cache;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
namespace JalviNo.CalteNo.PublicComponent
{
    /// <summary>
    /// Static-only holder; the private constructor prevents instances.
    /// </summary>
    public class GlobalContext
    {
        /// <summary>
        /// One cache instance shared by every request and operator in the app domain; its keys are
        /// the operator id plus a fixed suffix, built by the two key helpers at the end of the
        /// class.
        /// </summary>
        private static readonly ICache Cache = new JalviNo.CalteNo.Infrastructure.Cache.Cache();

        private GlobalContext()
        {

        }

        /// <summary>
        /// 会话状态为只读的URL地址
        /// </summary>
        public static List<string> SessionReadOnlyUrls = new List<string>() { "/api/Adm/GetUnApproveSheetTips", "/api/Adm/GetTimeSaleForChart", "/api/Adm/GetNoticeTips", "/api/Adm/GetMailMsgs", "/api/Adm/GetVipSaleForChart", "/api/Adm/GetBoss3QcodeUrl", "/api/Adm/GetHomeSaleSheet", "/api/Adm/GetHomeGrantBranchs" };

        /// <summary>
        /// 会话状态为read/write的URL地址
        /// </summary>
        public static List<string> SessionRequiredUrls = new List<string>();

        /// <summary>
        /// 会话状态被关闭的URL地址
        /// </summary>
        public static List<string> SessionDisalbeUrls = new List<string>() { "SessionDisable" };


        /// <summary>
        /// 开启微信登录
        /// </summary>
        public static bool EnableWeiXinLogin { get; set; }
        /// <summary>
        /// 公众号扫码登陆token
        /// </summary>
        public static string PublicShopCodeToken { get; set; }
        /// <summary>
        /// 当前域控制台名称 主要用于生成serviceUrl和path
        /// </summary>
        public static string CurrentLib
        {
            // Takes the first path segment of the raw URL and returns it with a leading slash only
            // when it equals the application's virtual path, ignoring case; otherwise it returns
            // "/". For example, with virtual path "/Shop" and RawUrl "/shop/api/Adm/x", loc1 is 0
            // and loc2 is 5, so the segment is "shop". "SHOP" equals "SHOP", so the result is
            // "/shop", keeping the request's casing.
            get
            {

                // Upper-cased and stripped of slashes, so "/Shop" becomes "SHOP"; an application
                // at the site root gives an empty string.
                string virtualPath = HttpRuntime.AppDomainAppVirtualPath.ToUpper().Trim('/');
                string path = HttpContext.Current.Request.RawUrl;
                int loc1 = path.IndexOf("/"); //路径中第一个 '/'
                string currentLib = string.Empty;
                // With only one slash, as in "/default.aspx", there is no second slash to end a
                // segment, so currentLib stays empty. RawUrl includes the query string, so a slash
                // there also counts.
                if (path.Count(t => t == '/') > 1)
                {
                    int loc2 = path.IndexOf("/", loc1 + 1);//路径中第二个 '/'
                    currentLib = path.Substring(loc1 + 1, loc2 - loc1 - 1); //  /前面的  域控制符
                }
                // An empty segment matches only when the application sits at the root; the result
                // is then "/" + "", which is also "/".
                if (!currentLib.ToUpper().Equals(virtualPath))
                {
                    return "/";
                }
                return "/" + currentLib;

            }
        }
        /// <summary>
        /// Returns 1 for any URL containing "login" or "procode" in any casing, such as
        /// "/Account/Login.aspx", and 2 for all others. url must not be null, because ToLower is
        /// called on it.
        /// </summary>
        public static int GetSessionBehivior(string url)
        {
            if (url.ToLower().Contains("login") || url.ToLower().Contains("procode"))
            {
                return 1;
            }
            else
            {
                return 2;
            }

        }
        /// <summary>
        /// Session中全局变量名
        /// </summary>
        private static string GvarKey
        {
            get
            {
                return "GlobarVar";
            }
        }

        /// <summary>
        /// Name of the cookie holding the URL-encoded copies of GlobalVar fields; SetCookie, Gvar,
        /// HaveLogIn and the remove methods all use it.
        /// </summary>
        private static string CookieKey
        {
            get
            {
                return "SessionVar";
            }
        }

        /// <summary>
        /// 返回本地上下文环境Session类型的全局变量
        /// </summary>
        public static GlobalVar Gvar
        {
            // Returns null whenever the SessionVar cookie is absent, even if the session still
            // holds an object, so the cookie acts as the login marker. When the session is empty,
            // the object is rebuilt from the cookies, stored in the session and returned. Later
            // calls in the same session then take the shorter else branch.
            get
            {

                if (HttpContext.Current.Session[GvarKey] == null)
                {
                    // The TimeOut app setting is a whole number of minutes; it must exist and hold
                    // an integer, or this line throws.
                    int timeout = Convert.ToInt32(System.Configuration.ConfigurationSettings.AppSettings["TimeOut"].ToString());
                    //在cookies中加入时间，否则当用户打开多个页面时，Session将被清空
                    DateTime loginTime = DateTime.Now;
                    // Without a TimeOut cookie, loginTime stays at now, so the elapsed time is 0
                    // and the timeout check below passes.
                    if (HttpContext.Current.Request.Cookies["TimeOut"] != null)
                    {
                        // Parses the text SetCookie wrote in "yyyy-MM-dd HH:mm:ss" form. That time
                        // is set by the last SetCookie call and is not refreshed by this getter.
                        loginTime = Convert.ToDateTime(HttpContext.Current.Request.Cookies["TimeOut"].Value);
                    }
                    // The cast truncates toward zero. With a 30-minute timeout and 30.9 minutes
                    // elapsed, min is 30, which is not greater than 30, so the rebuild goes on; at
                    // 31 minutes the getter returns null.
                    int min = (int)(DateTime.Now - loginTime).TotalMinutes;
                    if (min > timeout)
                    {
                        return null;
                    }

                    // Starts from the GlobalVar defaults. Keys this branch does not read keep
                    // their constructor values after a rebuild, even though SetCookie writes them;
                    // these include StockName, IsVipOnly, DataGrantType, ConType, TradeVersion,
                    // MobileRight, IsAppLogin and stock_flag.
                    GlobalVar gVar = new GlobalVar();
                    HttpCookie userCookie = HttpContext.Current.Request.Cookies[CookieKey];

                    if (userCookie == null)
                    {
                        return null;
                    }
                    // Both this getter and SetCookie read the TextEncoding setting, so decoding
                    // uses the same encoding as writing. A name Encoding.GetEncoding does not
                    // recognise throws.
                    Encoding encoding = Encoding.GetEncoding(System.Configuration.ConfigurationSettings.AppSettings["TextEncoding"].ToString());

                    gVar.OperId = HttpUtility.UrlDecode(userCookie.Values["OperId"], encoding);
                    gVar.OperName = HttpUtility.UrlDecode(userCookie.Values["OperName"], encoding);
                    gVar.LoginBranchNo = HttpUtility.UrlDecode(userCookie.Values["LoginBranchNo"], encoding);
                    gVar.LoginBranchName = HttpUtility.UrlDecode(userCookie.Values["LoginBranchName"], encoding);
                    gVar.BranchHeader = HttpUtility.UrlDecode(userCookie.Values["BranchHeader"], encoding);
                    // Flags are true only for the exact text "1"; "0", a missing key or any other
                    // value gives false.
                    gVar.IsBranchLeague = HttpUtility.UrlDecode(userCookie.Values["IsBranchLeague"], encoding) == "1";
                    gVar.OperMobile = HttpUtility.UrlDecode(userCookie.Values["OperMobile"], encoding);
                    gVar.StockNo = HttpUtility.UrlDecode(userCookie.Values["StockNo"], encoding);
                    gVar.IsSupVisible = HttpUtility.UrlDecode(userCookie.Values["IsSupVisible"], encoding) == "1";
                    gVar.Sale_id = HttpUtility.UrlDecode(userCookie.Values["Sale_id"], encoding) ?? "";
                    gVar.Sale_flag = HttpUtility.UrlDecode(userCookie.Values["Sale_flag"], encoding) == "1";
                    gVar.SuperGrant_flag = HttpUtility.UrlDecode(userCookie.Values["SuperGrant_flag"], encoding) == "1";
                    gVar.TradeType = HttpUtility.UrlDecode(userCookie.Values["TradeType"], encoding);
                    gVar.CashierFlag = HttpUtility.UrlDecode(userCookie.Values["CashierFlag"], encoding);
                    string rightDiscountRateStr = HttpUtility.UrlDecode(userCookie.Values["RightDiscountRate"], encoding);
                    // A missing or empty rate falls back to 1, matching the GlobalVar default.
                    // Otherwise the text must parse as a decimal; for example, "0.85" gives 0.85.
                    gVar.RightDiscountRate = (rightDiscountRateStr ?? "") != "" ? decimal.Parse(rightDiscountRateStr) : 1;
                    gVar.CBranchAearNo = HttpUtility.UrlDecode(userCookie.Values["CBranchAearNo"], encoding);
                    gVar.CBranchAearName = HttpUtility.UrlDecode(userCookie.Values["CBranchAearName"], encoding);
                    gVar.PriceRight = HttpUtility.UrlDecode(userCookie.Values["PriceRight"], encoding);
                    gVar.IsAreaOper = HttpUtility.UrlDecode(userCookie.Values["IsAreaOper"], encoding) == "1";
                    gVar.Cus_Name = HttpUtility.UrlDecode(userCookie.Values["Cus_Name"], encoding);
                    gVar.Cus_Address = HttpUtility.UrlDecode(userCookie.Values["Cus_Address"], encoding);
                    gVar.OperGuid = HttpUtility.UrlDecode(userCookie.Values["OperGuid"], encoding);
                    gVar.IsDemo = HttpUtility.UrlDecode(userCookie.Values["IsDemo"], encoding) == "1";
                    gVar.IsNoneDog = HttpUtility.UrlDecode(userCookie.Values["IsNoneDog"], encoding) == "1";
                    gVar.LockUserMessage = HttpUtility.UrlDecode(userCookie.Values["LockUserMessage"], encoding);
                    gVar.ServerIP = HttpUtility.UrlDecode(userCookie.Values["ServerIP"], encoding);
                    gVar.LocalMac = HttpUtility.UrlDecode(userCookie.Values["LocalMac"], encoding);
                    gVar.LockKey = HttpUtility.UrlDecode(userCookie.Values["LockKey"], encoding);
                    gVar.DynamicKey = HttpUtility.UrlDecode(userCookie.Values["DynamicKey"], encoding);
                    gVar.ScanCode = HttpUtility.UrlDecode(userCookie.Values["ScanCode"], encoding);
                    // Read raw first so that an empty value becomes null rather than an empty
                    // string, mirroring how SetCookie writes "" for a null OpenState.
                    string state = userCookie.Values["OpenState"];
                    gVar.OpenState = string.IsNullOrEmpty(state) ? null : HttpUtility.UrlDecode(state, encoding);
                    gVar.WxLogin = HttpUtility.UrlDecode(userCookie.Values["WxLogin"], encoding) == "1";

                    // Grants come from the shared cache keyed by OperId, filled by SetContext. If
                    // the cache no longer holds them, both become empty strings rather than null.
                    gVar.ItemBrandDataGrant = GetPermissionDataForItemBrand(gVar.OperId);
                    gVar.ItemClsDataGrant = GetPermissionDataForItemClass(gVar.OperId);

                    HttpContext.Current.Session[GvarKey] = gVar;
                    return HttpContext.Current.Session[GvarKey] as GlobalVar;
                }
                else
                {
                    // The session already holds an object, but it is returned only while the
                    // cookie still exists. Expiring the cookie therefore hides the session object
                    // on later requests.
                    HttpCookie userCookie = HttpContext.Current.Request.Cookies[CookieKey];
                    if (userCookie == null)
                    {
                        return null;
                    }
                    return HttpContext.Current.Session[GvarKey] as GlobalVar;
                }
            }
        }

        /// <summary>
        /// 增加 修改全局变量
        /// </summary>
        /// <param name="gvar"></param>
        /// <returns></returns>
        public static bool SetContext(GlobalVar gvar)
        {
            // Writes the session first, then the cookie, then the grant cache. Any exception
            // returns false, and steps already done are not undone, so the session can hold the
            // new object while the cookie was never written.
            try
            {
                SetSession(gvar);
                SetCookie(gvar);
                SetUserPermissionDataCache(gvar.OperId, gvar.ItemBrandDataGrant, gvar.ItemClsDataGrant);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 退出时清除全局变量
        /// </summary>
        /// <returns></returns>
        public static bool RemoveContext()
        {
            // Logout mirrors SetContext: session, cookie, then cache, with any exception turned
            // into false and earlier steps left as done.
            try
            {
                RemoveSession();
                RemoveCookie();
                RemoveUserPermissionDataCache();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        ///判断用户是否登录
        /// </summary>
        /// <param name="operId"></param>
        /// <returns>true:已经登录</returns>
        public static bool HaveLogIn(string operId)
        {
            // Compares the cookie's stored OperId, still URL-encoded as SetCookie wrote it, with
            // the trimmed argument. No session or timeout check is made, and operId must not be
            // null.
            HttpContext context = HttpContext.Current;
            HttpCookieCollection cookies = context.Request.Cookies;
            return cookies[CookieKey] != null && cookies[CookieKey].Values["OperId"] == operId.Trim();
        }

        /// <summary>
        /// 保存全局变量到Session，并设置默认产品简称
        /// </summary>
        /// <param name="gvar"></param>
        private static void SetSession(GlobalVar gvar)
        {
            HttpContext context = HttpContext.Current;
            // ProductShortName is reset on every save, so any other value the caller set is
            // overwritten.
            gvar.ProductShortName = Constants.ProductSubShortName;
            context.Session[GvarKey] = gvar;
        }

        private static void SetCookie(GlobalVar gvar)
        {
            // Every text field is URL-encoded with the configured TextEncoding so non-ASCII names
            // survive in the cookie; Gvar decodes them with the same setting.
            Encoding encoding = Encoding.GetEncoding(System.Configuration.ConfigurationSettings.AppSettings["TextEncoding"].ToString());
            // No Expires is set, so the browser keeps this as a session cookie and drops it when
            // the browser closes.
            HttpCookie cookie = new HttpCookie(CookieKey);
            cookie.Values["OperId"] = HttpUtility.UrlEncode(gvar.OperId, encoding);
            // OperName, DynamicKey and OperMobile are dereferenced with Trim or ToString, so they
            // must not be null; the GlobalVar constructor gives them empty strings.
            cookie.Values["OperName"] = HttpUtility.UrlEncode(gvar.OperName.Trim(), encoding);
            cookie.Values["LoginBranchName"] = HttpUtility.UrlEncode(gvar.LoginBranchName, encoding);
            cookie.Values["LoginBranchNo"] = HttpUtility.UrlEncode(gvar.LoginBranchNo, encoding);
            cookie.Values["BranchHeader"] = HttpUtility.UrlEncode(gvar.BranchHeader, encoding);
            cookie.Values["IsBranchLeague"] = HttpUtility.UrlEncode(gvar.IsBranchLeague ? "1" : "0", encoding);
            cookie.Values["IsSupVisible"] = HttpUtility.UrlEncode(gvar.IsSupVisible ? "1" : "0", encoding);
            cookie.Values["Sale_flag"] = HttpUtility.UrlEncode(gvar.Sale_flag ? "1" : "0", encoding);
            cookie.Values["Sale_id"] = HttpUtility.UrlEncode(gvar.Sale_id, encoding);
            cookie.Values["SuperGrant_flag"] = HttpUtility.UrlEncode(gvar.SuperGrant_flag ? "1" : "0", encoding);
            cookie.Values["TradeType"] = HttpUtility.UrlEncode(gvar.TradeType, encoding);
            cookie.Values["IsVipOnly"] = HttpUtility.UrlEncode(gvar.IsVipOnly, encoding);
            cookie.Values["CashierFlag"] = HttpUtility.UrlEncode(gvar.CashierFlag, encoding);
            cookie.Values["RightDiscountRate"] = HttpUtility.UrlEncode(gvar.RightDiscountRate.ToString(), encoding);
            cookie.Values["CBranchAearNo"] = HttpUtility.UrlEncode(gvar.CBranchAearNo, encoding);
            cookie.Values["CBranchAearName"] = HttpUtility.UrlEncode(gvar.CBranchAearName, encoding);
            cookie.Values["PriceRight"] = HttpUtility.UrlEncode(gvar.PriceRight, encoding);
            cookie.Values["IsAreaOper"] = HttpUtility.UrlEncode(gvar.IsAreaOper ? "1" : "0", encoding);
            cookie.Values["Cus_Name"] = HttpUtility.UrlEncode(gvar.Cus_Name, encoding);
            cookie.Values["Cus_Address"] = HttpUtility.UrlEncode(gvar.Cus_Address, encoding);
            cookie.Values["DataGrantType"] = HttpUtility.UrlEncode(gvar.DataGrantType, encoding);
            cookie.Values["StockNo"] = HttpUtility.UrlEncode(gvar.StockNo, encoding);
            cookie.Values["StockName"] = HttpUtility.UrlEncode(gvar.StockName, encoding);
            cookie.Values["OperGuid"] = HttpUtility.UrlEncode(gvar.OperGuid, encoding);
            cookie.Values["IsDemo"] = HttpUtility.UrlEncode(gvar.IsDemo ? "1" : "0", encoding);
            cookie.Values["IsNoneDog"] = HttpUtility.UrlEncode(gvar.IsNoneDog ? "1" : "0", encoding);
            cookie.Values["LockUserMessage"] = HttpUtility.UrlEncode(gvar.LockUserMessage, encoding);
            cookie.Values["ServerIP"] = HttpUtility.UrlEncode(gvar.ServerIP, encoding);
            cookie.Values["LocalMac"] = HttpUtility.UrlEncode(gvar.LocalMac, encoding);
            cookie.Values["LockKey"] = HttpUtility.UrlEncode(gvar.LockKey, encoding);
            cookie.Values["DynamicKey"] = HttpUtility.UrlEncode(gvar.DynamicKey.ToString(), encoding);
            cookie.Values["OpenState"] = HttpUtility.UrlEncode(gvar.OpenState == null ? "" : gvar.OpenState, encoding);
            cookie.Values["ScanCode"] = HttpUtility.UrlEncode(gvar.ScanCode == null ? "" : gvar.ScanCode, encoding);
            cookie.Values["WxLogin"] = HttpUtility.UrlEncode(gvar.WxLogin ? "1" : "0", encoding);
            cookie.Values["OperMobile"] = HttpUtility.UrlEncode(gvar.OperMobile.ToString(), encoding);
            cookie.Values["ConType"] = HttpUtility.UrlEncode(gvar.ConType, encoding);
            cookie.Values["TradeVersion"] = HttpUtility.UrlEncode(gvar.TradeVersion, encoding);
            cookie.Values["MobileRight"] = HttpUtility.UrlEncode(gvar.MobileRight, encoding);
            // These two values are only "1" or "0", which need no encoding.
            cookie.Values["IsAppLogin"] = gvar.IsAppLogin ? "1" : "0";
            cookie.Values["StockFlag"] = gvar.stock_flag ? "1" : "0";

            HttpContext context = HttpContext.Current;
            context.Response.Cookies.Add(cookie);
            // Indexing Response.Cookies by a name not yet present creates that cookie. This line
            // therefore both adds the TimeOut cookie and stamps it with the current time, which
            // Gvar later measures the timeout from.
            context.Response.Cookies["TimeOut"].Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        private static void RemoveSession()
        {
            HttpContext context = HttpContext.Current;
            context.Session[GvarKey] = null;
            // Session["MyCache"] is a list of HttpRuntime.Cache keys. Each entry still present is
            // removed so that per-session cached data does not outlive logout, and then the list
            // itself is cleared.
            var MyCaches = HttpContext.Current.Session["MyCache"] as List<string>;
            if (MyCaches != null)
            {
                MyCaches.ForEach(key =>
                {
                    if (HttpRuntime.Cache.Get(key) != null)
                    {
                        HttpRuntime.Cache.Remove(key);
                    }
                });
                HttpContext.Current.Session["MyCache"] = null;
            }
        }

        private static void RemoveCookie()
        {
            HttpContext context = HttpContext.Current;
            HttpCookie cookies = context.Request.Cookies[CookieKey];
            HttpCookie cookiesTime = context.Request.Cookies["TimeOut"];
            //设置为昨天前  
            if (cookies != null)
            {
                // A browser cookie is removed by sending one with the same name and an Expires in
                // the past. Only cookies the request actually carried are expired.
                HttpCookie cookie = new HttpCookie(CookieKey);
                cookie.Expires = DateTime.Now.AddDays(-1);
                context.Response.Cookies.Add(cookie);
            }
            if (cookiesTime != null)
            {
                HttpCookie cookie = new HttpCookie("TimeOut");
                cookie.Expires = DateTime.Now.AddDays(-1);
                context.Response.Cookies.Add(cookie);
            }
        }

        private static void RemoveUserPermissionDataCache()
        {
            // Needs the operator id, which it takes from the request cookie; with no cookie or no
            // OperId value it removes nothing.
            var userCookie = HttpContext.Current.Request.Cookies[CookieKey];
            if (userCookie == null)
            {
                return;
            }
            Encoding encoding = Encoding.GetEncoding(System.Configuration.ConfigurationSettings.AppSettings["TextEncoding"].ToString());
            var globalVar = new GlobalVar
            {
                OperId = HttpUtility.UrlDecode(userCookie.Values["OperId"], encoding)
            };
            var operId = globalVar.OperId;
            if (operId == null)
            {
                return;
            }
            Cache.Remove(GetUserPermissionDataForItemClassCacheKey(operId));
            Cache.Remove(GetUserPermissionDataForItemBrandCacheKey(operId));
        }

        private static void SetUserPermissionDataCache(string operId, string itemBrand, string itemClass)
        {
            // Any null argument skips caching entirely, so either both entries are written or
            // neither is; empty strings are still cached.
            if (operId == null || itemBrand == null || itemClass == null)
            {
                return;
            }
            Cache.Insert(GetUserPermissionDataForItemBrandCacheKey(operId), itemBrand);
            Cache.Insert(GetUserPermissionDataForItemClassCacheKey(operId), itemClass);
        }

        private static string GetPermissionDataForItemBrand(string operId)
        {
            // A null id and a cache miss both give an empty string, so Gvar never stores null
            // grants; a cache hit is returned through ToString.
            if (operId == null)
            {
                return string.Empty;
            }
            var personPrivForItemBrand = Cache.Get(GetUserPermissionDataForItemBrandCacheKey(operId));
            if (personPrivForItemBrand != null)
            {
                return personPrivForItemBrand.ToString();
            }
            return string.Empty;
        }

        private static string GetPermissionDataForItemClass(string operId)
        {
            if (operId == null)
            {
                return string.Empty;
            }
            var personPrivForItemClass = Cache.Get(GetUserPermissionDataForItemClassCacheKey(operId));
            if (personPrivForItemClass != null)
            {
                return personPrivForItemClass.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// The key is the id followed by a fixed suffix; for example, operator "1001" gives
        /// "1001itemClass" here and "1001itemBrand" in the brand helper.
        /// </summary>
        private static string GetUserPermissionDataForItemClassCacheKey(string operId)
        {
            return operId + "itemClass";
        }

        private static string GetUserPermissionDataForItemBrandCacheKey(string operId)
        {
            return operId + "itemBrand";
        }
    }
}
