using System.Configuration;
using System.Data.SqlClient;

namespace PubBackupService.Application
{
    /// <summary>
    /// The backup service's SQL Server access: one parameterised command per call, on its own
    /// connection.
    /// </summary>
    public static class DBHelper
    {
        private static string _connectionString;

        /// <summary>
        /// The host's connectionStrings entry "DBHelper", unless the host has set it first.
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                if (string.IsNullOrEmpty(_connectionString))
                {
                    ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["DBHelper"];
                    _connectionString = setting == null ? string.Empty : setting.ConnectionString;
                }
                return _connectionString;
            }
            set { _connectionString = value; }
        }

        /// <summary>
        /// Runs the command and returns the number of rows it touched.
        /// </summary>
        public static int ExecuteSql(string sql, SqlParameter[] parameters)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            using (SqlCommand cmd = new SqlCommand(sql, connection))
            {
                if (parameters != null)
                    cmd.Parameters.AddRange(parameters);
                connection.Open();
                int rows = cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();
                return rows;
            }
        }
    }
}
