/*
 * Holds one SQL statement with its parameters and a follow-up type, so callers can collect several
 * statements in a List<CommandInfo> and hand the list to Gfunc.db.ExecuteSqlTran. The static part
 * issues document numbers of the form sheetId + branchID + yyMMdd + a four-digit serial. It keeps
 * the last serial per sheet/branch pair in t_sys_sheetno_flow and checks the document table for a
 * number that already exists. GetSheetValue does this under a static lock and reads and writes
 * through QuerySheetScalar, SheetParams and ExecuteSheetSql. GetTables maps a sheet type to its
 * "master$detail" table pair.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Common;

using GarriVio.Com;

namespace GarriVio
{
    public class CommandInfo
    {
        //回调函数 压单操作语句评为空时
        public event EventHandler SolicitationEvent
        {
            // Subscribers are stored on the private _solicitationEvent field declared at the end
            // of the class, so the public event and the raising method share one delegate list.
            add
            {
                _solicitationEvent += value;
            }
            remove
            {
                _solicitationEvent -= value;
            }
        }
        //问候事件发送给需要完成的函数 当调用deletesql时候 可以将完成的语句还给订阅者
        public void OnSolicitationEvent()
        {
            // With no subscribers nothing happens; otherwise every handler gets this CommandInfo
            // as sender and an empty EventArgs.
            if (_solicitationEvent != null)
                _solicitationEvent(this, new EventArgs());
        }
        //共享的对象
        public object ShareObject = null;
        //制作单据返回的对象
        public object OriginalData = null;
        //sql语句
        public string CommandText;
        //sql参数 如果未空可以直接执行sql语句不用建立参数化对象
        public DbParameter[] Parameters;
        //事后的事情
        public EffentNextType EffentNextType = EffentNextType.None;
        //构造函数
        public CommandInfo ()
        {       
        }

        /// <summary>
        /// sql参数 只能用于sql的参数建立
        /// </summary>
        /// <param name="sqlText"></param>
        /// <param name="para"></param>
        public CommandInfo(string sqlText, params SqlParameter[] para)
        {
            // With the params signature, a call with no parameters stores an empty array rather
            // than null. The caller's array reference itself is kept.
            CommandText = sqlText;
            Parameters = para;
        }

       /// <summary>
       /// sql参数 只能用于sql的参数建立
       /// </summary>
       /// <param name="sqlText"></param>
       /// <param name="para"></param>
       /// <param name="type">事后</param>
        public CommandInfo(string sqlText,SqlParameter[] para,EffentNextType type)
        {
            // Identical to the params constructor except that the follow-up type is set here
            // instead of staying at EffentNextType.None.
            CommandText = sqlText;
            Parameters = para;
            this.EffentNextType = type;
        }
        /// <summary>
        /// sql参数 只能用于oledb参数 的建立
        /// </summary>
        /// <param name="sqlText"></param>
        /// <param name="para"></param>
        public CommandInfo(string sqlText, OleDbParameter[] para)
        {
            // OleDbParameter[] fits the DbParameter[] field by array covariance, so the same
            // Parameters field serves both providers.
            CommandText = sqlText;
            Parameters = para;
        }
        /// <summary>
        /// sql参数 只能用于oledb参数 的建立
        /// </summary>
        /// <param name="sqlText"></param>
        /// <param name="para"></param>
        /// <param name="type">事后</param>
        public CommandInfo(string sqlText, OleDbParameter[] para, EffentNextType type)
        {
            CommandText = sqlText;
            Parameters = para;
            this.EffentNextType = type;
        }
        /// <summary>
        /// 获取单据号
        /// </summary>
        /// <param name="sheetId"></param>
        /// <param name="branchID"></param>
        /// <returns></returns>
        public static string GetSheetValue(string sheetId,string branchID)
        {
            // The lock is one static object shared by all calls, so threads in this process read
            // and bump the counter one at a time. It does not coordinate with other processes
            // writing the same table.
            lock (LOCKSHEETNO)
            {
                string sheetnoRule = string.Empty;
                int sheetvalue = 1;
                StringBuilder strSql = new StringBuilder();
                // An empty sheetId skips all database work and returns string.Empty.
                if (sheetId != "")    //自动生成流水号
                {
                    strSql.Append(" SELECT sheet_value ");
                    strSql.Append(" FROM t_sys_sheetno_flow    ");
                    strSql.Append(" WHERE sheet_id = @sheet_id ");
                    strSql.Append(" and branch_no = @branch_no ");
                    // A missing counter row means this pair has never been numbered. The method
                    // inserts sheet_value 1 and returns serial 0001, and this path never reaches
                    // the collision check below.
                    if (QuerySheetScalar(strSql.ToString(), SheetParams(sheetId, branchID)) == null)//增加该类单据的流水号记录
                    {
                        string str = "insert into t_sys_sheetno_flow(sheet_id,branch_no,sheet_value,temp_value,last_time)";
                        str += "values(@sheet_id,@branch_no,'1','0',getdate())";
                        ExecuteSheetSql(str.ToString(), sheetId, branchID);
                        sheetnoRule = sheetId + branchID + System.DateTime.Now.ToString("yyMMdd") + "0001";
                    }
                    else
                    {
                        string strSheetValue = QuerySheetScalar(strSql.ToString(), SheetParams(sheetId, branchID)).ToString();
                        string strSheetValue1 = string.Empty;
                        string tmpDate = System.DateTime.Now.ToString("yyyy-MM-dd");//当天日期 
                        // SQL style 121 cut to char(10) yields yyyy-mm-dd, the same shape as
                        // tmpDate, so the two strings compare equal only when last_time falls on
                        // today.
                        string strSql2 = QuerySheetScalar("SELECT convert(char(10),last_time,121) FROM t_sys_sheetno_flow  WHERE sheet_id = @sheet_id and branch_no = @branch_no", SheetParams(sheetId, branchID)).ToString();


                        if (tmpDate == strSql2)//最后一次生成该类单据日期为当天日期
                        {
                            sheetvalue = Int32.Parse(strSheetValue);
                            // The stored value is the last serial issued. A stored 0 is treated as
                            // 1, so the next serial is 2.
                            if (sheetvalue == 0) sheetvalue = 1;
                            // For example, a stored 5 becomes 6 and the number ends in 0006. Once
                            // the stored value reaches 9999, the counter restarts at 1 and the
                            // number ends in 0001.
                            if (sheetvalue < 9999)
                            {
                                strSheetValue1 = "Update t_sys_sheetno_flow set sheet_value = " + (sheetvalue + 1).ToString() + ",last_time=getdate() "
                                        + " WHERE sheet_id = @sheet_id and branch_no = @branch_no";
                                strSheetValue = (sheetvalue + 1).ToString();
                            }
                            else
                            {
                                strSheetValue1 = "Update t_sys_sheetno_flow set sheet_value = 1,last_time=getdate() "
                                        + "WHERE sheet_id = @sheet_id and branch_no = @branch_no";
                                strSheetValue = "1";
                            }
                            sheetnoRule = sheetId + branchID + System.DateTime.Now.ToString("yyMMdd") + strSheetValue.PadLeft(4, '0');
                        }
                        else//改类单据的流水号从1从生成；已经生成至少一张该类单据
                        {
                            // On a new day the serial restarts at 0001 and the counter is reset to
                            // 1.
                            sheetnoRule = sheetId + branchID + System.DateTime.Now.ToString("yyMMdd") + "0001";
                            strSheetValue1 = "Update t_sys_sheetno_flow set sheet_value = 1,last_time=getdate() "
                                     + "WHERE sheet_id = @sheet_id and branch_no = @branch_no";
                        }


                        #region  为了兼容大网络，部分表单据和流水表不在一起

                        string tableName = string.Empty;
                        // Only the master table, the part before '$', is used for the collision
                        // check.
                        string table = GarriVio.CommandInfo.GetTables(sheetId);
                        if (table != "")
                        {
                            string[] strTableArr = table.Split('$');
                            tableName = strTableArr[0].ToString();
                        }
                        string field = "sheet_no";
                        // PS has no GetTables mapping, so tableName stays empty and the check
                        // below is skipped even though the field is set. PT and FM name their own
                        // tables.
                        if (sheetId == "PS")
                        {
                            field = "plan_no";
                        }
                        else if (sheetId == "PT")
                        {
                            tableName = "t_rm_payflow";
                            field = "flow_no";
                        }
                        else if (sheetId == "FM")
                        {
                            tableName = "t_fm_internal_flow";
                            field = "voucher_no";
                        }
                        string strSql3 = "select count(1) from " + tableName + " where " + field + " = @sheet_no_rule";
                        // The empty-tableName test short-circuits, so no count query runs for
                        // types without a table.
                        if (tableName != "" && Gfunc.ParseInt(QuerySheetScalar(strSql3, new SqlParameter("@sheet_no_rule", (object)sheetnoRule ?? string.Empty))) != 0)
                        {
                            string strSql4 = "select max(" + field + ") from " + tableName + " where " + field + " like @sheet_no_prefix";
                            // The largest existing number with today's prefix is read here. For
                            // example, if that is prefix + "0042", Substring past the prefix gives
                            // "0042", which yields 43, the number prefix + "0043", and a stored
                            // counter of 43.
                            string NoMax = QuerySheetScalar(strSql4, new SqlParameter("@sheet_no_prefix", sheetId + branchID + System.DateTime.Now.ToString("yyMMdd") + "%")).ToString().Trim();
                            int strLength = (sheetId + branchID + System.DateTime.Now.ToString("yyMMdd")).Length;
                            int sheetValue = int.Parse(NoMax.Substring(strLength)) + 1;
                            sheetnoRule = sheetId + branchID + System.DateTime.Now.ToString("yyMMdd") + sheetValue.ToString().PadLeft(4, '0');
                            strSheetValue1 = "Update t_sys_sheetno_flow set sheet_value = '" + sheetValue + "',last_time=getdate() "
                                   + "WHERE sheet_id = @sheet_id and branch_no = @branch_no";
                        }


                        #endregion

                        // Whichever branch ran, exactly one counter update is executed here, after
                        // the number has been fixed.
                        ExecuteSheetSql(strSheetValue1, sheetId, branchID);

                    }
                }
                return sheetnoRule;
            }
        }
        private static object LOCKSHEETNO = new object();

        /// <summary>
        /// New parameter objects are created on each call instead of one array being shared between
        /// queries. A null sheetId or branchID is sent as an empty string.
        /// </summary>
        private static SqlParameter[] SheetParams(string sheetId, string branchID)
        {
            return new SqlParameter[] {
                new SqlParameter("@sheet_id", (object)sheetId ?? string.Empty),
                new SqlParameter("@branch_no", (object)branchID ?? string.Empty) };
        }

        /// <summary>
        /// Returns the first column of the first row. It returns null for a null table, zero rows
        /// or DBNull, which lets GetSheetValue use == null to detect a missing counter row.
        /// </summary>
        private static object QuerySheetScalar(string sql, params SqlParameter[] para)
        {
            DataTable dt = Gfunc.db.GetData(sql, para);
            if (dt == null || dt.Rows.Count == 0 || dt.Rows[0][0] == DBNull.Value)
                return null;
            return dt.Rows[0][0];
        }

        private static void ExecuteSheetSql(string sql, string sheetId, string branchID)
        {
            List<CommandInfo> listCom = new List<CommandInfo>();
            listCom.Add(new CommandInfo(sql, SheetParams(sheetId, branchID)));
            Gfunc.db.ExecuteSqlTran(listCom);
        }
        #region 获得所有生成不同单据的流水记录、
        /// <summary>
        /// Matching ignores case and surrounding spaces ("pi " finds the pm tables). Empty or
        /// unknown codes return "", which callers treat as no table.
        /// </summary>
        public static string GetTables(string transNo)
        {
            string tableNameCollection = "";
            if (transNo != "")
            {
                switch (transNo.ToUpper().Trim())
                {
                    case "PO":
                    case "PI":
                    case "RT":
                    case "RO":
                        tableNameCollection = "t_pm_sheet_master$t_pm_sheet_detail";
                        break;
                    case "SO":
                    case "SS":
                    case "RI":
                        tableNameCollection = "t_wm_sheet_master$t_wm_sheet_detail";
                        break;
                    case "DI":
                    case "DO":
                        tableNameCollection = "t_im_sheet_master$t_im_sheet_detail";
                        break;
                    case "DY":
                        tableNameCollection = "t_pm_sheet_master$t_pm_sheet_detail";
                        break;
                    case "CR":
                        tableNameCollection = "t_im_check_master$t_im_check_detail";
                        break;
                }
            }
            return tableNameCollection;
        }
        
        #endregion

        #region 继续单据要用到的方法(区别于OnSolicitationEvent,该方法就是完成一个委托)
        /// <summary>
        /// This is the backing delegate for SolicitationEvent. Only the add/remove accessors and
        /// OnSolicitationEvent touch it.
        /// </summary>
        private event EventHandler _solicitationEvent;
        #endregion
    }

 
}
