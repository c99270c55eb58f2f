/*
 * Fills the main frame page. The favicon and logos are inlined as base64 data URIs, the product
 * name comes from the trade version, and the theme stylesheet URL takes the database version as
 * its query string. The paths start with ../ because they are mapped relative to the MainPage
 * folder. The theme logic matches the login page, but there is no title-picture fallback.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Application.Adm;
using JalviNo.CalteNo.Domain.Admin.Implement;


namespace JalviNo.CalteNo.Web.MainPage
{
    public partial class MainFrame : System.Web.UI.Page
    {
        LogInAppService _logInAppSRV = new LogInAppService();
        SysSettingService _sysSet = new SysSettingService();
        public readonly string siteFaviconPath = @"../Images/favicon.ico";
        public readonly string evmetorLogoPath = @"../Images/main_title_evmetor.png";
        public readonly string logoPath = @"../Images/RC_About_Logo.png";
        public readonly string pageLogoPath = @"../Images/sixuneshop.png";
        public string appTheme = @"../Content/mainFrame/themes/default.css?v=";
        public string productName = "Contoso | eShop考拉母婴6.5";
       
        protected void Page_Load(object sender, EventArgs e)
        {
            this.SiteFavicon.Src = $"data:image/x-icon;base64,{JalviNo.CalteNo.Common.FileOper.GetFileBase64String(Server.MapPath(siteFaviconPath))}";
            this.PageLogo.Src = $"data:image/png;base64,{JalviNo.CalteNo.Common.FileOper.GetFileBase64String(Server.MapPath(pageLogoPath))}";
            this.EvmetorLogo.Src = $"data:image/png;base64,{JalviNo.CalteNo.Common.FileOper.GetFileBase64String(Server.MapPath(evmetorLogoPath))}";

            var tradeVersion = _logInAppSRV.GetTradeVersions();
            var productName = _logInAppSRV.GetTradeName(tradeVersion);
            this.evmetorProduceName.InnerText = productName;
            this.productName = "Contoso | eShop" + productName;
            var dataBaseVersion = _sysSet.GetSystemValByVarId("DataBase_Version");
            // For example, 'V6 6.5' is stripped to '6.5', giving
            // ../Content/mainFrame/themes/default.css?v=6.5.
            dataBaseVersion = dataBaseVersion.Replace("V6 ", "");
            this.appTheme += dataBaseVersion;

            var theme = _logInAppSRV.SysTheme();
            if (!string.IsNullOrEmpty(theme))
            {
                var arr = theme.Split('/');
                // '1/dark' switches to themes/dark.css, while '0/dark' or any other flag keeps the
                // default sheet with the same version query.
                if (arr[0].Trim().Equals("1"))
                {
                    this.appTheme = $@"../Content/mainFrame/themes/{arr[1]}.css?v={dataBaseVersion}";
                }
            }
        }
    }
}
