/*
 * Supplies lazily cached database facts and a JSON POST helper. ConnStr decodes a Base64
 * connection string from configuration once. DB_HOST, DB_ADDR and DB_NAME are derived from that
 * string, with DB_HOST first trying a value stored in t_sys_system. DynamicKey reads a dynamic_key
 * row from the same table, and DbDynamicKey can also write it. Every cached value lives in a
 * static field shared by the whole process, and the setters override what would otherwise be
 * computed.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace JalviNo.CalteNo.Common
{
    public static class LicenseHelperV2Common
    {
        public static string DB_HOST
        {
            get
            {
                // The lazy load takes no lock, so concurrent first calls may each run the query,
                // and the last write wins.
                if (string.IsNullOrEmpty(_db_host))
                {
                    string strSql = "SELECT sys_var_value FROM dbo.t_sys_system WHERE sys_var_id = 'AddrSoftKey'";
                    string connStr = ConnStr;
                    try
                    {
                        using (SqlConnection connection = new SqlConnection(connStr))
                        {
                            SqlCommand cmd = new SqlCommand(strSql, connection);
                            if (connection.State != ConnectionState.Open)
                                connection.Open();
                            object ret = cmd.ExecuteScalar();
                            // When no row matches, ExecuteScalar returns null, which is not
                            // DBNull. ret.ToString() then throws, and the empty catch turns that
                            // into the fallback below.
                            if (ret != DBNull.Value)
                                _db_host = ret.ToString();
                        }
                    }
                    catch { }
                    // A database failure, a missing row or an empty value all end here, and the
                    // host is parsed out of the connection string instead.
                    if (string.IsNullOrEmpty(_db_host)) _db_host = GetDbIp();
                }
                
                return _db_host;
            }
            set { _db_host = value; }
        }

        public static string DB_ADDR
        {
            get
            {
                if (string.IsNullOrEmpty(_db_addr))
                {
                    _db_addr = GetDbAddr();
                }
                return _db_addr;
            }

            set { _db_addr = value; }
        }

        private static string GetDbIp()
        {
            string connStr = ConnStr;
            // Case-sensitively captures the text after "Data Source=" up to the first comma,
            // semicolon or backslash, so a port or instance name is dropped. For example, "Data
            // Source=db1,1433;..." gives "db1", and ".\inst" gives ".", which maps to 127.0.0.1.
            Regex regex = new Regex(@"Data Source\s*=([^,;\\]*)[\S\s]*;");
            Match match = regex.Match(connStr);
            if (match != null && match.Groups.Count > 1)
            {
                var data_source = match.Groups[1].Value.Trim() == "." ? "127.0.0.1" : match.Groups[1].Value;
                return data_source;
            }
            return "127.0.0.1";
        }

        private static string GetDbAddr()
        {
            string connStr = ConnStr;

            int index = connStr.ToLower().IndexOf("data source");
            if (index >= 0)
            {
                connStr = connStr.Substring(index);
                index = connStr.IndexOf("=");
                if (index >= 0 && (index + 1) <= connStr.Length)
                {
                    connStr = connStr.Substring(index + 1);
                    index = connStr.IndexOf(";");
                    if (index >= 0)
                    {
                        connStr = connStr.Substring(0, index).Trim();
                        connStr = connStr.Replace(" ", "");
                        if (connStr.StartsWith(".\\"))
                        {
                            connStr = "127.0.0.1" + connStr.Substring(1);
                        }

                        // Only this exact trailing suffix is removed; any other port stays
                        // attached after the comma.
                        if (connStr.EndsWith(",1433"))
                        {
                            connStr = connStr.Substring(0, connStr.Length - 5);
                        }

                        return connStr;
                    }
                }
            }

            return "127.0.0.1";
        }

        public static string DB_NAME
        {
            get
            {
                if (string.IsNullOrEmpty(_db_name))
                {
                    _db_name = GetDbName();
                }
                return _db_name;
            }
            set { _db_name = value; }
        }

        private static string GetDbName()
        {
            // The connection string is lowercased before matching, so the returned name is always
            // lowercase.
            string connStr = ConnStr.ToLower();
            string pattern = @"database\s*=(\S+)\s*;";

            Regex regex = new Regex(pattern);
            Match match = regex.Match(connStr);
            if (match != null && match.Groups.Count > 1)
            {
                return match.Groups[1].Value;
            }

            return null;
        }

        private static object _lock_dynamic = new object();

        public static string DynamicKey
        {
            get
            {
                // Double-checked locking: the outer check skips the lock once a key is cached, and
                // the inner check stops a waiting thread from querying again. An empty result is
                // not cached, so every read retries the database until a non-empty key exists.
                if (string.IsNullOrEmpty(_DynamicKey))
                {
                    lock (_lock_dynamic)
                    {
                        if (string.IsNullOrEmpty(_DynamicKey))
                        {
                            _DynamicKey = DbDynamicKey();
                        }
                    }
                }
                return _DynamicKey;
            }

            set
            {
                lock (_lock_dynamic)
                {
                    _DynamicKey = value;
                }
            }
        }

        /// <summary>
        /// With no key, it reads dynamic_key and returns the value when it is non-empty. With a
        /// key, it upserts the row and returns an empty string. Database failures also yield an
        /// empty string, so callers cannot tell an error from an absent value.
        /// </summary>
        public static string DbDynamicKey(string key = "")
        {
            string select_sql = "SELECT ISNULL(sys_var_value,'') FROM dbo.t_sys_system WHERE sys_var_id = 'dynamic_key'";
            // The IF NOT EXISTS batch inserts the row the first time and updates it afterwards, so
            // there is always at most one dynamic_key row.
            string update_sql = "IF NOT EXISTS(SELECT 1 FROM dbo.t_sys_system WHERE sys_var_id = 'dynamic_key') "
                                                       + " INSERT INTO dbo.t_sys_system( sys_var_id ,sys_var_value ,is_changed) "
                                                       + " VALUES  ( 'dynamic_key' ,@dynamic_key , '否' )"
                                                       + "ELSE  UPDATE dbo.t_sys_system SET sys_var_value=@dynamic_key WHERE sys_var_id='dynamic_key'";

            string connStr = ConnStr;

            try
            {
                using (SqlConnection conn = new SqlConnection(connStr))
                {
                    try
                    {
                        string sql = "";
                        if (string.IsNullOrEmpty(key))
                        {
                            sql = select_sql;
                            SqlCommand cmd = new SqlCommand(sql, conn);
                            if (conn.State != ConnectionState.Open)
                                conn.Open();
                            var isscalar = cmd.ExecuteScalar();

                            if (isscalar != null && !string.IsNullOrEmpty(isscalar.ToString()))
                            {
                                return isscalar.ToString();
                            }
                        }
                        else
                        {
                            sql = update_sql;
                            SqlCommand cmd = new SqlCommand(sql, conn);

                            SqlParameter[] parms = new SqlParameter[] {
                                new SqlParameter("@dynamic_key",SqlDbType.VarChar,800)
                            };

                            parms[0].Value = key;
                            cmd.Parameters.AddRange(parms);
                            if (conn.State != ConnectionState.Open)
                                conn.Open();
                            cmd.ExecuteNonQuery();
                        }

                        conn.Close();
                        return "";
                    }
                    catch
                    {
                        conn.Close();
                        return "";
                    }
                }
            }
            catch { }

            return "";
        }

        private static string _connStr = "";
        public static string ConnStr
        {
            get
            {
                if (string.IsNullOrEmpty(_connStr))
                {
                    // The issESHOP5 entry holds Base64 text whose bytes are decoded as ASCII. A
                    // missing entry throws NullReferenceException, and invalid Base64 throws
                    // FormatException. The decoded result is cached for the life of the process.
                    _connStr = Encoding.ASCII.GetString(Convert.FromBase64String(System.Configuration.ConfigurationManager.ConnectionStrings["issESHOP5"].ConnectionString));
                }
                return _connStr;
            }
        }

        /// <summary>
        /// Sends content as a UTF-8 JSON body and returns the whole response text, using a
        /// 15-second timeout. Any failure aborts the request and is rethrown. This includes an HTTP
        /// error status, which GetResponse raises as a WebException.
        /// </summary>
        public static string Post(string url, string content)
        {
            HttpWebRequest httpWebRequest = null;
            string result = string.Empty;

            try
            {
                httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Headers.Set("Pragma", "no-cache");
                httpWebRequest.Timeout = 15000;
                using (StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream(), Encoding.UTF8))
                {
                    streamWriter.Write(content);
                    streamWriter.Flush();
                    WebResponse response = httpWebRequest.GetResponse();
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader streamReader = new StreamReader(stream, Encoding.UTF8))
                        {
                            result = streamReader.ReadToEnd();
                        }
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                if (httpWebRequest != null)
                {
                    httpWebRequest.Abort();
                }

                throw ex;
            }
        }

        /// <summary>
        /// Returns the fixed string held in _db_v; nothing in the shown code changes it.
        /// </summary>
        public static string Db_V
        {
            get
            {
                return _db_v;
            }
        }

        /// <summary>
        /// Null means not yet computed. Each getter fills its field on first use, and the public
        /// setters can replace the value at any time.
        /// </summary>
        private static string _db_host = null;
        private static string _db_addr = null;
        private static string _db_name = null;

        private static string _DynamicKey = string.Empty;
        private static string _db_v = "20230524";
    }
}
