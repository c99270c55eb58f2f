/*
 * Pairs one SQL text with its parameters and an EffentNextType tag, which stays None unless the
 * three-argument constructor sets it.
 */
using System.Data.SqlClient;

namespace PubBackupService.Application
{
    public class SqlTranParm
    {
        public string CommandText;
        /// <summary>
        /// SqlParameter arrays from the constructors fit here through array covariance.
        /// </summary>
        public System.Data.Common.DbParameter[] Parameters;
        public EffentNextType EffentNextType = EffentNextType.None;

        public SqlTranParm() { }
        public SqlTranParm(string sqlText, SqlParameter[] para)
        {
            this.CommandText = sqlText;
            this.Parameters = para;
        }
        public SqlTranParm(string sqlText,SqlParameter[] para,EffentNextType type)
        {
            this.CommandText = sqlText;
            this.Parameters = para;
            this.EffentNextType = type;
        }
    }
}
