/*
 * Reads and writes t_sys_system rows keyed by sys_var_id, and looks up members by mobile number.
 * Each table operation pairs a method that builds the SQL text with one that builds the matching
 * SqlParameter array, and hands both to SqlHelper. Parameter names in the SQL builders must match
 * those in the parameter builders. The reads map columns to a t_sys_system through DataRowToModel.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace EVMETOR.AutoMess {
   
	/// <summary>
	/// 类SYSSystemDal。
	/// </summary>
	public class SYSSystemDal
	{
		#region  成员方法

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public t_sys_system GetModel(string sys_var_id)
		{
			
			// Returns null when no row has this id; with several rows only the first is mapped.
			string strSql=GetModelSql();
			SqlParameter[] parameters=GetModelParamete(sys_var_id);

			t_sys_system model=new t_sys_system();
			DataTable dt=SqlHelper.GetData(strSql.ToString(),parameters);
			if(dt.Rows.Count>0)
			{
				return DataRowToModel(dt.DefaultView[0]);
			}
			else
			{
				return null;
			}
		}
		/// <summary>
		/// 运行sql取得model
		/// </summary>
		public  string GetModelSql()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select sys_var_id, sys_var_name, sys_var_value, is_changed, sys_var_desc, sys_ver_flag, sys_inited, memo  ");
			strSql.Append("  from t_sys_system ");
			strSql.Append(" where sys_var_id=@sys_var_id ");
			return strSql.ToString();
		}

		public SqlParameter[] GetModelParamete(string sys_var_id)
		{
			// The key is sent as VarChar of length 20, the same type and size used by
			// GetKeyParamete and the full-model builder.
			SqlParameter[] parameters= {
					
					new SqlParameter("@sys_var_id", SqlDbType.VarChar,20)			
			};
			parameters[0].Value = sys_var_id;
			return parameters;
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public t_sys_system DataRowToModel(DataRowView dr)
		{
			t_sys_system model=new t_sys_system();
			
				// DBNull.ToString() gives an empty string, so a NULL column comes back as ""
				// rather than null in every field.
				model.sys_var_id=dr["sys_var_id"].ToString();
				model.sys_var_name=dr["sys_var_name"].ToString();
				model.sys_var_value=dr["sys_var_value"].ToString();
				model.is_changed=dr["is_changed"].ToString();
				model.sys_var_desc=dr["sys_var_desc"].ToString();
				model.sys_ver_flag=dr["sys_ver_flag"].ToString();
				model.sys_inited=dr["sys_inited"].ToString();
				model.memo=dr["memo"].ToString();

			return model;
			
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string sys_var_id)
		{
			string strSql=GetExistsSql();
			// GetKeyParamete builds the same single @sys_var_id parameter as
			// GetModelParamete(string).
			SqlParameter[] parameters= GetKeyParamete(sys_var_id);
			return SqlHelper.Exists(strSql.ToString(),parameters);
		}
		public  string GetExistsSql()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from t_sys_system where sys_var_id = @sys_var_id");

			return strSql.ToString();
		}
 

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Insert(t_sys_system modelInterface)
		{
			t_sys_system model = (t_sys_system)modelInterface;
			string strSql=GetInsertSql();
			// The full-model array supplies all eight placeholders named in GetInsertSql.
			SqlParameter[] parameters=GetModelParamete(model);

			
			return SqlHelper.ExecuteSql(strSql,parameters);
		}
		/// <summary>
		/// Insert运行的Sql
		/// </summary>
		public string GetInsertSql()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into t_sys_system(");
			strSql.Append("sys_var_id,sys_var_name,sys_var_value,is_changed,sys_var_desc,sys_ver_flag,sys_inited,memo");
			strSql.Append(") values (");
			strSql.Append("@sys_var_id,@sys_var_name,@sys_var_value,@is_changed,@sys_var_desc,@sys_ver_flag,@sys_inited,@memo");
			strSql.Append(") ");
			return strSql.ToString();
		}
	 
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(t_sys_system modelInterface)
		{	
			t_sys_system model = (t_sys_system)modelInterface;
			string strSql=GetUpdateSql();

			SqlParameter[] parameters=GetModelParamete(model);
        
			return SqlHelper.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// Update运行的Sql
		/// </summary>
		public  string GetUpdateSql()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update t_sys_system set ");
			// The key is set to its own value because the same @sys_var_id also drives the where
			// clause, so this update cannot rename a row.
			strSql.Append(" sys_var_id = @sys_var_id , ");
			strSql.Append(" sys_var_name = @sys_var_name , ");
			strSql.Append(" sys_var_value = @sys_var_value , ");
			strSql.Append(" is_changed = @is_changed , ");
			strSql.Append(" sys_var_desc = @sys_var_desc , ");
			strSql.Append(" sys_ver_flag = @sys_ver_flag , ");
			strSql.Append(" sys_inited = @sys_inited , ");
			strSql.Append(" memo = @memo  ");
			strSql.Append(" where sys_var_id=@sys_var_id  ");
			return strSql.ToString();		
		}
		public SqlParameter[] GetKeyParamete(string sys_var_id)
		{
			SqlParameter[] parameters= {
					
					new SqlParameter("@sys_var_id", SqlDbType.VarChar,20)			
			};
			parameters[0].Value = sys_var_id;
			return parameters;
		}
		/// <summary>
		/// 生成更新参数
		/// </summary>
		public SqlParameter[] GetModelParamete(t_sys_system model)
		{
			// Values below are assigned by array index, so this order must stay in step with the
			// index assignments.
			SqlParameter[] parameters= {
					new SqlParameter("@sys_var_id", SqlDbType.VarChar,20),
					new SqlParameter("@sys_var_name", SqlDbType.VarChar,40),
					new SqlParameter("@sys_var_value", SqlDbType.VarChar,80),
					new SqlParameter("@is_changed", SqlDbType.Char,2),
					new SqlParameter("@sys_var_desc", SqlDbType.VarChar,100),
					new SqlParameter("@sys_ver_flag", SqlDbType.Char,1),
					new SqlParameter("@sys_inited", SqlDbType.Char,1),
					new SqlParameter("@memo", SqlDbType.VarChar,20)};
			// These two fields are assigned as they are, without the DBNull substitution the other
			// six receive.
			parameters[0].Value = model.sys_var_id;
			parameters[1].Value = model.sys_var_name;
			// A null field is sent as DBNull.Value, so the column is written as SQL NULL.
			if (model.sys_var_value == null)
			{
				parameters[2].Value = DBNull.Value;
			}else
			{
				parameters[2].Value = model.sys_var_value;
			}
			if (model.is_changed == null)
			{
				parameters[3].Value = DBNull.Value;
			}else
			{
				parameters[3].Value = model.is_changed;
			}
			if (model.sys_var_desc == null)
			{
				parameters[4].Value = DBNull.Value;
			}else
			{
				parameters[4].Value = model.sys_var_desc;
			}
			if (model.sys_ver_flag == null)
			{
				parameters[5].Value = DBNull.Value;
			}else
			{
				parameters[5].Value = model.sys_ver_flag;
			}
			if (model.sys_inited == null)
			{
				parameters[6].Value = DBNull.Value;
			}else
			{
				parameters[6].Value = model.sys_inited;
			}
			if (model.memo == null)
			{
				parameters[7].Value = DBNull.Value;
			}else
			{
				parameters[7].Value = model.memo;
			}

			return parameters;

		}
		#endregion  成员方法

        /// <summary>
        /// 根据手机号获取是否旧绑定的微信方法
        /// </summary>
        /// <param name="mobile"></param>
        /// <returns></returns>
        public bool IsBindMobile(string mobile)
        {
            // True if either a member, or an operator with decision_flag '1', has this mobile and
            // a non-empty openid; isnull treats a NULL openid the same as ''.
            string sql = "select 1 from t_rm_vip_info where mobile=@mobile and isnull(openid,'')<>''" +
                " union " +
                " select 1 from t_sys_operator where mobile=@mobile and decision_flag='1' and ISNULL(openid,'')<>''"; 
            // A null mobile is sent as "", which matches only rows whose mobile is an empty
            // string.
            DataTable dt = SqlHelper.GetData(sql, new SqlParameter[] { new SqlParameter("@mobile", mobile ?? "") });
            return dt.Rows.Count > 0;
        }
        //根据手机号获取会员卡号
        public string GetCardIDByMobile(string mobile)
        {
            // With several matching members there is no order by, so which card comes back is not
            // fixed.
            string sql = "select top 1 card_id from t_rm_vip_info where mobile=@mobile and isnull(openid,'')<>''";
            DataTable dt = SqlHelper.GetData(sql, new SqlParameter[] { new SqlParameter("@mobile", mobile ?? "") });
            // When no row matches, Rows[0] throws instead of returning a value.
            return dt.Rows[0]["card_id"].ToString();
        }
    }
}
