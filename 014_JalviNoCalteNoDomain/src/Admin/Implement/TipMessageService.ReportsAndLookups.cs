/*
 * Reads dashboard report data through the shared _rep context. Loss and receipt figures come from
 * the pr_get_rptInfo stored procedure, with the report chosen by @rpt_type. It also checks menu
 * grants through _operGrantSRV and builds menu links. Other helpers read pending system messages
 * and recent weekly or monthly stock-accounting rows, and count member birthdays, with date
 * helpers for birthday handling. The private helpers return plain values or lists; most also
 * report a count through an out parameter.
 */
#region using


using System.Collections.Generic;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Vip.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Common.Resources;
using JalviNo.CalteNo.Common.Define;
using JalviNo.CalteNo.Infrastructure.Cross.Extend;
using System.Data.SqlClient;
using System.Data;
using System;
using System.Linq;


#endregion

namespace JalviNo.CalteNo.Domain.Admin.Implement
{
    public partial class TipMessageService : ITipMessageService, IHomeSheetService
    {
        #region 损耗上报

        /// <summary>
        /// Returns at most seven loss rows, ranked by loss rate. The rate is computed here from the
        /// procedure's quantities.
        /// </summary>
        public List<LossDTO> GetLossList(string operId, string dateFlag, string branchNo)
        {
            var paramArr = new SqlParameter[] 
            { 
                new SqlParameter("@rpt_type", SqlDbType.Char), 
                new SqlParameter("@branch_no", SqlDbType.VarChar),
                new SqlParameter("@day_flag", SqlDbType.Char),
                new SqlParameter("@oper_id", SqlDbType.VarChar)
            };

            // Report type "0" selects the loss report; GetPosOperateList passes "1" to the same
            // procedure.
            paramArr[0].Value = "0";
            paramArr[1].Value = branchNo;
            paramArr[2].Value = dateFlag;
            paramArr[3].Value = operId;

            var result = _rep.Database.SqlQuery<LossDTO>("exec pr_get_rptInfo @rpt_type,@branch_no,@day_flag,@oper_id", paramArr).ToList();

            foreach (var item in result)
            {
                var di_qty = item.di_qty != null ? item.di_qty.Value : 0;//配送量
                var jo_qty = item.jo_qty != null ? item.jo_qty.Value : 0;//损耗量
                // Rows with no or zero delivered quantity keep whatever jo_rate the procedure
                // returned, which avoids dividing by zero.
                if (di_qty != 0)
                {
                    // The rate is loss over delivery times 100, formatted with two decimals.
                    item.jo_rate = string.Format("{0}", (jo_qty / di_qty * 100L).ToString("f2"));
                }
            }
            // The text rate is turned back into a decimal for sorting. Convert.ToDecimal turns a
            // null string into 0, so rows without a rate sort as zero.
            var jos = result.OrderByDescending(t => Convert.ToDecimal(t.jo_rate)).Take(7).ToList();

            return jos;
        }
        #endregion

        #region 小票数据

        /// <summary>
        /// Returns the procedure's receipt rows unchanged, with no ranking or limit.
        /// </summary>
        public List<PosOperateDTO> GetPosOperateList(string operId, string dateFlag, string branchNo)
        {
            var paramArr = new SqlParameter[] 
            { 
                new SqlParameter("@rpt_type", SqlDbType.Char), 
                new SqlParameter("@branch_no", SqlDbType.VarChar),
                new SqlParameter("@day_flag", SqlDbType.Char),
                new SqlParameter("@oper_id", SqlDbType.VarChar)
            };

            paramArr[0].Value = "1";
            paramArr[1].Value = branchNo;
            paramArr[2].Value = dateFlag;
            paramArr[3].Value = operId;

            var result = _rep.Database.SqlQuery<PosOperateDTO>("exec pr_get_rptInfo @rpt_type,@branch_no,@day_flag,@oper_id", paramArr).ToList();

            return result;
        }

        #endregion

        #region 菜单权限

