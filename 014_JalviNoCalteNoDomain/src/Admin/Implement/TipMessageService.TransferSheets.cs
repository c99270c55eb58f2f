/*
 * Counts rows of t_im_sheet_master for a transaction number under branch and approval filters, and
 * returns through an out parameter the earliest oper_date as "yyyy-MM-dd". Both private methods
 * query the same _rep set, project only the columns they filter on, run the query once, then take
 * the count and the minimum date from the loaded list. minDate stays empty when nothing matches.
 */
using JalviNo.CalteNo.Domain.Admin.Contract;
using System;
using System.Linq;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.Domain.Admin.Implement
{
    /// <summary>
    /// 提示信息服务
    /// </summary>
    public partial class TipMessageService : ITipMessageService, IHomeSheetService
    {
        /// <summary>
        /// 获取公司配货单
        /// </summary>
        /// <param name="transNO">单号</param>
        /// <param name="approveFlag">审批标记</param>
        /// <param name="branchNo">机构号</param>
        /// <param name="minDate">最早的业务日期</param>
        /// <returns>记录数</returns>
        private int GetIMSheetMaster(string transNO, int approveFlag, string branchNo, out string minDate)
        {
            int result = 0;
            minDate = string.Empty;
            // approve_flag is compared as a string, so an approveFlag of 1 becomes "1".
            var approveStr = approveFlag.ToString();

            var tmp = _rep.t_im_sheet_master.Where(t => t.trans_no == transNO && t.approve_flag == approveStr)
                .Select(t => new { branch_flag = t.branch_flag, approve_flag = t.approve_flag, oper_date = t.oper_date });

            if (!string.IsNullOrEmpty(branchNo))
            {
                // With "0000", rows whose branch_flag is exactly "0000" are kept, as are rows with
                // any four-character branch_flag whose approve_flag is "1".
                if (branchNo == "0000")
                {
                    tmp = tmp.Where(t => t.branch_flag == branchNo ||
                        (t.branch_flag != branchNo && t.approve_flag == "1" && t.branch_flag.Length == 4));
                }
                else
                    tmp = tmp.Where(t => t.branch_flag == branchNo);
            }
            // The query runs here, so the count and the minimum below work on the loaded rows
            // without a second round trip.
            var datas = tmp.ToList();

            result = datas.Count();
            if (result > 0)
            {
                // Min over a nullable date skips nulls, so if every matching oper_date is null the
                // result is null and minDate stays empty.
                DateTime? oper_date = datas.Min(t => t.oper_date);
                minDate = oper_date == null ? string.Empty : oper_date.Value.ToString("yyyy-MM-dd");
            }
            return result;
        }

        /// <summary>
        /// 获取公司整车调拨单
        /// </summary>
        /// <param name="transNO">单号</param>
        /// <param name="grantBranch">调出机构</param>
        /// <param name="isArea">是否是区域公司</param>
        /// <param name="appr">审批标记</param>
        /// <param name="minDate">最早的业务日期</param>
        /// <returns>记录数</returns>
        private int GetIMAppSheetMaster(string transNO, string grantBranch, bool isArea, string appr, out string minDate)
        {
            int result = 0;
            minDate = string.Empty;
            // Only approved rows (approve_flag "1") whose order_status is null or "1" are counted.
            var tmp = _rep.t_im_sheet_master.Where(t => t.trans_no == transNO && t.approve_flag == "1" && (t.order_status == null || t.order_status == "1"))
                .Select(t => new { area_appr_flag = t.area_appr_flag, branch_flag = t.branch_flag, other_appr_flag = t.other_appr_flag, oper_date = t.oper_date });

            // When appr is not "1", no further filter is added and every approved row for the
            // number counts.
            if (isArea && appr == "1")
            {
                tmp = tmp.Where(t => t.area_appr_flag == "0" || string.IsNullOrEmpty(t.area_appr_flag));
                if (!string.IsNullOrEmpty(grantBranch))
                {
                    // Quotes are stripped before splitting, so "'0101','0102'" gives
                    // ["0101","0102"]. These are matched against the first four characters of
                    // branch_flag.
                    var grantBranchArr = grantBranch.Replace("'", "").Split(',');
                    tmp = tmp.Where(t => grantBranchArr.Contains(t.branch_flag.Substring(0, 4)));
                }
            }
            else if (appr == "1")
            {
                // A row counts when other_appr_flag is null, empty or "0".
                tmp = tmp.Where(t => t.other_appr_flag == null || t.other_appr_flag == "0" || string.IsNullOrEmpty(t.other_appr_flag));
            }
            var datas = tmp.ToList();

            result = datas.Count();
            if (result > 0)
            {
                DateTime? oper_date = datas.Min(t => t.oper_date);
                minDate = oper_date == null ? string.Empty : oper_date.Value.ToString("yyyy-MM-dd");
            }

            return result;
        }
    }
}
