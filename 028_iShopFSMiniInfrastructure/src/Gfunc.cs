using System;
using System.Data.SqlClient;
using GarriVio.Dal;

namespace iShopFSMini.Infrastructure
{
    /// <summary>
    /// Shared helpers of the iShopFSMini tools: settings in the program's .config file, the
    /// database connection of DbHelper.Instance and encryption. Settings and encryption are those
    /// of GarriVio.Com.Gfunc.
    /// </summary>
    public partial class Gfunc
    {
        /// <summary>
        /// 是否成功加载配置: the program's .config has at least one appSettings key.
        /// </summary>
        public static bool isInitConfig()
        {
            return GarriVio.Com.Gfunc.isInitConfig();
        }

        /// <summary>
        /// 判断数据库连接是否成功: connects DbHelper.Instance with the saved settings (password
        /// stored DES-encrypted) and leaves it connected for the program.
        /// </summary>
        public static bool TestConnect()
        {
            string ip = GetConfigValue("DbServer", "");
            string port = GetConfigValue("DbPort", "");
            string dbname = GetConfigValue("DbName", "");
            string dbuser = GetConfigValue("DbUser", "");
            string dbpass = DESDecrypt(GetConfigValue("DbPass", ""));
            try
            {
                return DbHelper.Instance.dbConnect(ip, port, dbname, dbuser, dbpass, AppInfo.ProductID);
            }
            catch (Exception)
            { }
            return false;
        }

        /// <summary>
        /// 判断表是否存在 in the connected database.
        /// </summary>
        public static bool IsTableExists(string tableName)
        {
            string strSql = "select count(*) from sysobjects where name = @name and xtype = 'U'";
            return Convert.ToInt32(DbHelper.Instance.GetSingle(strSql, new SqlParameter("@name", tableName))) > 0;
        }

        public static string GetConfigValue(string keyName, string defaultValue)
        {
            return GarriVio.Com.Gfunc.GetConfigValue(keyName, defaultValue);
        }

        public static void SaveConfigValue(string keyName, string value)
        {
            GarriVio.Com.Gfunc.SaveConfigValue(keyName, value);
        }

        public static string DESEncrypt(string originalValue)
        {
            return GarriVio.Com.Gfunc.DESEncrypt(originalValue);
        }

        public static string DESDecrypt(string encryptedValue)
        {
            return GarriVio.Com.Gfunc.DESDecrypt(encryptedValue);
        }

        /// <summary>
        /// eSHOP - 操作员密码加密 (the form t_sys_operator.oper_pw holds).
        /// </summary>
        public static string Encrypt(string strSource)
        {
            return GarriVio.Com.Gfunc.Encrypt(strSource);
        }
    }
}