        /// <summary>
        /// A menu the operator has no rights entry for counts as not granted.
        /// </summary>
        private bool IsGrantMenuByoperId(string operId, string tradeType, string menuID)
        {
            var isGrant = false;
            var rights = _operGrantSRV.GetOperationRights(operId, tradeType);
            var menu = rights.FirstOrDefault(t => t.menuId == menuID);
            if (menu != null)
            {
                isGrant = menu.openGrant;
            }
            return isGrant;
        }

        /// <summary>
        /// Same rule for a rights record already fetched, for example by GetGrantMenuByoperId, so
        /// the rights list is not read again.
        /// </summary>
        private bool IsGrantMenuByoperId(OperationRights menu)
        {
            var isGrant = false;
            if (menu != null)
            {
                isGrant = menu.openGrant;
            }
            return isGrant;
        }

        /// <summary>
        /// Returns null when no rights entry matches menuID.
        /// </summary>
        private OperationRights GetGrantMenuByoperId(string operId, string tradeType, string menuID)
        {
            var rights = _operGrantSRV.GetOperationRights(operId, tradeType);
            var menu = rights.FirstOrDefault(t => t.menuId == menuID);
            return menu;
        }

        private string FormatUrl(string url, string menuId, string reqDate = null)
        {
            // A null reqDate becomes empty so the query string still ends in "reqdate=&par=".
            reqDate = string.IsNullOrEmpty(reqDate) ? string.Empty : reqDate;
            // The first placeholder is always empty, so the result starts with url. For example,
            // url "a/b" and menuId "M1" give "a/b?menuId=M1&reqtype=news&reqdate=&par=".
            return string.Format("{0}{1}?menuId={2}&reqtype=news&reqdate={3}&par=", "", url, menuId, reqDate);
        }

        #endregion

        #region 系统消息

        /// <summary>
        /// Returns the operator's messages whose com_flag is not "1". total is the number of
        /// messages returned.
        /// </summary>
        private List<t_sys_mailmsg_info> GetSysMsg(string operId, string grantBranch, string branch, out int total)
        {
            total = 0;
            var query = _rep.t_sys_mailmsg_info.Where(t => t.com_flag != "1" && t.msg_oper == operId);
            if (!string.IsNullOrEmpty(grantBranch))
            {
                // grantBranch is a quoted, comma-separated list: "'0001','0002'" becomes
                // ["0001","0002"].
                var grantBranchArr = grantBranch.Replace("'", "").Split(new char[] { ',' });
                // Only the first four characters of msg_branch are compared with the granted
                // branches.
                query = query.Where(t => grantBranchArr.Contains(t.msg_branch.Substring(0, 4)));
            }
            var result = query.ToList();
            total = result.Count();
            return result;
        }

        #endregion

        #region 进销核算统计

        /// <summary>
        /// total counts every weekly row of the branch, taken before the date filter, so it can be
        /// larger than the returned list.
        /// </summary>
        private List<t_da_jxc_week> GetThisWeekJXC(string branch, out int total)
        {
            var list = _rep.t_da_jxc_week.Where(t => t.branch_no == branch).ToList();
            total = list.Count();
            if (total > 0)
            {
                // Keeps rows whose end_date falls on or after the day seven days before today.
                // end_date text must parse with DateTime.Parse.
                return list.Where(t => DateTime.Parse(t.end_date).Date >= DateTime.Now.Date.AddDays(-7d)).ToList();
            }
            return list;
        }

        /// <summary>
        /// total counts all monthly rows of the branch, taken before the date filter.
        /// </summary>
        private List<t_da_jxc_month> GetThisMonthJXC(string branch, out int total)
        {
            var list = _rep.t_da_jxc_month.Where(t => t.branch_no == branch).ToList();
            total = list.Count();
            if (total > 0)
            {
                // The cutoff is day 1 of the previous month. Any call during month 5 keeps rows
                // starting on or after day 1 of month 4.
                var lastMonth = DateTime.Now.AddMonths(-1);
                var lastMonthStart = new DateTime(lastMonth.Year, lastMonth.Month, 1);
                return list.Where(t => DateTime.Parse(t.start_date) >= lastMonthStart).ToList();
            }
            return list;
        }

        #endregion

        #region 会员生日

