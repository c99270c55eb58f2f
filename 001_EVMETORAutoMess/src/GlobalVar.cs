namespace EVMETOR.AutoMess
{
    /// <summary>
    /// 全局变量：当前产品、数据库连接与发送方式
    /// </summary>
    public static class GlobalVar
    {
        /// <summary>
        /// 配置文件（程序目录下），节点 MMSSETTINGS
        /// </summary>
        public static string ConfigFile = "AutoMess.cfg";

        /// <summary>
        /// 产品代码，如 eshop5、eweight5
        /// </summary>
        public static string AppCode = string.Empty;

        /// <summary>
        /// 产品名称
        /// </summary>
        public static string AppName = "微信通";

        /// <summary>
        /// 产品注册表路径
        /// </summary>
        public static string RegPath = string.Empty;

        public static string GuId = string.Empty;

        public static string CustomerName = string.Empty;

        public static string ServerName = string.Empty;

        public static string ServerPort = "1433";

        public static string DataBase = string.Empty;

        public static string DbLogin = string.Empty;

        public static string DbPassword = string.Empty;

        /// <summary>
        /// 发送方式：0 短信，1 微信，2 微信及短信
        /// </summary>
        public static string SendType = "0";

        /// <summary>
        /// 只发微信（会员有微信时不发短信）
        /// </summary>
        public static bool OnlySendWx = false;

        /// <summary>
        /// 短信发送标志（2 表示不发短信）
        /// </summary>
        public static string Send_flag = "0";

        /// <summary>
        /// 微信发送标志（2 表示不发微信）
        /// </summary>
        public static string Send_flag_wx = "2";
    }
}
