/*
 * Writes one operation-log row from a model the caller fills and deletes a row by flow_id, both
 * passing on the number DBHelper.ExecuteSql returns.
 */
using System;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 操作日志 (t_sys_operator_log) written by the pages with their own values, and deleted by the log page.
    /// </summary>
    public class SYSOperatorLogBll
    {
        public int Insert(t_sys_operator_log model)
        {
            // An unset oper_date (DateTime.MinValue, a DateTime's default) is replaced with the
            // current time; every other field goes in as the caller set it.
            return DBHelper.ExecuteSql("insert into t_sys_operator_log (oper_date, oper_id, computer_name, trans_no, branch_no, description, memo, modify_type, modify_values, table_name) "
                + "values (@oper_date, @oper_id, @computer_name, @trans_no, @branch_no, @description, @memo, @modify_type, @modify_values, @table_name)",
                new SqlParameter("@oper_date", model.oper_date == DateTime.MinValue ? DateTime.Now : model.oper_date),
                new SqlParameter("@oper_id", model.oper_id), new SqlParameter("@computer_name", model.computer_name),
                new SqlParameter("@trans_no", model.trans_no), new SqlParameter("@branch_no", model.branch_no),
                new SqlParameter("@description", model.description), new SqlParameter("@memo", model.memo),
                new SqlParameter("@modify_type", model.modify_type), new SqlParameter("@modify_values", model.modify_values),
                new SqlParameter("@table_name", model.table_name));
        }

        public int Delete(decimal flowId)
        {
            // flow_id picks the row; an id with no row deletes nothing.
            return DBHelper.ExecuteSql("delete from t_sys_operator_log where flow_id = @flow_id", new SqlParameter("@flow_id", flowId));
        }
    }
}