        /// <summary>
        /// Counts active members (card_status "0") with a birthday in either the current or the
        /// comparison period. A member found in both is counted once.
        /// </summary>
        private int GetVipBirthday(string beginDate, string endDate, string lBeginDate, string lEndDate, string branchArea, bool isAreaLogin, string branchNo)
        {
            var dtBgDate = DateTime.Parse(beginDate).Date;
            var dtEdDate = DateTime.Parse(endDate).Date;
            var dtLBgDate = DateTime.Parse(lBeginDate).Date;
            var dtLEdDate = DateTime.Parse(lEndDate).Date;
            // The last day of the previous year and the first day of this year are passed to the
            // period checks, which can use them for ranges that cross the year change.
            var dtEndOfLastYear = DateTime.Parse(String.Format("{0}-{1}-{2}", DateTime.Now.AddYears(-1).Year, 12, 31));
            var dtBegingOfThisYear = DateTime.Parse(String.Format("{0}-{1}-{2}", DateTime.Now.Year, 1, 1));

            var manageByArea = vipsetting.VipManageByArea() ? "1" : "0";
            // All matching members are loaded into memory, because the later filters call C#
            // methods.
            var vips = _rep.t_rm_vip_info.Where(t => t.card_status == "0" && t.birthday != null).ToList();

            var typeids = string.Empty;
            if (manageByArea == "1")
            {
                // The type filter applies when area management is on and the login is an area
                // login or a branch other than "0000".
                if (isAreaLogin || branchNo != "0000")
                {
                    // Member types are matched on the first two characters of the trimmed
                    // branchArea. Types marked "ALL" are skipped.
                    var types = _rep.t_rm_vip_type.Where(t => t.branch_clsno != "ALL" && t.branch_clsno == branchArea.Trim().Substring(0, 2));
                    if (types != null && types.Any())
                    {
                        // Builds a quoted list such as "'A','B'" for IsVipInTypes. If no types
                        // match, typeids stays empty and no member is filtered out.
                        typeids = string.Concat(typeids, "'", string.Join("','", types.Select(e => e.type_id).ToArray()), "'");
                    }
                    if (!string.IsNullOrEmpty(typeids))
                    {
                        vips = vips.Where(t => IsVipInTypes(t, typeids)).ToList();
                    }
                }
            }

            var thisPeriodVips = vips.Where(t => IsBirthdayInThisPeriod(t, dtBgDate, dtEdDate, dtBegingOfThisYear, dtEndOfLastYear));
            var lastPeriodVips = vips.Where(t => IsBirthdayInLastPeriod(t, dtLBgDate, dtLEdDate, dtBegingOfThisYear, dtEndOfLastYear));
            // Both sequences come from the same vips list, so Union drops duplicate instances
            // before counting.
            return thisPeriodVips.Union(lastPeriodVips).Count();
        }

        #endregion

        #region 日期转换
        /// <summary>
        /// 转换生日时间到今年
        /// </summary>
        /// <param name="birday"></param>
        /// <returns></returns>
        private static DateTime ConvertToThisYearBirthDate(DateTime birday)
        {
            // Builds the date by formatting year-month-day text and parsing it back. A 29 February
            // birthday has no such date in a non-leap year.
            return DateTime.Parse(String.Format("{0}-{1}-{2}", DateTime.Now.Year, birday.Month, birday.Day));
        }

        /// <summary>
        /// 转换生日时间到去年
        /// </summary>
        /// <param name="birday"></param>
        /// <returns></returns>
        private static DateTime ConvertToLastYearBirthDate(DateTime birday)
        {
            return DateTime.Parse(String.Format("{0}-{1}-{2}", DateTime.Now.AddYears(-1).Year, birday.Month, birday.Day));
        }

        /// <summary>
        /// 判断年份有无2月29日
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        private static bool HaveBirthDayInThisYear(int year,DateTime birthDay)
        {
            // Only divisibility by 4 is tested. Otherwise only a 29 February birthday is reported
            // as missing: year 7 with that birthday gives false, and year 8 gives true.
            if (year % 4 == 0) return true;
            var month = birthDay.Month;
            var day = birthDay.Day;
            if (month != 2) return true;
            if (day < 29) return true;
            return false;
        }
        #endregion

    }
}
