using iShopFSMini.Infrastructure;

namespace iShopFSMini.EPrincPrintBiz
{
    public class CommOper
    {
        /// <summary>
        /// 当前系统版本 (the "version" setting of the program's .config, e.g. 思迅eShop服装管理系统5).
        /// </summary>
        public static string CurrVersion
        {
            get { return Gfunc.GetConfigValue("version", ""); }
        }
    }
}
