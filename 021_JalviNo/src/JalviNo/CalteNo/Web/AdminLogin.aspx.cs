/*
 * Builds the admin login page's branding on each load: two fixed logos and a trade-specific title
 * image are read from disk and inlined as base64 PNG data URIs. The shown product name comes from
 * the trade name. The stylesheet path is chosen from the system theme setting, with the database
 * version appended as its query value. Image and name lookups go through LogInAppService, and the
 * version goes through SysSettingService.
 */
using JalviNo.CalteNo.Application.Adm;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Admin.Implement;
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace JalviNo.CalteNo.Web
{
    /// <summary>
    /// 登录页
    /// </summary>
    public class AdminLogin : System.Web.UI.Page
    {
        private readonly LogInAppService _logInAppSRV = new LogInAppService();
        private readonly SysSettingService _sysSet = new SysSettingService();   //系统设置

        /// <summary>主标题logo Path相对地址</summary>
        public readonly string evmetorLogoPath = "Images/main_title_evmetor.png";
        /// <summary>logo Path相对地址</summary>
        public readonly string logoPath = "Images/login_title_logo.png";
        public string appTheme = "Content/mainFrame/themes/default.css?v=";
        public string productName = "示例 | eShop考拉母婴6.5";

        #region 页面控件
        protected HtmlForm form1;
        protected HtmlGenericControl spProductName;
        protected HtmlImage PageLogo;
        protected HtmlImage evmetorMainTitlePic;
        protected HtmlImage EvmetorLogo;
        #endregion

        /// <summary>
        /// 页面初始化数据
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //先获取登录图片, logo
            PageLogo.Src = string.Format("data:image/png;base64,{0}", FileOper.GetFileBase64String(Server.MapPath(logoPath)));
            EvmetorLogo.Src = string.Format("data:image/png;base64,{0}", FileOper.GetFileBase64String(Server.MapPath(evmetorLogoPath)));

            #region 获取系统类型、系统logo，背景图
            //获取系统Logo
            var sysType = _logInAppSRV.GetTradeVersions();
            // This relative path is turned into a physical path below, and a bundled default image
            // replaces it when that file is missing.
            var imgPath = _logInAppSRV.GetLoginLogoPath(sysType);
            //根据不同看起方式，显示的名称
            var tradeName = _logInAppSRV.GetTradeName(sysType);

            // MapPath turns the relative path into a disk path so that File.Exists and the base64
            // reader can open it.
            imgPath = Server.MapPath(imgPath);
            //根据不同的行业类型，图片使用默认的
            if (!File.Exists(imgPath))
            {
                // A business type of "2" picks the beauty image; every other value falls back to
                // the CalteNo image.
                bool isBeauty = _logInAppSRV.GetBusinessType()=="2";   //美容行业
                imgPath = isBeauty? Server.MapPath("Images/beauty.png") : Server.MapPath("Images/CalteNo.png");
            }
            evmetorMainTitlePic.Src = string.Format("data:image/png;base64,{0}", FileOper.GetFileBase64String(imgPath));

            spProductName.InnerText = tradeName;
            // Replaces the initial value of this public field with "示例 | eShop" followed by the
            // looked-up trade name.
            productName = "示例 | eShop" + tradeName;

            #endregion
            #region 获取系统皮肤

            var dbVersion = _sysSet.GetSystemValByVarId("DataBase_Version", null, true);    //系统版本
            // Strips the "V6 " prefix, so "V6 6.5.1" becomes "6.5.1" and the default theme becomes
            // "Content/mainFrame/themes/default.css?v=6.5.1".
            dbVersion = dbVersion.Replace("V6 ", "");
            appTheme += dbVersion;

            var sysTheme = _logInAppSRV.SysTheme(); ;
            if (!string.IsNullOrEmpty(sysTheme))
            {
                // The setting is read as "flag/name". With "1/blue" the flag is "1", so the
                // stylesheet becomes "Content/mainFrame/themes/blue.css?v=" plus the version, and
                // any other flag keeps default.css.
                var themes = sysTheme.Split('/');
                if (themes[0].Trim().Equals("1"))
                {
                    appTheme = "Content/mainFrame/themes/" + themes[1] + ".css?v=" + dbVersion;
                }
            }

            #endregion
        }
    }
}
