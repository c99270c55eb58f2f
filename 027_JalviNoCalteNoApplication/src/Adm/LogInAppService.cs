using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.PublicComponent;

namespace JalviNo.CalteNo.Application.Adm
{
    /// <summary>
    /// 登录应用服务: the operator login of the web site and the settings its login and main pages
    /// show (trade version and name, logo, business type, colour theme).
    /// </summary>
    public partial class LogInAppService : BaseAppService
    {
        private readonly ILogInService _logInSrv = new LoginService();
        private readonly SysSettingService _sysSet = new SysSettingService();

        /// <summary>
        /// 登录: checks the operator and password; on success the operator's GlobalVar goes into
        /// the session and the SessionVar cookie.
        /// </summary>
        public ValidRetDTO LogIn(string operId, string password)
        {
            AuthResult auth = _logInSrv.Authentication(operId, password);
            if (auth.LoginUser == null)
            {
                return new ValidRetDTO { statu = 0, message = auth.Message };
            }
            GlobalVar gvar = new GlobalVar();
            CopyTo(auth.LoginUser, gvar);
            gvar.TradeVersion = GetTradeVersions();
            gvar.business_type = GetBusinessType();
            if (!GlobalContext.SetContext(gvar))
            {
                return new ValidRetDTO { statu = 0, message = "登录信息保存失败！" };
            }
            return new ValidRetDTO { statu = 1, message = string.Empty };
        }

        /// <summary>
        /// 系统类型 (setting TradeVersions)
        /// </summary>
        public string GetTradeVersions()
        {
            return _sysSet.TradeVersions();
        }

        /// <summary>
        /// 行业类型 (setting business_type): 2 美业.
        /// </summary>
        public string GetBusinessType()
        {
            return _sysSet.GetSystemValByVarId("business_type", "0");
        }

        /// <summary>
        /// 登录页logo: the logo uploaded for the login page (setting SysLoginPageLogo), a site path.
        /// </summary>
        public string GetLoginLogoPath(string tradeVersion)
        {
            return _sysSet.GetSystemValByVarId("SysLoginPageLogo", "");
        }

        /// <summary>
        /// 产品名称: a version Z with its own trade name (setting TradeName) shows that name; else
        /// the beauty or the mother-and-baby edition by the business type.
        /// </summary>
        public string GetTradeName(string tradeVersion)
        {
            string tradeName = _sysSet.GetSystemValByVarId("TradeName", "");
            if (tradeVersion == "Z" && !string.IsNullOrEmpty(tradeName))
            {
                return "考拉" + tradeName + "6.5";
            }
            return GetBusinessType() == "2" ? "考拉美业6.5" : "考拉母婴6.5";
        }

        /// <summary>
        /// 软件颜色设置: "1/&lt;theme&gt;" when a theme is in use.
        /// </summary>
        public string SysTheme()
        {
            return _sysSet.SysTheme();
        }
    }
}
