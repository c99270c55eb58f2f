// Written from the calls in FrmParameter: globals of the host program (BRATENO, not in the repo).
using System;
using System.IO;

namespace DBAccess.EAI
{
    /// <summary>
    /// 全局设置
    /// </summary>
    public static class ClsGlobal
    {
        /// <summary>
        /// 当前系统编号(由宿主程序设定); 757、737 系统不用串口和 433 接收器
        /// </summary>
        public static string defaultSystemNo = string.Empty;
        public static string defaultSystemNo757 = "757";
        public static string defaultSystemNo737 = "737";

        /// <summary>
        /// 当前客户(由宿主程序设定); ZALTARIA 使用文件目录设置
        /// </summary>
        public static string defaultCustomer = string.Empty;
        public static string defaultCustomerZALTARIA = "ZALTARIA";

        /// <summary>
        /// 参数文件目录
        /// </summary>
        public static string xmlConfigPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config");

        /// <summary>
        /// 对接软件的数据库连接
        /// </summary>
        public static ClsDataConnect objDataConnect;
    }

    /// <summary>
    /// 扫描器连接方式
    /// </summary>
    public enum ClsParameterComType
    {
        DH43R = 0, BlueTooth = 1
    }
}
