using System;
using System.Configuration;
using System.Data.SqlClient;
using EVMETOR.Common.DB;

namespace EVMETOR.Common
{
    /// <summary>
    /// The shared SQL Server access of the library and its hosts: one connection string, the helper
    /// over it, and the t_sys_system / t_vip_rebate_system_set setting reads.
    /// </summary>
    public static class DBCommon
    {
        private static string _connectionString;

        /// <summary>
        /// Read from the connectionStrings entry "DBCommon" of the host's config on first use,
        /// unless a host has set it first (CloudVIpService.Main.Init does for its own database).
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                if (string.IsNullOrEmpty(_connectionString))
                    DbConnect();
                return _connectionString;
            }
            set { _connectionString = value; }
        }

        /// <summary>
        /// db and dbService are the same database; the library reads through db, the services through
        /// dbService.
        /// </summary>
        public static readonly DbHelperSQL db = new DbHelperSQL();

        public static DbHelperSQL dbService
        {
            get { return db; }
        }

        /// <summary>
        /// Loads the connection string from the config; a missing entry leaves it empty, and the first
        /// query then fails with SqlClient's own error.
        /// </summary>
        public static void DbConnect()
        {
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["DBCommon"];
            _connectionString = setting == null ? string.Empty : setting.ConnectionString;
        }

        /// <summary>
        /// The trimmed sys_var_value of t_sys_system, or def when the row or its value is missing.
        /// </summary>
        public static string GetSystemValue_Service(string key, string def)
        {
            object value = dbService.GetSingle("select sys_var_value from t_sys_system where sys_var_id = @sys_var_id", new SqlParameter("@sys_var_id", key));
            return value == null ? def : value.ToString().Trim();
        }

        public static string GetSystemValue(string key, string def)
        {
            object value = db.GetSingle("select sys_var_value from t_sys_system where sys_var_id = @sys_var_id", new SqlParameter("@sys_var_id", key));
            return value == null ? def : value.ToString().Trim();
        }

        /// <summary>
        /// The rebate settings live in t_vip_rebate_system_set; the head office row (branch 0000) holds
        /// the value that applies to the whole system.
        /// </summary>
        public static string GetRebateSystemValue_Service(string key, string def)
        {
            object value = dbService.GetSingle("select sys_var_value from t_vip_rebate_system_set where sys_var_id = @sys_var_id and branch_no = '0000'", new SqlParameter("@sys_var_id", key));
            return value == null ? def : value.ToString().Trim();
        }

        private static readonly object _sheetNoLock = new object();

        /// <summary>
        /// Next stored-value flow number of the branch, as the web pages number recharges ("PT"):
        /// PT + branch + yyMMdd + a four-digit counter kept per branch in t_sys_sheetno_flow. The
        /// counter starts at 1 and wraps after 9999. The monitor service passes it as the flow number
        /// of a rebate recharge.
        /// </summary>
        public static string GetSaleSheetNo(string branch_no)
        {
            const string sheetId = "PT";
            lock (_sheetNoLock)
            {
                object current = dbService.GetSingle("select sheet_value from t_sys_sheetno_flow where sheet_id = @sheet_id and branch_no = @branch_no",
                    new SqlParameter("@sheet_id", sheetId), new SqlParameter("@branch_no", branch_no));
                int next;
                if (current == null)
                {
                    next = 1;
                    dbService.ExecuteSql("insert into t_sys_sheetno_flow(sheet_id, branch_no, sheet_value, temp_value, last_time) values(@sheet_id, @branch_no, @sheet_value, 0, getdate())",
                        new SqlParameter("@sheet_id", sheetId), new SqlParameter("@branch_no", branch_no), new SqlParameter("@sheet_value", next));
                }
                else
                {
                    int value = SIString.TryInt(current, 1);
                    if (value < 1)
                        value = 1;
                    next = value < 9999 ? value + 1 : 1;
                    dbService.ExecuteSql("update t_sys_sheetno_flow set sheet_value = @sheet_value, last_time = getdate() where sheet_id = @sheet_id and branch_no = @branch_no",
                        new SqlParameter("@sheet_value", next), new SqlParameter("@sheet_id", sheetId), new SqlParameter("@branch_no", branch_no));
                }
                return sheetId + branch_no + DateTime.Now.ToString("yyMMdd") + next.ToString().PadLeft(4, '0');
            }
        }
    }
}
