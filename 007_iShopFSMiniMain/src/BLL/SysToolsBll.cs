/*
 * Reads the database version and update-file name for an application from t_sys_tools by app_no,
 * returning an empty string when that table does not exist or no row matches.
 */
using iShopFSMini.Infrastructure;
using System.Data.SqlClient;

namespace iShopFSMini.Main.BLL
{
    public class SysToolsBll
    {
         /// <summary>
         /// Used only for the existence check; the queries below name the table directly.
         /// </summary>
         private string tableName = "t_sys_tools";
        public string GetDbVersionByAppNo(string appNo)
        {
            string ver = string.Empty;
            if (!Gfunc.IsTableExists(tableName)) return ver;

            string sql = "select db_version from t_sys_tools where app_no=@app_no";
           
            using (SqlDataReader sr = DbHelper.Instance.GetReader(sql, new SqlParameter("@app_no", appNo)))
            {
                // If several rows share the app_no, the value from the last row read is returned;
                // the same holds for the update file below.
                while (sr.Read())
                {
                    ver = sr[0].ToString();
                }
            }
            return ver;
        }

        public string GetDbUpdateFileByAppNo(string appNo)
        {
            string ver = string.Empty;
            if (!Gfunc.IsTableExists(tableName)) return ver;

            string sql = "select update_file from t_sys_tools where app_no=@app_no";
            using (SqlDataReader sr = DbHelper.Instance.GetReader(sql, new SqlParameter("@app_no", appNo)))
            {
                while (sr.Read())
                {
                    ver = sr[0].ToString();
                }
            }
            return ver;

        }
    }
}
