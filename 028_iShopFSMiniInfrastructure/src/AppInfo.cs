namespace iShopFSMini.Infrastructure
{
    /// <summary>
    /// Process-wide state of the iShopFSMini tools: the product chosen at setup, the signed-in
    /// operator and the rights read at sign-in (LoginBll), shared with the plug-ins.
    /// </summary>
    public static partial class AppInfo
    {
        /// <summary>
        /// Caption of the program's message boxes.
        /// </summary>
        public static string AppName = "示例eShop辅助工具";

        /// <summary>
        /// The XML settings file in the program's folder (MMSSETTINGS/Product: the edition, which
        /// picks the plug-in folder).
        /// </summary>
        public static string ConfigFile = "iShopFSMini.cfg";

        /// <summary>
        /// 加密产品标识, sent with each database connection; set by the setup form.
        /// </summary>
        public static string ProductID = "iShopFSMini";

        /// <summary>
        /// Edition number set by the setup form; 3 to 8 read the L10x menu rights, others K10x.
        /// </summary>
        public static int ProductType;

        public static string OperId = string.Empty;
        public static string OperName = string.Empty;
        public static string OperArea = string.Empty;
        public static string BranchNo = string.Empty;

        /// <summary>
        /// Price rights of the operator, one character per price column.
        /// </summary>
        public static string Price_grant;

        /// <summary>
        /// Menu rights, one character per main-menu function ('0' denies).
        /// </summary>
        public static string GrantStr = string.Empty;

        /// <summary>
        /// 是否自动打印 (t_sys_system auto_print): shows the auto-print entry.
        /// </summary>
        public static bool AutoPrint;
    }
}
