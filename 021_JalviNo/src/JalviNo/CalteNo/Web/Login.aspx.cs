/*
 * Builds the login page. On first load, when WeChat login is enabled, it adds a wxpt cookie
 * holding GlobalContext's public shop token. On every request it inlines the logos as base64 data
 * URIs, picks a title picture and product name from the trade version, and builds the theme
 * stylesheet URL. That URL carries the database version as its query string, so it changes
 * whenever the version changes.
 */
using JalviNo.CalteNo.Application.Adm;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Common;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using JalviNo.CalteNo.PublicComponent;

namespace JalviNo.CalteNo.Web
{
    public partial class Login : System.Web.UI.Page
    {
        LogInAppService _logInAppSRV = new LogInAppService();
        SysSettingService _sysSet = new SysSettingService();

        public readonly string evmetorLogoPath = @"Images/main_title_evmetor.png";
        public readonly string logoPath = @"Images/login_title_logo.png";
        public string appTheme = @"Content/mainFrame/themes/default.css?v=";
        /// <summary>
        /// Default title, replaced on every load. Inside Page_Load a local productName hides this
        /// field, hence the this.productName assignment.
        /// </summary>
        public string productName = "Contoso | eShop考拉母婴6.5";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                SIConverter.Decrypt("40.-");
                if (GlobalContext.EnableWeiXinLogin && System.Web.HttpContext.Current != null)
                {
                    System.Web.HttpContext.Current.Response.Cookies.Add(new System.Web.HttpCookie("wxpt", GlobalContext.PublicShopCodeToken));
                }
            }
            this.PageLogo.Src = $"data:image/png;base64,{JalviNo.CalteNo.Common.FileOper.GetFileBase64String(Server.MapPath(logoPath))}";
            this.EvmetorLogo.Src = $"data:image/png;base64,{JalviNo.CalteNo.Common.FileOper.GetFileBase64String(Server.MapPath(evmetorLogoPath))}";

            var tradeVersion = _logInAppSRV.GetTradeVersions();
            var evmetorMainTitlePicPath = _logInAppSRV.GetLoginLogoPath(tradeVersion);
            var productName = _logInAppSRV.GetTradeName(tradeVersion);

            evmetorMainTitlePicPath = Server.MapPath(evmetorMainTitlePicPath);
            // When the trade-version picture is missing on disk, the fallback depends on business
            // type: '2' uses beauty.png, anything else uses CalteNo.png.
            if (!File.Exists(evmetorMainTitlePicPath))
            {
                evmetorMainTitlePicPath = _logInAppSRV.GetBusinessType() == "2" ? Server.MapPath(@"Images/beauty.png") : Server.MapPath(@"Images/CalteNo.png");
            }
            this.evmetorMainTitlePic.Src = $"data:image/png;base64,{JalviNo.CalteNo.Common.FileOper.GetFileBase64String(evmetorMainTitlePicPath)}";
            this.spProductName.InnerText = productName;
            this.productName = "Contoso | eShop" + productName;

            var dataBaseVersion = _sysSet.GetSystemValByVarId("DataBase_Version");
            // For example, 'V6 6.5' becomes '6.5', giving default.css?v=6.5.
            dataBaseVersion = dataBaseVersion.Replace("V6 ", "");
            this.appTheme += dataBaseVersion;

            var theme = _logInAppSRV.SysTheme();
            if (!string.IsNullOrEmpty(theme))
            {
                var arr = theme.Split('/');
                // The theme value has the form 'flag/name': '1/blue' selects themes/blue.css, and
                // any other flag keeps the default sheet.
                if (arr[0].Trim().Equals("1"))
                {
                    this.appTheme = $"Content/mainFrame/themes/{arr[1]}.css?v={dataBaseVersion}";
                }
            }
        }
    }
}
