/*
 * Writes rows to mess_t_vip_message and counts them. Add maps a message model onto 21 typed
 * parameters in column order, runs the insert together with an identity select in one batch, and
 * returns the new identity as a decimal. CountBy runs a COUNT over the table, with a filter
 * fragment appended by the caller. Both methods go through SqlHelper.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using EVMETOR.AutoMess.Model;
namespace EVMETOR.AutoMess.DAL
{
	/// <summary>
	/// 数据访问类:mess_t_vip_message
	/// </summary>
	public class mess_t_vip_message
	{
		public mess_t_vip_message()
		{}
		#region  基本方法
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public decimal Add(EVMETOR.AutoMess.Model.mess_t_vip_message model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into mess_t_vip_message(");
			strSql.Append("mess_type,send_flag,oper_date,branch_no,card_id,card_type,to_card_type,father_card,giv_acc_num,oper_type,change_amt,savelist_amt,flow_no,item_no,acc_num,flow_amt,send_year,send_date,card_little,send_flag_wx,mess)");
			strSql.Append(" values (");
			strSql.Append("@mess_type,@send_flag,@oper_date,@branch_no,@card_id,@card_type,@to_card_type,@father_card,@giv_acc_num,@oper_type,@change_amt,@savelist_amt,@flow_no,@item_no,@acc_num,@flow_amt,@send_year,@send_date,@card_little,@send_flag_wx,@mess)");
			// Running the identity select in the same batch as the insert makes the command's
			// result the identity value of the new row, which Add returns.
			strSql.Append(";select @@IDENTITY");
			// The array order must match the column list above, because the assignments below
			// address each parameter by index, for example index 3 is @branch_no and index 20 is
			// @mess.
			SqlParameter[] parameters = {
					new SqlParameter("@mess_type", SqlDbType.VarChar,10),
					new SqlParameter("@send_flag", SqlDbType.Char,1),
					new SqlParameter("@oper_date", SqlDbType.DateTime),
					new SqlParameter("@branch_no", SqlDbType.VarChar,10),
					new SqlParameter("@card_id", SqlDbType.VarChar,20),
					new SqlParameter("@card_type", SqlDbType.Char,2),
					new SqlParameter("@to_card_type", SqlDbType.Char,2),
					new SqlParameter("@father_card", SqlDbType.VarChar,20),
					new SqlParameter("@giv_acc_num", SqlDbType.Decimal,9),
					new SqlParameter("@oper_type", SqlDbType.Char,1),
					new SqlParameter("@change_amt", SqlDbType.Decimal,9),
					new SqlParameter("@savelist_amt", SqlDbType.Decimal,9),
					new SqlParameter("@flow_no", SqlDbType.VarChar,20),
					new SqlParameter("@item_no", SqlDbType.VarChar,40),
					new SqlParameter("@acc_num", SqlDbType.Decimal,9),
					new SqlParameter("@flow_amt", SqlDbType.Decimal,9),
					new SqlParameter("@send_year", SqlDbType.VarChar,4),
					new SqlParameter("@send_date", SqlDbType.VarChar,10),
					new SqlParameter("@card_little", SqlDbType.VarChar,10),
					new SqlParameter("@send_flag_wx", SqlDbType.VarChar,2),
					new SqlParameter("@mess", SqlDbType.VarChar,5000)};
			// mess_type, send_flag, oper_date and card_id are assigned as they are, without the
			// null or empty check the other fields get.
			parameters[0].Value = model.mess_type;
			parameters[1].Value = model.send_flag;
			parameters[2].Value = model.oper_date;
			// string.IsNullOrEmpty sends both null and "" as SQL NULL, so an empty string is never
			// stored in these columns.
			if (string.IsNullOrEmpty(model.branch_no))
			{
				parameters[3].Value = DBNull.Value;
			}
			else
			{
				parameters[3].Value = model.branch_no;
			}
			parameters[4].Value = model.card_id;
			if (string.IsNullOrEmpty(model.card_type))
			{
				parameters[5].Value = DBNull.Value;
			}
			else
			{
				parameters[5].Value = model.card_type;
			}
			if (string.IsNullOrEmpty(model.to_card_type))
			{
				parameters[6].Value = DBNull.Value;
			}
			else
			{
				parameters[6].Value = model.to_card_type;
			}
			if (string.IsNullOrEmpty(model.father_card))
			{
				parameters[7].Value = DBNull.Value;
			}
			else
			{
				parameters[7].Value = model.father_card;
			}
			// The numeric fields are compared with null, so a missing amount is stored as NULL
			// rather than as zero.
			if (model.giv_acc_num==null)
			{
				parameters[8].Value = DBNull.Value;
			}
			else
			{
				parameters[8].Value = model.giv_acc_num;
			}
			if (string.IsNullOrEmpty(model.oper_type))
			{
				parameters[9].Value = DBNull.Value;
			}
			else
			{
				parameters[9].Value = model.oper_type;
			}
			if (model.change_amt==null)
			{
				parameters[10].Value = DBNull.Value;
			}
			else
			{
				parameters[10].Value = model.change_amt;
			}
			if (model.savelist_amt==null)
			{
				parameters[11].Value = DBNull.Value;
			}
			else
			{
				parameters[11].Value = model.savelist_amt;
			}
			if (string.IsNullOrEmpty(model.flow_no))
			{
				parameters[12].Value = DBNull.Value;
			}
			else
			{
				parameters[12].Value = model.flow_no;
			}
			if (string.IsNullOrEmpty(model.item_no))
			{
				parameters[13].Value = DBNull.Value;
			}
			else
			{
				parameters[13].Value = model.item_no;
			}
			if (model.acc_num==null)
			{
				parameters[14].Value = DBNull.Value;
			}
			else
			{
				parameters[14].Value = model.acc_num;
			}
			if (model.flow_amt==null)
			{
				parameters[15].Value = DBNull.Value;
			}
			else
			{
				parameters[15].Value = model.flow_amt;
			}
			if (string.IsNullOrEmpty(model.send_year))
			{
				parameters[16].Value = DBNull.Value;
			}
			else
			{
				parameters[16].Value = model.send_year;
			}
			if (string.IsNullOrEmpty(model.send_date))
			{
				parameters[17].Value = DBNull.Value;
			}
			else
			{
				parameters[17].Value = model.send_date;
			}
			if (string.IsNullOrEmpty(model.card_little))
			{
				parameters[18].Value = DBNull.Value;
			}
			else
			{
				parameters[18].Value = model.card_little;
			}
			if (string.IsNullOrEmpty(model.send_flag_wx))
			{
				parameters[19].Value = DBNull.Value;
			}
			else
			{
				parameters[19].Value = model.send_flag_wx;
			}
			if (string.IsNullOrEmpty(model.mess))
			{
				parameters[20].Value = DBNull.Value;
			}
			else
			{
				parameters[20].Value = model.mess;
			}

			// The batch result is read as an object; only a null result is mapped to 0.
			object obj = SqlHelper.ExecuteSql(strSql.ToString(),parameters);
			if (obj == null)
			{
				return 0;
			}
			else
			{
				// Convert.ToDecimal throws InvalidCastException if the result is DBNull.
				return Convert.ToDecimal(obj);
			}
		}
	
		/// <summary>
		/// 根据查询条件确定返回记录数
		/// </summary>
		public int CountBy(string where)
		{
			StringBuilder strSql=new StringBuilder();
			// The fixed 1=1 condition lets the caller pass a fragment that begins with "and", for
			// example " and send_flag='0'". An empty fragment counts every row.
			strSql.Append("select COUNT(1) from mess_t_vip_message where 1=1 ");
			strSql.Append(where);
			object obj = SqlHelper.GetSingle(strSql.ToString());
			if (obj == null)
			{
				return 0;
			}
			else
			{
				return Convert.ToInt32(obj);
			}
		}
		#endregion  基本方法
	}
}
