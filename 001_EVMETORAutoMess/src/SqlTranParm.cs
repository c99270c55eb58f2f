using System.Data.SqlClient;
namespace EVMETOR.AutoMess
{
    /// <summary>
    /// 数据访问类:SqlTranParm
    /// </summary>
    public  class SqlTranParm
    {
        public SqlTranParm()
        {

        }
        /// <summary>
        /// 参数列表
        /// </summary>
        public SqlParameter[] Parm { get; set; }

        /// <summary>
        /// 执行语句
        /// </summary>
        public string strSql { get; set; }

    }
}
