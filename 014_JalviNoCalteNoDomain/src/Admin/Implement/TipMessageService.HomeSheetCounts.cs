/*
 * Counts documents in a given approval state from four tables (price flow masters, plan masters
 * with their branches, charge masters and recpay gx masters) and reports the earliest operation
 * date of each set. Each private method filters by approval flag, and by transaction number except
 * for plans. It can then narrow the rows to a branch list, load the matches into memory, and
 * return the count while passing the minimum oper_date back as a yyyy-MM-dd string through an out
 * parameter. The methods share only the _rep repository and do not depend on each other, so they
 * can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Infrastructure;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Common;
using System.Dynamic;

namespace JalviNo.CalteNo.Domain.Admin.Implement
{
    public partial class TipMessageService:ITipMessageService, IHomeSheetService
    {
        #region IHomeSheetService 成员
        /// <summary>
        /// 获取调价单的数量
        /// </summary>
        private int GetPriceSheetMaster(string transNO, string grantBranch, int approveFlag, out string minDate)
        {
            // minDate is set before any query runs, so the caller gets an empty string whenever no
            // row matches.
            int rowCount = 0;
            minDate = string.Empty;

            // approve_flag is stored as text, so the integer is compared by its string form: an
            // approveFlag of 1 matches rows whose flag is "1".
            string approveStr = approveFlag.ToString();

            var query = from t in _rep.t_pc_price_flow_master
                        where t.trans_no == transNO && t.approve_flag == approveStr
                        select t;
            if (!string.IsNullOrEmpty(grantBranch))
            {
                // Single quotes are stripped before splitting, so "'0001','0002'" becomes
                // ["0001","0002"]. A row is kept only when the first four characters of
                // branch_flag equal one of these entries.
                string[] grantBranchArr = grantBranch.Replace("'", "").Split(',');
                query = from t in query
                        where grantBranchArr.Contains(t.branch_flag.Substring(0, 4))//分配到该分店的数据
                        select t;
            }

            // Materializing once lets both the count and the minimum date run in memory over the
            // same rows.
            List<t_pc_price_flow_master> tempList = query.ToList();

            rowCount = tempList.Count();
            //统计时间最少的一张单
            if (rowCount > 0)
            {
                // Min over a nullable date skips null values and returns null only when every
                // oper_date is null, which leaves minDate empty.
                DateTime? dt = tempList.Min(t => t.oper_date);//取得时间最小的一个
                minDate = (dt == null) ? string.Empty : dt.Value.ToString("yyyy-MM-dd");
            }
            return rowCount;
        }

        /// <summary>
        /// 统计计划单的条数
        /// </summary>
        /// <param name="minDate">查询出来的最小的时间</param>
        private int GetPlanMaster(string grantBranch, int approveFlag, out string minDate)
        {
            int rowCount = 0;
            minDate = string.Empty;

            string approveStr = approveFlag.ToString();
            // The join yields one row per plan and branch pair, so a plan assigned to three
            // branches adds 3 to the count unless the branch filter removes some of them.
            var query = from pm in _rep.t_rm_plan_master
                        join pb in _rep.t_rm_plan_branch on pm.plan_no equals pb.plan_no
                        where pm.approve_flag == approveStr
                        select new
                        {
                            plan_no = pm.plan_no,
                            oper_date = pm.oper_date,
                            branch_no = pb.branch_no
                        };

            if (!string.IsNullOrEmpty(grantBranch))
            {
                // The same quote stripping and four-character prefix match as for price sheets is
                // applied, here to the plan's branch_no.
                string[] grantBranchArr = grantBranch.Replace("'", "").Split(',');
                query = from t in query
                        where grantBranchArr.Contains(t.branch_no.Substring(0, 4))//分配到该分店的数据
                        select t;
            }

            var tempList = query.ToList();

            rowCount = tempList.Count();
            //统计时间最少的一张单
            if (rowCount > 0)
            {
                DateTime? dt = tempList.Min(t => t.oper_date);//取得时间最小的一个
                minDate = (dt == null) ? string.Empty : dt.Value.ToString("yyyy-MM-dd");
            }
            return rowCount;
        }

        /// <summary>
        /// 统计出收款单的数量
        /// </summary>
        /// <param name="minDate">查询出来的最小的时间</param>
        private int GetChargeMaster(string transNO, string grantBranch, int approveFlag, out string minDate)
        {
            int rowCount = 0;
            minDate = string.Empty;

            string approveStr = approveFlag.ToString();

            // Charge masters follow the price sheet pattern, but the branch filter uses branch_no
            // instead of branch_flag.
            var query = from t in _rep.t_fm_charge_master
                        where t.trans_no == transNO && t.approve_flag == approveStr
                        select t;
            if (!string.IsNullOrEmpty(grantBranch))
            {
                string[] grantBranchArr = grantBranch.Replace("'", "").Split(',');
                query = from t in query
                        where grantBranchArr.Contains(t.branch_no.Substring(0, 4))//分配到该分店的数据
                        select t;
            }

            List<t_fm_charge_master> tempList = query.ToList();

            rowCount = tempList.Count();
            //统计时间最少的一张单
            if (rowCount > 0)
            {
                DateTime? dt = tempList.Min(t => t.oper_date);//取得时间最小的一个
                minDate = (dt == null) ? string.Empty : dt.Value.ToString("yyyy-MM-dd");
            }
            return rowCount;
        }

        /// <summary>
        /// 获取协议单的数量
        /// </summary>
        private int GetRecpayGxMaster(string transNO, string grantBranch, int approveFlag, out string minDate)
        {
            int rowCount = 0;
            minDate = string.Empty;

            string approveStr = approveFlag.ToString();

            // Recpay gx masters use the same transaction number, approval flag and branch_no
            // filtering as charge masters.
            var query = from t in _rep.t_fm_recpay_gx_master
                        where t.trans_no == transNO && t.approve_flag == approveStr
                        select t;
            if (!string.IsNullOrEmpty(grantBranch))
            {
                string[] grantBranchArr = grantBranch.Replace("'", "").Split(',');
                query = from t in query
                        where grantBranchArr.Contains(t.branch_no.Substring(0, 4))//分配到该分店的数据
                        select t;
            }

            List<t_fm_recpay_gx_master> tempList = query.ToList();

            rowCount = tempList.Count();
            //统计时间最少的一张单
            if (rowCount > 0)
            {
                DateTime? dt = tempList.Min(t => t.oper_date);//取得时间最小的一个
                // The date keeps only the day, so two documents on the same day but at different
                // times give the same minDate.
                minDate = (dt == null) ? string.Empty : dt.Value.ToString("yyyy-MM-dd");
            }
            return rowCount;
        }
        #endregion
    }
}
