/*
 * Reads and writes the key/value rows of mess_t_sys_system, keyed by sys_var_id. Each operation
 * pairs a Get...Sql text with one of two parameter builders: GetKeyParamete for the key alone, or
 * GetModelParamete for all three columns. It then sends both through SqlHelper. UpdateHistoryData
 * works on a different table through DBHelper and marks every pending message row as sent.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;

namespace EVMETOR.AutoMess
{
    /// <summary>
    /// 数据访问类:mess_t_sys_system
    /// </summary>
    public class MessSystemDal
    {
        /// <summary>
        /// 获取对象实体
        /// </summary>
        public mess_t_sys_system GetModel(string sys_var_id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(GetModelSql());
            SqlParameter[] parameters = GetKeyParamete(sys_var_id);

            mess_t_sys_system model = new mess_t_sys_system();
            // Only the first row is used, read through DefaultView and mapped by DataRowToModel.
            // When no row matches, the method returns null.
            DataTable dt = SqlHelper.GetData(strSql.ToString(), parameters);
            if (dt.Rows.Count > 0)
            {
                return DataRowToModel(dt.DefaultView[0]);
            }
            else
            {
                return null;
            }
        }

        public string GetModelSql()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select sys_var_id,sys_var_name,sys_var_value ");
            strSql.Append("  from mess_t_sys_system ");
            strSql.Append(" where sys_var_id=@sys_var_id ");
            return strSql.ToString();
        }

        /// <summary>
        /// 由数据行得到对象实体
        /// </summary>
        public mess_t_sys_system DataRowToModel(DataRowView dr)
        {
            mess_t_sys_system model = new mess_t_sys_system();
            // Calling ToString on a DBNull column yields an empty string, so NULL columns come
            // back as "" rather than null.
            model.sys_var_id = dr["sys_var_id"].ToString();
            model.sys_var_name = dr["sys_var_name"].ToString();
            model.sys_var_value = dr["sys_var_value"].ToString();
            return model;
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string sys_var_id)
        {
            return SqlHelper.Exists(GetExistsSql(), GetKeyParamete(sys_var_id));
        }

        public bool Exists(mess_t_sys_system modelInterface)
        {
            mess_t_sys_system model = modelInterface as mess_t_sys_system;
            // A null argument throws NullReferenceException here when the key is read.
            return Exists(model.sys_var_id);
        }

        public string GetExistsSql()
        {
            // How the count is turned into a bool is left to SqlHelper.Exists.
            return "select count(1) from mess_t_sys_system where sys_var_id=@sys_var_id "; ;
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Insert(mess_t_sys_system modelInterface)
        {
            mess_t_sys_system model = modelInterface as mess_t_sys_system;
            // GetModelParamete supplies all three columns, so the key must already be set on the
            // model.
            return SqlHelper.ExecuteSql(GetInsertSql(), GetModelParamete(model));
        }

        public string GetInsertSql()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into mess_t_sys_system(sys_var_id,sys_var_name,sys_var_value");
            strSql.Append(") values (");
            strSql.Append("@sys_var_id,@sys_var_name,@sys_var_value");
            strSql.Append(") ");
            return strSql.ToString();
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(mess_t_sys_system modelInterface)
        {
            mess_t_sys_system model = modelInterface as mess_t_sys_system;
            return SqlHelper.ExecuteSql(GetUpdateSql(), GetModelParamete(model));
        }

        public string GetUpdateSql()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update mess_t_sys_system set ");
            // The SET list and the WHERE clause share @sys_var_id, so this statement rewrites the
            // key to its own value and can never rename a row.
            strSql.Append(" sys_var_id = @sys_var_id , ");
            strSql.Append(" sys_var_name = @sys_var_name , ");
            strSql.Append(" sys_var_value = @sys_var_value  ");
            strSql.Append(" where sys_var_id=@sys_var_id  ");
            return strSql.ToString();
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(mess_t_sys_system modelInterface)
        {
            mess_t_sys_system model = modelInterface as mess_t_sys_system;

            // The model overload deletes only by its key; the other fields play no part.
            return Delete(model.sys_var_id);
        }

        public int Delete(string sys_var_id)
        {
            return SqlHelper.ExecuteSql(GetDeleteSql(), GetKeyParamete(sys_var_id));
        }

        public string GetDeleteSql()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from mess_t_sys_system ");
            strSql.Append(" where sys_var_id=@sys_var_id ");
            return strSql.ToString();
        }


        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataTable Select()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * ");
            strSql.Append(" FROM mess_t_sys_system ");
            // An empty parameter array is passed because the query has no placeholders; every
            // column of every row is returned.
            return SqlHelper.GetData(strSql.ToString(), new SqlParameter[0]);
        }

        public SqlParameter[] GetKeyParamete(string sys_var_id)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@sys_var_id", SqlDbType.VarChar,20)			};
            // The key is passed to VarChar(20) unchanged.
            parameters[0].Value = sys_var_id;
            return parameters;
        }

        public SqlParameter[] GetModelParamete(mess_t_sys_system model)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@sys_var_id", SqlDbType.VarChar,20),
					new SqlParameter("@sys_var_name", SqlDbType.VarChar,40),
					new SqlParameter("@sys_var_value", SqlDbType.VarChar,500)			};
            // The key is passed as it is, while a null name or value becomes SQL NULL. Unlike the
            // message DAL, an empty string is kept as an empty string here.
            parameters[0].Value = model.sys_var_id;
            if (model.sys_var_name == null)
            {
                parameters[1].Value = DBNull.Value;
            }
            else
            {
                parameters[1].Value = model.sys_var_name;
            }
            if (model.sys_var_value == null)
            {
                parameters[2].Value = DBNull.Value;
            }
            else
            {
                parameters[2].Value = model.sys_var_value;
            }
            return parameters;
        }
        /// <summary>
        /// 将所有未发送的数据更新为已发送，状态1
        /// </summary>
        public void UpdateHistoryData()
        {
            // One statement flips every row flagged '0' to '1', and rows with any other flag are
            // untouched. The affected-row count from UpdateData is discarded.
            string sqlStr = "update mess_t_vip_message set send_flag='1' where send_flag='0'";
            DBHelper.UpdateData(sqlStr);
        }
    }
}
