/*
 * Finds prepaid member records whose valid date lies within the coming number of days, joined with
 * their plan name and the member's card, branch, mobile, name and openid.
 * FindStoredExpireByWarnDay formats the day count into SQL text, runs it through SqlHelper and
 * returns the table; each of the four where branches pairs a stored_flag and begin_flag
 * combination with its own count checks.
 */
using System.Text;
using System.Data;
using System.Data.SqlClient;

namespace EVMETOR.AutoMess.DAL
{
    public class VipStoredDAL
    {
        /// <summary>
        /// 通过关键键查找即将过期的会员预付费
        /// </summary>
        /// <param name="day">过期天数</param>
        /// <returns></returns>
        public DataTable FindStoredExpireByWarnDay(int day)
        {
            DataTable dt = new DataTable();
            ModSqlExecute msql = new ModSqlExecute();
            // No parameters are passed because the day count is already formatted into the SQL
            // text.
            dt = SqlHelper.GetData(CreateStoredExpireByWarnDaySql(day), new SqlParameter[0]);
            return dt;
        }

        #region 生成sql
        private string CreateStoredExpireByWarnDaySql(int day)
        {
            StringBuilder sb = new StringBuilder();
            // Every {0} becomes the day count, so with day=7 a valid_date three days ahead matches
            // (now+7 is later and now is not past it), while one from yesterday fails
            // GETDATE()<=valid_date.
            sb.AppendFormat(@"select 
s.sheet_no as StoredSheetNo,v.card_id AS VipCardId,v.branch_no AS VipBranchNo, r.server_name AS StoredPlanName,s.valid_date AS ExpireDate,v.mobile AS VipMobbile,v.vip_name AS VipFullName,v.openid AS VipOpenId
from t_rm_vip_stored s
left join t_rm_vip_storedinfo r with(nolock) on s.server_no=r.server_no
left join t_rm_vip_info v with(nolock) on s.card_id=v.card_id
where 
	(r.stored_flag='0' and r.begin_flag='0' and s.ret_num>0 and DATEADD(DD,{0},GETDATE())>s.valid_date and GETDATE()<=s.valid_date) 
	or (r.stored_flag='0' and r.begin_flag='1' and s.tot_num>s.ret_num and s.ret_num>0 and DATEADD(DD,{0},GETDATE())>s.valid_date and GETDATE()<=s.valid_date) 
	or (r.stored_flag<>'0' and r.begin_flag='0' and DATEADD(DD,{0},GETDATE())>s.valid_date and GETDATE()<=s.valid_date)
	or (r.stored_flag<>'0' and r.begin_flag='1' and ret_num<=-1 and DATEADD(DD,{0},GETDATE())>s.valid_date and GETDATE()<=s.valid_date)", day);
            return sb.ToString(); ;

        }

        #endregion
    }
}
