/*
 * Computes two totals from repository tables: a signed count of sale records in a date range, and
 * the money still owed on payment flows. A branch code is matched against the first four
 * characters of each row's branch_no, and an empty code or "ALL" means every branch. Filters build
 * up as queries, and the final sums run in memory.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.PublicComponent;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Domain.Admin.Implement
{
    public partial class TipMessageService : ITipMessageService, IHomeSheetService
    {
        #region 私有方法

        /// <summary>
        /// 时间段内总销量
        /// </summary>
        private int GetSaleCount(DateTime beginDate, DateTime endDate, string branchNo)
        {
            // Only approved sheets of type RI or SO whose oper_date falls inside the inclusive
            // range are taken.
            var sale = _rep.t_wm_sheet_master.Where(t => (t.approve_flag == "1"
                                                     && (t.trans_no == "RI" || t.trans_no == "SO")
                                                     && t.oper_date >= beginDate && t.oper_date <= endDate));

            var retail = _rep.t_rm_saleflow.Where(t => (t.oper_date >= beginDate && t.oper_date <= endDate));

            if (!string.IsNullOrEmpty(branchNo) && branchNo != "ALL")
            {
                sale = sale.Where(t => t.branch_no.Substring(0, 4) == branchNo);

                retail = retail.Where(t => t.branch_no.Substring(0, 4) == branchNo);
            }

            // Each RI sheet counts as -1 and each SO sheet as +1, so 3 SO, 1 RI and 5 retail flow
            // rows give 3 - 1 + 5 = 7. Records are counted, not item quantities.
            var retails = sale.Select(t => new { Count = t.trans_no == "RI" ? -1 : 1 }).ToList();

            //销售出库单累计数量
            var sumCount = retails.ToList().Sum(t => t.Count) + retail.Count();

            return sumCount;
        }

        /// <summary>
        /// 客户应收款
        /// </summary>
        private decimal GetOweMoney(string branchNo)
        {
            // A row stays only if should_amt minus already_amt and already_amt2, with nulls read
            // as 0, is nonzero; for example, 100 - (60 + 40) = 0 drops the row.
            var client = _rep.t_fm_recpay_flow.Where(t => ((t.should_amt.HasValue ? t.should_amt : 0) - ((t.already_amt.HasValue ? t.already_amt : 0) + (t.already_amt2.HasValue ? t.already_amt2 : 0)) != 0));

            var other = _rep.t_fm_internal_flow.Where(t => ((t.should_amt.HasValue ? t.should_amt : 0) - (t.already_amt.HasValue ? t.already_amt : 0)) != 0);

            var transNoArr = new string[] { "PB", "FG", "RO", "PI", "DX", "LY" };

            // Rows whose trans_no is one of the listed codes are left out of the receivable total.
            client = client.Where(t => !transNoArr.Contains(t.trans_no));

            if (!string.IsNullOrEmpty(branchNo) && branchNo != "ALL")
            {
                client = client.Where(t => t.branch_no.Substring(0, 4) == branchNo);
            }

            var clientOweMoney = client.ToList().Sum(t => (t.should_amt.HasValue ? t.should_amt : 0) - ((t.already_amt.HasValue ? t.already_amt : 0) + (t.already_amt2.HasValue ? t.already_amt2 : 0)));

            var otherOweMoney = other.ToList().Sum(t => (t.should_amt.HasValue ? t.should_amt : 0) - (t.already_amt.HasValue ? t.already_amt : 0));

            // A null sum counts as 0, so a plain decimal is returned.
            return (clientOweMoney.HasValue ? clientOweMoney.Value : 0) + (otherOweMoney.HasValue ? otherOweMoney.Value : 0);
        }
        #endregion
    }
}
