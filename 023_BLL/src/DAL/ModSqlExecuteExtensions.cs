using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    /// <summary>
    /// How SubmitChanges runs its statements (001's ModSqlExecute takes it as a number).
    /// </summary>
    public enum TranType
    {
        Serve = 1
    }

    /// <summary>
    /// The two ModSqlExecute calls this part makes that 001's class does not have.
    /// </summary>
    public static class ModSqlExecuteExtensions
    {
        public static bool SubmitChanges(this ModSqlExecute mod, TranType type)
        {
            return mod.SubmitChanges((int)type);
        }

        /// <summary>
        /// Runs the first statement (without parameters) on the given server rather than the GlobalVar one.
        /// </summary>
        public static DataTable SelectData(this ModSqlExecute mod, string ServerName, string DataBase, string DbLogin, string DbPassword)
        {
            string connStr = "Data Source=" + ServerName.Trim() + ";Initial Catalog=" + DataBase.Trim() + ";User ID=" + DbLogin.Trim() + ";Password=" + DbPassword.Trim() + ";Connect Timeout=5";
            DataTable dt = new DataTable();
            using (SqlDataAdapter adapter = new SqlDataAdapter(mod.TestSql(0), connStr))
            {
                adapter.Fill(dt);
            }
            return dt;
        }
    }
}
