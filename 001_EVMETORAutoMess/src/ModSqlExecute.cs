/*
 * Queues SQL statements, each held as a SqlTranParm with its text and parameters, and then runs
 * them through SqlHelper. The Add overloads accept a model that produces its statement from its
 * status, a ready SqlTranParm, or raw SQL text. SubmitChanges sends the whole queue in one call to
 * SqlHelper's transaction helpers, while GetSingle and SelectData run only the first queued
 * statement. The paged SelectData rewrites that statement with NewPageSql, and the Test methods
 * expose queued text and parameters for inspection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using DAL;
namespace EVMETOR.AutoMess
{
	/// <summary>
	/// 数据访问类:批量执行数据库操作语句
	/// </summary>
	public class ModSqlExecute
	{
        /// <summary>
        /// The order of this list is execution order, and the read methods use only index 0.
        /// </summary>
        private List<SqlTranParm> objParms = new List<SqlTranParm>(); 
        public delegate List<SqlPart> CreateSqlPart();

        public ModSqlExecute()
        {
            if (objParms == null)
                objParms = new List<SqlTranParm>(); 
        }

        /// <summary>
        /// Add() 数据库操作语句
        /// </summary>
        /// <param name="SqlParts"></param>
        /// <returns></returns>
        public void Add(IDALModel SqlParts)
        {
            // A status other than Insert, Update or Delete adds nothing, with no error.
            switch (SqlParts.SqlStatus)
            {
                case SqlPartStatus.Insert:
                    objParms.Add(SqlPart.InsertSql(SqlParts.TableName, SqlParts.CreateSqlPart()));
                    break;
                case SqlPartStatus.Update:
                    objParms.Add(SqlPart.UpdateSql(SqlParts.TableName, SqlParts.CreateSqlPart()));
                    break;
                case SqlPartStatus.Delete:
                    objParms.Add(SqlPart.DeleteSql(SqlParts.TableName, SqlParts.CreateSqlPart()));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Add() 数据库操作语句
        /// </summary>
        /// <param name="objParm"></param>
        public void Add(SqlTranParm objParm)
        {
            objParms.Add(objParm);
        }

        /// <summary>
        /// Add() 数据库操作语句
        /// </summary>
        /// <param name="objParm"></param>
        public void Add(string objParm)
        {
            // Raw text is queued with Parm left null, so the read methods call the parameterless
            // SqlHelper overloads for it.
            objParms.Add(new SqlTranParm { strSql = objParm });
        }

        /// <summary>
        /// 执行所有操作语句并判断执行结果，返回最后插入的标识
        /// </summary>
        /// <param name="flowid"></param>
        public bool SubmitChanges(out int flowid)
        {
            // flowid stays -1 and false is returned when nothing is queued.
            flowid = -1;

            if (objParms == null || objParms.Count == 0)
                return false;

            // The suffix is written into the queued entry itself, so each call to this method
            // appends another copy to the last statement.
            objParms[objParms.Count - 1].strSql += ";select SCOPE_IDENTITY();";

            // A negative return from SqlHelper is reported as failure, and flowid keeps that
            // negative value.
            flowid = SqlHelper.ExecuteSqlTranReturn(objParms);
            if (flowid < 0)
                return false;

            return true;
        }

        /// <summary>
        /// 执行所有操作语句并判断执行结果
        /// </summary>
        public bool SubmitChanges()
        {
            // Delegates with type 0; what the type selects is decided inside
            // SqlHelper.ExecuteSqlTran.
            return SubmitChanges(0);
        }

        /// <summary>
        /// 执行所有操作语句并判断执行结果
        /// </summary>
        /// <param name="type"></param>
        public bool SubmitChanges(int type)
        {
            int intResult = -1;

            if (objParms == null || objParms.Count == 0)
                return false;
            // Any exception from the transaction helper is caught and turned into a false return,
            // so callers see no error detail.
            try
            {
                intResult = SqlHelper.ExecuteSqlTran(objParms, type);
            }
            catch
            {
                intResult = -1;
            }
            if (intResult < 0)
                return false;

            return true;
        }

        /// <summary>
        /// 执行第一个操作语句，返回第一行第一列结果集
        /// </summary>
        /// <returns></returns>
        public object GetSingle()
        {
            object SingleObj = null;
            // Reads the first queued entry; with an empty queue this indexing throws
            // ArgumentOutOfRangeException.
            if (objParms[0].Parm == null)
            {
                SingleObj = SqlHelper.GetSingle(objParms[0].strSql);
            }
            else
            {
                SingleObj = SqlHelper.GetSingle(objParms[0].strSql, objParms[0].Parm);
            }
            return SingleObj;
        }

        /// <summary>
        /// 执行第一个操作语句，返回DataTable结果集（不做分页处理）
        /// </summary>
        /// <returns></returns>
        public DataTable SelectData()
        {
            DataTable Data = new DataTable();
            if (objParms[0].Parm == null)
            {
                Data = SqlHelper.Query(objParms[0].strSql);
            }
            else
            {
                Data = SqlHelper.Query2(objParms[0].strSql, objParms[0].Parm);
            }
            return Data;
        }

        /// <summary>
        /// 执行第一个操作语句，返回DataSet结果集（做分页处理）
        /// </summary>
        /// <param name="OrderByStr">排序字段（必填）：只写字段名别名，不写表别名和ASC、DESC</param>
        /// <param name="FromIndex">所有From等查询条件之前的查询内容个数（一般情况下为查询所有的字段个数）</param>
        /// <param name="PageIndex">页码</param>
        /// <param name="PageSize">页中记录行数</param>
        /// <returns></returns>
        public DataSet SelectData(string OrderByStr, int FromIndex, int PageIndex, int PageSize)
        {
            // PageIndex counts from zero. PageIndex 2 with PageSize 10 gives BeginRow 20 and
            // EndRow 30, which selects row numbers 21 to 30 because the filter is "> BeginRow and
            // <= EndRow".
            int BeginRow = PageIndex * PageSize;
            int EndRow = (PageIndex + 1) * PageSize;
            DataSet Data = new DataSet();
            if (objParms[0].Parm == null)
            {
                Data = SqlHelper.QueryDS(NewPageSql(objParms[0].strSql, OrderByStr, FromIndex, BeginRow, EndRow));
            }
            else
            {
                Data = SqlHelper.QueryDS(NewPageSql(objParms[0].strSql, OrderByStr, FromIndex, BeginRow, EndRow), objParms[0].Parm);
            }
            return Data;
        }

        /// <summary>
        /// 执行所有操作语句,定位具体一个操作语句,执行前通过属性ParmsCount确定操作语句个数
        /// </summary>
        /// <param name="index">操作语句位置（数组下标，操作语句添加的顺序决定，从0开始）</param>
        /// <returns></returns> 
        public string TestSql(int index)
        {
            // An index outside the queue returns an empty string instead of throwing.
            if (index >= 0  && index < objParms.Count)
            {
                return objParms[index].strSql;
            }
            return "";
        }
        /// <summary>
        /// 打印SQL
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string TestParm(int index)
        {

            if (index >= 0 && index < objParms.Count)
            {
                StringBuilder strSql = new StringBuilder();
                if (objParms[index].Parm == null)
                {
                    return "";
                }
                // Builds "name=value" pairs joined by commas, for example "@id=5,@name=abc"; a
                // null Value leaves nothing after the "=".
                for (int i = 0; i < objParms[index].Parm.Length; i++)
                {
                    if (strSql.Length > 0)
                    {
                        strSql.Append(",");
                    }

                    strSql.Append(objParms[index].Parm[i].ParameterName);
                    strSql.Append("=");
                    strSql.Append(objParms[index].Parm[i].Value);
                }
                return strSql.ToString();
            }
            return "";
        }

        /// <summary>
        /// 返回所有操作语句个数
        /// </summary>
        /// <returns></returns> 
        public string TestSqlCount()
        {
            // The count is returned as text, so it can be shown next to TestSql and TestParm
            // output.
            return objParms.Count.ToString();
        }

        /// <summary>
        /// 对操作语句分页处理
        /// </summary>
        /// <param name="OldSql">旧操作语句</param> 
        /// <param name="OrderByString">排序语句</param> 
        /// <param name="FromIndex">相关语句之前语句个数</param> 
        /// <param name="BeginRow">开始行数</param> 
        /// <param name="EndRow">结束行数</param> 
        /// <returns></returns> 
        public string NewPageSql(string OldSql, string OrderByString, int FromIndex, int BeginRow, int EndRow)
        {
            StringBuilder strSql = new StringBuilder();
            // The count statement comes first and the page query second in one batch, so the count
            // result precedes the page rows.
            strSql.Append(NewCountSql(OldSql, FromIndex));
            strSql.Append(NewSqlByPage(OldSql, OrderByString, FromIndex, BeginRow, EndRow));
            return strSql.ToString();
        }

        /// <summary>
        /// 对操作语句分页处理
        /// </summary>
        /// <param name="OldSql">旧操作语句</param> 
        /// <param name="OrderByString">排序语句</param> 
        /// <param name="FromIndex">相关语句之前语句个数</param> 
        /// <param name="BeginRow">开始行数</param> 
        /// <param name="EndRow">结束行数</param> 
        /// <returns></returns> 
        public string NewSqlByPage(string OldSql, string OrderByString, int FromIndex, int BeginRow, int EndRow)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" SELECT * FROM (");


            int StartSubIndex = 0; ;
            for (int i = 0; i < FromIndex; i++)
            {
                // Each pass finds the next "FROM", ignoring case, starting one character after the
                // last hit; after FromIndex passes the index points at the FromIndex-th FROM. With
                // FromIndex 0 the index stays 0, and if the last search finds nothing it is -1,
                // which makes the Insert below throw.
                StartSubIndex = OldSql.IndexOf("FROM", StartSubIndex + 1, StringComparison.OrdinalIgnoreCase);
            }
            // For "select a,b from t" with FromIndex 1 and order "a", this yields "select a,b
            // ,ROW_NUMBER() OVER (ORDER BY a) AS EVMETORRowNo from t". The column is thus added to
            // the select list just before that FROM, which is why OrderByString must be a bare
            // column or alias.
            strSql.Append(OldSql.Insert(StartSubIndex, " ,ROW_NUMBER() OVER (ORDER BY " + OrderByString + ") AS EVMETORRowNo "));
            strSql.Append(" ) AS SISSTEMPTABLE ");
            // The outer query keeps only the rows numbered inside the page window, with both
            // bounds written into the text as integers.
            strSql.Append(" WHERE EVMETORRowNo > " + BeginRow + " and EVMETORRowNo <= " + EndRow + " ");
            return strSql.ToString();
        }

        /// <summary>
        /// 对操作语句统计个数
        /// </summary>
        /// <param name="OldSql">旧操作语句</param> 
        /// <param name="FromIndex">相关语句之前语句个数</param> 
        /// <returns></returns> 
        public string NewCountSql(string OldSql, int FromIndex)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" SELECT COUNT(*) ");

            int StartSubIndex = 0;
            for (int i = 0; i < FromIndex; i++)
            {
                StartSubIndex = OldSql.IndexOf("FROM", StartSubIndex + 1, StringComparison.OrdinalIgnoreCase);
            }
            int EndSubIndex = OldSql.LastIndexOf("FROM", StringComparison.OrdinalIgnoreCase);


            // Everything from the located FROM to the end is reused, so "select a from t where
            // x=1" with FromIndex 1 becomes " SELECT COUNT(*) from t where x=1 ; ", which counts
            // over the same filter as the page query.
            strSql.Append(OldSql.Substring(StartSubIndex, OldSql.Length - StartSubIndex));
            strSql.Append(" ; ");
            return strSql.ToString();
        }
	}
}
