using System.Web;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 站点设置: the site's virtual path (empty at the root, else "/name", for the addresses the pages build)
    /// and its logos.
    /// </summary>
    public static class Settings
    {
        public static string Path
        {
            get { return (HttpRuntime.AppDomainAppVirtualPath ?? string.Empty).TrimEnd('/'); }
        }

        /// <summary>
        /// The logo of a page ("MainIndex" the main page, "Login" the login page): the one uploaded in the
        /// company settings (SysMainPageLogo / SysLoginPageLogo, a "~/" path), else the site's own image.
        /// </summary>
        public static string LogoImgPath(string page)
        {
            bool login = page == "Login";
            string uploaded = PubClass.GetSystemValue(login ? "SysLoginPageLogo" : "SysMainPageLogo", string.Empty);
            string path = uploaded != string.Empty ? uploaded : (login ? "~/Images/login_title_logo.png" : "~/Images/main_title_evmetor.png");
            return path.StartsWith("~") ? Path + path.Substring(1) : path;
        }
    }
}
