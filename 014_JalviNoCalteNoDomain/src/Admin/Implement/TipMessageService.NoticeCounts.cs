/*
 * Private helpers of the partial TipMessageService that produce home-page reminder counts:
 * internal fund flows whose due and paid amounts differ, pending messages, barcode stock near
 * expiry, and customers whose purchased goods run out within a given number of days. All of them
 * read through the shared _rep context. The first two also return, through an out parameter, the
 * earliest operation date as yyyy-MM-dd, or an empty string when there are no rows. The branch
 * filters take a comma-separated list with single quotes stripped and match it against the first
 * four characters of a branch number.
 */
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace JalviNo.CalteNo.Domain.Admin.Implement
{
    public partial class TipMessageService : ITipMessageService, IHomeSheetService
    {
        #region 获取归属方未核算的资金流水数，返回归属方的最早的归属方的最早日期。
        private int GetBranchFunds(string grantBranch, out string minDate)
        {
            int resultCount = 0;
            minDate = string.Empty;
            // The join keeps only flows whose supcust_no is a known branch. A flow is counted when
            // should_amt differs from already_amt and oper_date is set and not in the future.
            var queryData = from iff in _rep.t_fm_internal_flow
                            join bi in _rep.t_bd_branch_info on iff.supcust_no equals bi.branch_no
                            where iff.should_amt != iff.already_amt && iff.oper_date != null && iff.oper_date <= DateTime.Now
                            select new { iff.supcust_no, iff.oper_date };
            if (!string.IsNullOrEmpty(grantBranch))
            {
                // Stripping quotes turns input like '0001','0002' into 0001 and 0002, each
                // compared with the first four characters of supcust_no.
                string[] grantBranchArr = grantBranch.Replace("'", "").Split(',');
                queryData = queryData.Where(t => grantBranchArr.Contains(t.supcust_no.Substring(0, 4)));
            }
            // The rows are loaded once so that the count and the earliest date come from the same
            // set.
            var dataList = queryData.ToList();
            resultCount = dataList.Count();
            if (resultCount > 0)
            {
                var tempMinDate = dataList.Min(t => t.oper_date);
                minDate = !tempMinDate.HasValue ? string.Empty : tempMinDate.Value.ToString("yyyy-MM-dd");
            }
            return resultCount;
        }
        #endregion

        #region 统计待发送信息
        private int GetNoSendMsg(string grantBranch, out string minDate)
        {
            int resultCount = 0;
            minDate = string.Empty;
            // Only rows with region "0" are counted. The earliest of their oper_date values
            // becomes minDate.
            var data = _rep.t_ms_mess_flow.Where(t => t.region == "0").ToList();
            resultCount = data.Count();
            if (resultCount > 0)
            {
                var tempDate = data.Min(t => t.oper_date);
                minDate = !tempDate.HasValue ? string.Empty : tempDate.Value.ToString("yyyy-MM-dd");
            }
            return resultCount;
        }
        #endregion

        #region 获取有效期临近指定天数的库存条码（即商品有效期在指定天数内的剩余库存）
        private int GetValidStock(string branch, int countDay)
        {
            // The cutoff keeps the current time of day, so countDay 30 means 30 days from now.
            // There is no lower bound, so stock that has already expired is counted too. An empty
            // branch turns off the prefix filter.
            var expireDay = DateTime.Now.AddDays(countDay);
            var re = from t in _rep.t_im_barcode_stock
                     where t.stock_qty != null && t.stock_qty > 0 && t.valid_date < expireDay
                           && (string.IsNullOrEmpty(branch) || t.branch_no.StartsWith(branch))
                     select t;
            return re.Count();
        }
        #endregion

        #region 首页商品使用期满提醒
        /// <summary>
        /// 获取顾客指定天数后商品使用期满的情况
        /// </summary>
        /// <param name="tsDays"></param>
        /// <param name="grantBranch"></param>
        /// <returns></returns>
        private int GetGoodsUseDaysCount(string tsDays, string grantBranch)
        {
            // The innermost query finds each card's latest sale time per four-character branch for
            // sell_way A or C. The middle query selects the flows at that time. The outer query
            // sums quantities per item and adds sale_qnty*used_days days to the sale date, so 2
            // units with used_days 15 give a lastUseDate 30 days after the sale. Item rows are
            // counted when lastUseDate falls from today to @tsDays days ahead.
            string sql = @"select isnull(COUNT(a.card_no),0)
                            from
                            (
	                            select d.card_no,d.vip_name,d.mobile,a.item_no,c.item_name,b.oper_date,e.branch_name,e.branch_no,
	                            SUM(a.sale_qnty) as sale_qnty,convert(varchar(10),DATEADD(dd,SUM(a.sale_qnty*c.used_days),b.oper_date),121) as lastUseDate
	                            from t_rm_saleflow a 
	                            inner join 
	                            (
		                            select distinct a.flow_no,a.card_id,b.branch_no,CONVERT(varchar(10),a.oper_date,121) as oper_date
		                            from t_rm_saleflow a 
		                            inner join 
		                            (
			                            select MAX(a.oper_date) as oper_date,a.card_id,c.branch_no
			                            from t_rm_saleflow a 
			                            inner join t_rm_vip_info b on a.card_id=b.card_id
			                            inner join t_bd_branch_info c on left(a.branch_no,4)=c.branch_no
			                            where a.sell_way in ('A','C')
			                            group by a.card_id,c.branch_no
		                            ) b on a.oper_date=b.oper_date and a.card_id=b.card_id and left(a.branch_no,4)=b.branch_no
	                            )b on a.flow_no=b.flow_no
	                            inner join t_bd_item_info c on a.item_no=c.item_no and ISNULL(c.used_days,0)>0
	                            inner join t_rm_vip_info d on a.card_id=d.card_id
	                            inner join t_bd_branch_info e on b.branch_no=e.branch_no
	                            group by  d.card_no,d.vip_name,d.mobile,a.item_no,c.item_name,b.oper_date,e.branch_name,e.branch_no,b.oper_date
                            ) a 
                            inner join t_bd_branch_info b on a.branch_no=b.branch_no
                            where DATEDIFF(dd,GETDATE(),a.lastUseDate)>=0 and DATEDIFF(dd,GETDATE(),a.lastUseDate)<=@tsDays ";
            // A null tsDays is sent as an empty string.
            var parameters = new List<object> { new SqlParameter("@tsDays", (object)tsDays ?? string.Empty) };
            if (!string.IsNullOrEmpty(grantBranch))
            {
                string[] grantBranchArr = grantBranch.Replace("'", "").Split(',');
                var branchParamNames = new List<string>();
                for (int i = 0; i < grantBranchArr.Length; i++)
                {
                    // Each branch gets its own parameter, @branch0, @branch1 and so on, so only
                    // parameter names are joined into the SQL text.
                    string paramName = "@branch" + i;
                    branchParamNames.Add(paramName);
                    parameters.Add(new SqlParameter(paramName, grantBranchArr[i].Trim()));
                }
                // The clause is appended after the WHERE, so it adds to it with AND. B is the
                // outer branch join.
                sql += " AND  left(B.branch_no,4) IN(" + string.Join(",", branchParamNames) + ") ";
            }

            // COUNT yields exactly one row, and [0] takes its value.
            int useDaysNum = _rep.Database.SqlQuery<int>(sql, parameters.ToArray()).ToList()[0];
            return useDaysNum;
        }
        #endregion

        #region 首页扫描签单升级

        /// <summary>
        /// 获取今日签单自动升级人数
        /// </summary>
        private int GetTodayVipAutoUpgradeNums(string grantBranch)
        {
            return 0;
        }
        #endregion
    }
}
