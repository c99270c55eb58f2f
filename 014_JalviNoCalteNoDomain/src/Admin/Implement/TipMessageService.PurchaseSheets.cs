/*
 * Counts approved purchase and ordering sheets for a branch and reports the earliest operation
 * date among them, formatted yyyy-MM-dd. GetPMSheetMaster filters t_pm_sheet_master by transaction
 * code, approval flag, the branch's four-character prefix and an optional list of granted
 * branches. GetDYSheetMaster counts the union of open DY sheets and open AP sheets for the
 * receiving branch. Both return the count, and set minDate to empty when nothing matches.
 */
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using System;
using System.Linq;

namespace JalviNo.CalteNo.Domain.Admin.Implement
{
    public partial class TipMessageService : ITipMessageService, IHomeSheetService
    {
        #region 采购入库/退货
        /// <summary>
        /// 采购入库/退货, 查询相关单据明细
        /// branch_no/branch_flag/oper_date
        /// </summary>
        private int GetPMSheetMaster(string transNO, string grantBranch, int approveFlag, string branchNo, out string minDate)
        {
            int total = 0;
            minDate = string.Empty;
            // approve_flag is compared as a string, so the int is converted once outside the
            // query.
            string approveStr = approveFlag.ToString();

            // The query stays deferred, so the Where calls below add to it until ToList runs it.
            var t_pm_sheet_master = _rep.t_pm_sheet_master
                                .Where(sm => sm.trans_no == transNO && sm.approve_flag == approveStr) //单据状态
                                .Select(sm => new
                                {
                                    sm.branch_no,
                                    sm.branch_flag,
                                    sm.oper_date
                                });

            // Branches are matched on the first four characters, e.g. a branch_no of "0101001"
            // matches branchNo "0101"; PI and RO sheets also match when branch_flag carries that
            // prefix.
            if (transNO == "PI" || transNO == "RO")
            {   //采购入库/退货需要增加查询当前分部
                t_pm_sheet_master = t_pm_sheet_master.Where(t => (t.branch_no.Substring(0, 4) == branchNo) || t.branch_flag.Substring(0, 4) == branchNo);//开单分部
            }
            else
            {
                t_pm_sheet_master = t_pm_sheet_master.Where(t => (t.branch_no.Substring(0, 4) == branchNo));//开单分部
            }

            if (!string.IsNullOrEmpty(grantBranch))
            {
                // A list such as "'0101','0102'" becomes ["0101","0102"], and a sheet must have
                // one of these as its branch_flag prefix; a null or empty grantBranch applies no
                // such filter.
                var grantBranchArr = grantBranch.Replace("'","").Split(',');
                t_pm_sheet_master = t_pm_sheet_master.Where(t => grantBranchArr.Contains(t.branch_flag.Substring(0, 4)));
            }

            var data = t_pm_sheet_master.ToList();
            total = data.Count();
            if (total > 0)
            {
                // If every matching oper_date is null, the minimum is null and minDate stays
                // empty.
                var res = data.Min(t => t.oper_date);
                minDate = res == null ? string.Empty : res.Value.ToString("yyyy-MM-dd");
            }

            return total;
        }

        #endregion

        #region 电子订货
        /// <summary>
        /// 电子订货, 查询相关单据明细
        /// sheet_no/oper_date
        /// </summary>
        private int GetDYSheetMaster(string branchNo, out string minDate)
        {
            int total = 0;
            minDate = string.Empty;
            //PM_DY
            var t_pm_sheet_master = _rep.t_pm_sheet_master
                                .Where(t => t.trans_no == "DY"
                                            && t.approve_flag == "1"
                                            && t.d_branch_no.Substring(0, 4) == branchNo
                                            && (t.order_status == null || t.order_status == "0"))
                                .Select(t => new
                                {
                                    t.sheet_no,
                                    t.oper_date
                                });
            //IM_AP
            var t_im_sheet_master = _rep.t_im_sheet_master
                                .Where(t => t.trans_no == "AP"
                                            && t.approve_flag == "1"
                                            && t.d_branch_no.Substring(0, 4) == branchNo
                                            && (t.order_status == null || t.order_status == "0"))
                                .Select(t => new
                                {
                                    t.sheet_no,
                                    t.oper_date
                                });
            //PM_DY union IM_AP
            var pm_sheet_master = t_pm_sheet_master.Union(t_im_sheet_master).Select(t => t);

            var data =  pm_sheet_master.ToList();
            total = data.Count();
            if (total > 0)
            {
                var res = data.Min(t => t.oper_date);
                minDate = res == null ? string.Empty : res.Value.ToString("yyyy-MM-dd");
            }

            return total;
        }
        #endregion

    }
}
