/*
 * Reads and writes company rows in t_sys_customer through DBHelper, one for each branch_no. The
 * Columns list drives all of it: it names both the table columns and the t_sys_customer
 * properties, so the SQL of Insert and Update and the reflection in SelectCustomer and Params are
 * all built from it. Any name added there must therefore exist both as a column and as a property.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 公司信息 (t_sys_customer), one row per store.
    /// </summary>
    public class SYSCustomerBll
    {
        private static readonly string[] Columns =
            { "branch_no", "name", "man", "zip", "tel", "fax", "address", "email", "acct_no", "acct_back", "acct_name", "tax_no", "business_tax_no", "record_no", "record_remark" };

        /// <summary>The company rows, the head office's (0000) first.</summary>
        public DataTable Select()
        {
            return DBHelper.GetData("select * from t_sys_customer order by branch_no");
        }

        /// <summary>The store's row, null when it has none.</summary>
        public t_sys_customer SelectCustomer(string branchNo)
        {
            DataTable dt = DBHelper.GetData("select * from t_sys_customer where branch_no = @branch_no", new SqlParameter("@branch_no", branchNo ?? string.Empty));
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            var model = new t_sys_customer();
            foreach (string column in Columns)
            {
                // Copies each listed column into the property of the same name and trims it; a
                // database null becomes an empty string through Convert.ToString.
                typeof(t_sys_customer).GetProperty(column).SetValue(model, Convert.ToString(dt.Rows[0][column]).Trim());
            }
            return model;
        }

        public int Insert(t_sys_customer model)
        {
            return DBHelper.ExecuteSql("insert into t_sys_customer (" + string.Join(", ", Columns) + ") values (" + string.Join(", ", Columns.Select(c => "@" + c)) + ")", Params(model));
        }

        public int Update(t_sys_customer model)
        {
            // Skip(1) leaves branch_no, the first column, out of the set list because it is the
            // key in the where clause.
            return DBHelper.ExecuteSql("update t_sys_customer set " + string.Join(", ", Columns.Skip(1).Select(c => c + " = @" + c)) + " where branch_no = @branch_no", Params(model));
        }

        private static SqlParameter[] Params(t_sys_customer model)
        {
            // A null property is sent as DBNull.Value so the column is stored as null.
            return Columns.Select(c => new SqlParameter("@" + c, typeof(t_sys_customer).GetProperty(c).GetValue(model) ?? DBNull.Value)).ToArray();
        }
    }
}
