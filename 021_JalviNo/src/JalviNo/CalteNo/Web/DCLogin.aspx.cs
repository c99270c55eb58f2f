/*
 * Builds the stylesheet address that the login page uses. It starts from the default theme path
 * tagged with the database version, and a configured theme replaces it when that theme's switch is
 * on. On the first request, if WeChat login is enabled, it first writes a wxpt cookie and a
 * session marker.
 */
using JalviNo.CalteNo.Application.Adm;
using JalviNo.CalteNo.PublicComponent;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace JalviNo.CalteNo.Web
{
    public partial class DCLogin : System.Web.UI.Page
    {
        LogInAppService _logInAppSRV=new LogInAppService();
        JalviNo.CalteNo.Domain.Admin.Implement.SysSettingService _sysSet = new JalviNo.CalteNo.Domain.Admin.Implement.SysSettingService();

        public string appTheme = "Content/mainFrame/themes/default.css?v=";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack && GlobalContext.EnableWeiXinLogin)
            {
                Response.Cookies.Add(new HttpCookie("wxpt", GlobalContext.PublicShopCodeToken));
                var httpcontext = HttpContext.Current;
                httpcontext.Session["wxpt_login_address"] = "DC";
            }
            // The cache tag is the version text with "V6 " removed, so "V6 3.1" becomes "3.1".
            string sysTheme= _sysSet.GetSystemValByVarId("DataBase_Version");
            sysTheme= sysTheme.Replace("V6 ", "");
            appTheme += sysTheme;
            var theme = this._logInAppSRV.SysTheme();
            if (!string.IsNullOrEmpty(theme))
            {
                var themeArr = theme.Split('/');
                //判断当前的主题是否启用
                if (themeArr[0].Trim().Equals("1"))
                {
                    // Replaces the default path instead of adding to it; a setting of "1/blue"
                    // gives themes/blue.css?v= followed by the version tag.
                    appTheme ="Content/mainFrame/themes/"+themeArr[1]+".css?v="+ sysTheme;
                }
            }
        }
    }
}
