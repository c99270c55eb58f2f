/*
 * Computes the counts behind the home-page reminder messages. Most methods build one LINQ query
 * over the repository, narrow it to the operator's granted branches with InGrantBranch, and hand
 * it to CountAndMinDate, which returns how many sheets or flows match and the earliest date among
 * them. The rest count directly. The member-birthday helpers decide in memory whether a member's
 * solar or lunar birthday falls in a reminder period, including periods that run across the new
 * year.
 */
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace JalviNo.CalteNo.Domain.Admin.Implement
{
    /// <summary>
    /// 提示消息: the counts and checks the other pieces call, in the way of NoticeCounts, PurchaseSheets and HomeSheetCounts
    /// </summary>
    public partial class TipMessageService : ITipMessageService, IHomeSheetService
    {
        #region 批发单据
        /// <summary>
        /// 批发单据(SS/SO/RI), 查询相关单据, 返回单据数和最早日期
        /// </summary>
        private int GetWMSheetMaster(string transNO, string grantBranch, int approveFlag, string branchNo, out string minDate)
        {
            string approveStr = approveFlag.ToString();
            var query = _rep.t_wm_sheet_master
                .Where(sm => sm.trans_no == transNO && sm.approve_flag == approveStr && sm.branch_no.Substring(0, 4) == branchNo)
                .Select(sm => new { sm.branch_flag, sm.oper_date });
            // Two branch filters apply: the first four characters of the sheet's branch_no must
            // equal branchNo, and the prefix of its branch_flag must be among the granted
            // branches.
            return CountAndMinDate(InGrantBranch(query, grantBranch, arr => t => arr.Contains(t.branch_flag.Substring(0, 4))), t => t.oper_date, out minDate);
        }
        #endregion

        #region 结算单据
        /// <summary>
        /// 收付款结算单(RP/ZP), 返回单据数和最早日期
        /// </summary>
        private int GetRecpayMaster(string transNO, string grantBranch, int approveFlag, out string minDate)
        {
            string approveStr = approveFlag.ToString();
            var query = _rep.t_fm_recpay_master.Where(t => t.trans_no == transNO && t.approve_flag == approveStr)
                .Select(t => new { t.branch_flag, t.oper_date });
            return CountAndMinDate(InGrantBranch(query, grantBranch, arr => t => arr.Contains(t.branch_flag.Substring(0, 4))), t => t.oper_date, out minDate);
        }

        /// <summary>
        /// 联营/代销结算单(DX/LY), 返回单据数和最早日期
        /// </summary>
        private int GetRecpayLYMaster(string transNO, string grantBranch, int approveFlag, out string minDate)
        {
            string approveStr = approveFlag.ToString();
            var query = _rep.t_fm_recpay_ly_master.Where(t => t.trans_no == transNO && t.approve_flag == approveStr)
                .Select(t => new { t.branch_no, t.oper_date });
            // Joint and consignment sheets are filtered on branch_no rather than branch_flag.
            return CountAndMinDate(InGrantBranch(query, grantBranch, arr => t => arr.Contains(t.branch_no.Substring(0, 4))), t => t.oper_date, out minDate);
        }
        #endregion

        #region 销售统计
        /// <summary>
        /// 销售金额: 批发 + 零售 - 零售退货 (t_da_jxc_daysum), 机构号前缀匹配
        /// </summary>
        private void GetSaleJxcData(DateTime beginDate, DateTime endDate, string branchNo, ref SaleStatistic result)
        {
            string b = beginDate.ToString("yyyy-MM-dd");
            string e = endDate.ToString("yyyy-MM-dd");
            // Dates are stored as text, so the range compares strings; yyyy-MM-dd text sorts in
            // the same order as the dates it names, and both ends are included.
            var query = _rep.t_da_jxc_daysum.Where(t => string.Compare(t.oper_date, b) >= 0 && string.Compare(t.oper_date, e) <= 0);
            if (!string.IsNullOrEmpty(branchNo))
            {
                // A prefix match: branch 00 covers 0001 and 0002, while an empty branchNo keeps
                // every branch.
                query = query.Where(t => t.branch_no.StartsWith(branchNo));
            }
            var list = query.Select(t => new { t.so_amt, t.pos_amt, t.pos_ret_amt }).ToList();
            // Summed in memory with nulls as zero, e.g. wholesale 100, retail 50 and returns 20
            // give 130.
            result.SaleAmt = list.Sum(t => (t.so_amt ?? 0) + (t.pos_amt ?? 0) - (t.pos_ret_amt ?? 0));
        }
        #endregion

        #region 首页提醒
        /// <summary>
        /// 待审核的新品申请数
        /// </summary>
        private int GetAppItemCount()
        {
            // Every application whose approve_flag is not 1 counts as waiting.
            return _rep.t_bd_appitem_info.Count(t => t.approve_flag != "1");
        }

        /// <summary>
        /// 直调收货提醒: 已审核、调入本机构、尚未收货的直调单数
        /// </summary>
        private int GetDirectBranchCount(string transNO, int approveFlag, string branchNo)
        {
            string approveStr = approveFlag.ToString();
            // in_flag 1 marks a sheet already received, so it drops out; the receiving branch
            // matches by prefix.
            return _rep.t_im_sheet_master.Count(t => t.trans_no == transNO && t.approve_flag == approveStr
                && t.d_branch_no.StartsWith(branchNo) && t.in_flag != "1");
        }

        /// <summary>
        /// 异常库存商品: 库存为负的商品数, 按机构和类别/品牌权限过滤 (dataGrant "0" 类别, "1" 品牌, "ALL" 全部)
        /// </summary>
        private int GetErrorWarningNum(string grantBranch, string dataGrant, string brandValue, string classValue)
        {
            var query = from s in _rep.t_im_branch_stock
                        join i in _rep.t_bd_item_info on s.item_no equals i.item_no
                        where s.stock_qty < 0
                        select new { s.branch_no, i.item_clsno, i.item_brand };
            query = InGrantBranch(query, grantBranch, arr => t => arr.Contains(t.branch_no.Substring(0, 4)));
            if (dataGrant == "0" && !string.IsNullOrEmpty(classValue))
            {
                // Quotes are stripped from lists such as '01','02'. A class matches by prefix, so
                // 01 covers 0105, while a brand must match exactly; any other dataGrant, such as
                // ALL, applies no item filter.
                var classArr = classValue.Replace("'", "").Split(',');
                query = query.Where(t => classArr.Any(c => t.item_clsno.StartsWith(c)));
            }
            else if (dataGrant == "1" && !string.IsNullOrEmpty(brandValue))
            {
                var brandArr = brandValue.Replace("'", "").Split(',');
                query = query.Where(t => brandArr.Contains(t.item_brand));
            }
            return query.Count();
        }

        /// <summary>
        /// 到期采购订单: 已审核、未完成、有效期已到的采购订单数
        /// </summary>
        private int GetLastDateOrder(string grantBranch)
        {
            // Using the start of tomorrow as the bound means any valid_date up to the end of today
            // counts as due.
            var today = DateTime.Today.AddDays(1);
            var query = _rep.t_pm_sheet_master.Where(t => t.trans_no == "PO" && t.approve_flag == "1" && t.order_status != "1"
                && t.valid_date != null && t.valid_date < today);
            return InGrantBranch(query, grantBranch, arr => t => arr.Contains(t.branch_no.Substring(0, 4))).Count();
        }

        /// <summary>
        /// 促销到期: 已审核、7天内结束的促销方案数
        /// </summary>
        private int GetLastDatePromotion(string grantBranch)
        {
            var today = DateTime.Today;
            var end = today.AddDays(7);
            // A seven-day window that includes today: plans ending from today through the sixth
            // day after it.
            var query = _rep.t_rm_plan_master.Where(t => t.approve_flag == "1" && t.end_date >= today && t.end_date < end);
            return InGrantBranch(query, grantBranch, arr => t => arr.Contains(t.oper_branch.Substring(0, 4))).Count();
        }

        /// <summary>
        /// 今日客户应收账款: 到期未结清的客户往来流水数, 返回最早日期
        /// </summary>
        private int GetCusFunds(string grantBranch, out string minDate)
        {
            return GetDueFunds("C", grantBranch, out minDate);
        }

        /// <summary>
        /// 今日供应商应付账款: 到期未结清的供应商往来流水数, 返回最早日期
        /// </summary>
        private int GetSupplierFunds(string grantBranch, out string minDate)
        {
            return GetDueFunds("S", grantBranch, out minDate);
        }

        private int GetDueFunds(string supcustFlag, string grantBranch, out string minDate)
        {
            // pay_date before tomorrow means due today or earlier; a flow is open while should_amt
            // differs from the sum of both already amounts, with nulls as zero, e.g. 100 against
            // 60 plus 40 is settled.
            var today = DateTime.Today.AddDays(1);
            var query = from f in _rep.t_fm_recpay_flow
                        join s in _rep.t_bd_supcust_info on f.supcust_no equals s.supcust_no
                        where s.supcust_flag == supcustFlag && f.pay_date != null && f.pay_date < today
                            && (f.should_amt ?? 0) != (f.already_amt ?? 0) + (f.already_amt2 ?? 0)
                        select new { f.branch_no, f.pay_date };
            return CountAndMinDate(InGrantBranch(query, grantBranch, arr => t => arr.Contains(t.branch_no.Substring(0, 4))), t => t.pay_date, out minDate);
        }

        /// <summary>
        /// 机构权限: grantBranch 为空时不过滤, 否则只留 inBranches(机构号数组) 成立的行
        /// </summary>
        private static IQueryable<T> InGrantBranch<T>(IQueryable<T> query, string grantBranch, Func<string[], Expression<Func<T, bool>>> inBranches)
        {
            // e.g. '0001','0002' becomes 0001 and 0002, which inBranches turns into the Where
            // condition on the row's branch field.
            return string.IsNullOrEmpty(grantBranch) ? query : query.Where(inBranches(grantBranch.Replace("'", "").Split(',')));
        }

        /// <summary>
        /// 单据数, 及最早日期 (yyyy-MM-dd, 没有时为空)
        /// </summary>
        private static int CountAndMinDate<T>(IQueryable<T> query, Func<T, DateTime?> date, out string minDate)
        {
            minDate = string.Empty;
            // The rows are loaded so the date selector can run in memory; Min skips null dates and
            // gives null when all dates are null, which becomes an empty string, while those rows
            // still count.
            var data = query.ToList();
            if (data.Count > 0)
            {
                var res = data.Min(date);
                minDate = res == null ? string.Empty : res.Value.ToString("yyyy-MM-dd");
            }
            return data.Count;
        }
        #endregion

        #region 会员生日
        /// <summary>
        /// 会员等级是否在列表中 (typeids 形如 "'01','02'")
        /// </summary>
        private static bool IsVipInTypes(t_rm_vip_info vip, string typeids)
        {
            var types = typeids.Replace("'", "").Split(',');
            // card_type is trimmed and compared exactly with the quote-stripped entries, e.g.
            // '01','02' matches card type 01; a null card type never matches.
            return vip.card_type != null && types.Contains(vip.card_type.Trim());
        }

        /// <summary>
        /// 公历生日是否在提醒期间内 (期间跨年时分成年底和年初两段)
        /// </summary>
        private static bool IsBirthdayInThisPeriod(t_rm_vip_info vip, DateTime bgDate, DateTime edDate, DateTime begingOfThisYear, DateTime endOfLastYear)
        {
            // bth_flag 1 marks a lunar birthday, which this solar check leaves to
            // IsBirthdayInLastPeriod; members without a birthday are skipped.
            if (vip.bth_flag == "1" || vip.birthday == null)
                return false;
            return IsInPeriod(vip.birthday.Value, bgDate, edDate, begingOfThisYear);
        }

        /// <summary>
        /// 农历生日是否在农历提醒期间内
        /// </summary>
        private static bool IsBirthdayInLastPeriod(t_rm_vip_info vip, DateTime bgDate, DateTime edDate, DateTime begingOfThisYear, DateTime endOfLastYear)
        {
            // The mirror of the solar check: only members with bth_flag 1 and a birthday go on to
            // IsInPeriod.
            if (vip.bth_flag != "1" || vip.birthday == null)
                return false;
            return IsInPeriod(vip.birthday.Value, bgDate, edDate, begingOfThisYear);
        }

        private static bool IsInPeriod(DateTime birthday, DateTime bgDate, DateTime edDate, DateTime begingOfThisYear)
        {
            // When HaveBirthDayInThisYear rejects the birthday for the current year, the member is
            // never in the period.
            if (!HaveBirthDayInThisYear(DateTime.Now.Year, birthday))
                return false;
            var date = ConvertToThisYearBirthDate(birthday);
            if (bgDate <= edDate)
                return date >= bgDate && date <= edDate;
            // A period whose start lies after its end crosses the new year, e.g. from late
            // December to early January: dates from the start onward, or from begingOfThisYear
            // through the end, qualify.
            return date >= bgDate || (date >= begingOfThisYear && date <= edDate);
        }
        #endregion
    }
}
