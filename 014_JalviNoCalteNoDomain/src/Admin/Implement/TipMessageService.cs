/*
 * Builds the list of home-page notice tiles for an operator, each a TipModData with a menu id,
 * label, link, visibility flag and optional count. The long GetNoticeTip overload works this out
 * in code. It first resolves the operator's branch scope through the grant service and a class or
 * brand data scope from system settings. It then runs a fixed sequence of tile sections, each of
 * which checks menu rights, computes a status label or a count, and appends the tile. The two
 * short overloads get the tiles from the stored procedure dbo.pr_get_frame_noticetip and map its
 * rows onto the same shape.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Vip.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.Domain.Admin.Implement
{
    public partial class TipMessageService: ITipMessageService, IHomeSheetService
    {
        /// <summary>
        /// Repository whose Database is used only by the short overloads, to run the notice
        /// procedure with raw SQL.
        /// </summary>
        private EvmetorRepository _rep;

        //权限菜单控制
        private IOperGrantService _operGrantSRV;
        private ISysSettingService _sysSetting;

        private IVipSettingService vipsetting { get; set; }

        /// <summary>
        /// Each instance builds its own repository and service objects here, so every overload
        /// depends on this constructor having run to completion.
        /// </summary>
        public TipMessageService()
        {
            _rep = new EvmetorRepository();
            _operGrantSRV = new OperGrantService();
            _sysSetting = new SysSettingService();
            vipsetting = new Vip.Implement.VipSettingService();
        }

        /// <summary>
        /// Returns tiles in the fixed order of the regions below. A tile is added only when the
        /// operator has rights to its menu, and for most count-based tiles only when the count is
        /// above zero. The week, month, birthday, use-days and history tiles are added whenever
        /// rights allow, even with no count.
        /// </summary>
        public List<Contract.TipModData> GetNoticeTip(string operId, string branch, string tradeType, string dataGrant, string dataItemClsv, string dataItemBrandv, bool isArea, string branchAreav)
        {
            string classValue = string.Empty;
            string brandValue = string.Empty;
            string branchAreaNo = string.Empty;
            // The area number reaches the grant lookup only in area mode; otherwise an empty
            // string is passed.
            if (isArea)
                branchAreaNo = branchAreav;
            GrantBranch grantBranch = _operGrantSRV.GetGrantBranch(operId, branch, isArea, branchAreaNo);
            string areaNoConditionStr = string.Empty;
            // When the operator may see every branch, areaNoConditionStr stays empty, so the count
            // helpers below get no branch filter at all.
            if (!grantBranch.IsAllBranch)
            {
                areaNoConditionStr = grantBranch.GrantBranchConditionStr(string.Empty, "branch_no");
            }

            string thAppr = string.Empty;
            string tbAppr = string.Empty;
            thAppr = GetSystemValByVarId("trans_appr_hq");
            if (thAppr == "")
                thAppr = "1";
            tbAppr = GetSystemValByVarId("trans_appr_area");
            if (tbAppr == "")
                tbAppr = "1";

            //权限控制
            if (GetSystemValByVarId("price_data_grant") == "0" || operId == "1001")
            {
                // The setting check or the specific operator id switches off class and brand
                // scoping completely, so the stock warning count sees all items.
                dataGrant = "ALL";
            }
            else
            {
                // A "0" grant scopes by class and a "1" grant scopes by brand. If the matching
                // value list is blank or "ALL" in any case, the scope value stays empty while
                // dataGrant keeps its code. For example, "0" with " all " leaves classValue as "".
                if (dataGrant.Equals("0"))
                {
                    if (!string.IsNullOrEmpty(dataItemClsv.Trim()))
                    {
                        if (!dataItemClsv.Trim().ToUpper().Equals("ALL"))
                        {
                            dataGrant = "0";
                            classValue = dataItemClsv.Trim();
                        }
                    }
                }
                else if (dataGrant.Equals("1"))
                {
                    if (!string.IsNullOrEmpty(dataItemBrandv.Trim()))
                    {
                        if (!dataItemBrandv.Trim().ToUpper().Equals("ALL"))
                        {
                            dataGrant = "1";
                            brandValue = dataItemBrandv.Trim();
                        }
                    }
                }
                else
                {
                    // Any grant code other than "0" or "1" is treated as unrestricted.
                    dataGrant = "ALL";
                }
            }

            List<Contract.TipModData> list = new List<Contract.TipModData>();
            // Every section below assigns a fresh TipModData before filling it, so tiles already
            // in the list are never changed by later sections.
            TipModData tipData = new TipModData();
            int num = 0;
            // Receives the out value from the funds and message helpers, which is then forwarded
            // into the tile URL. It is overwritten by each of those calls.
            string param = "";


            #region 历史数据删除
            // This tile always carries a count of 0, so IsShowNum is false, but it is still added
            // whenever the operator has rights to the menu.
            tipData = new TipModData();
            tipData.ShowType = "1";
            tipData.MenuID = "E206";
            tipData.MenuName = "历史数据删除";
            // Every section follows this pattern: look up the operator's rights for the menu id,
            // and let IsGrantMenuByoperId decide whether the section runs at all.
            OperationRights oprRights = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(oprRights))
            {
                num = 0;
                tipData.MenuUrl = FormatUrl(oprRights.menuUrl, tipData.MenuID);
                tipData.MsgNum = num.ToString();
                tipData.IsShowNum = num > 0 ? true : false;
                tipData.IsShow = true;
                list.Add(tipData);
            }
            #endregion

            #region 周结提示

            tipData = new TipModData();
            tipData.ShowType = "1";
            tipData.MenuID = "D501";
            tipData.MenuName = "周结提示";
            oprRights = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(oprRights))
            {
                tipData.MenuUrl = FormatUrl(oprRights.menuUrl, tipData.MenuID);
                tipData.IsShow = true;
                tipData.IsShowNum = false;

                int weekCount;
                // weekCount comes back as an out value separately from the list, and the "never
                // settled" branch depends only on that count.
                List<t_da_jxc_week> list_w = GetThisWeekJXC(branch, out weekCount);
                // Both dates are truncated to midnight, so the range checks below compare calendar
                // days and ignore the time of day.
                DateTime dtLastWeek = DateTime.Now.Date.AddDays(-7);
                DateTime dtNow = DateTime.Now.Date;
                // True when any weekly record's start-to-end range contains today.
                bool is_week = list_w.Count(t => DateTime.Parse(t.start_date).Date <= dtNow && DateTime.Parse(t.end_date).Date >= dtNow) > 0;
                if (weekCount > 0)
                {
                    // Last week counts as settled when a record covers the day seven days ago and
                    // ended before today. For example, with today as D, a record from D-7 to D-1
                    // qualifies. If no such record exists, the else branch reports a gap, unless
                    // the current week is already covered.
                    if (list_w.Count(t => DateTime.Parse(t.start_date).Date <= dtLastWeek && DateTime.Parse(t.end_date).Date >= dtLastWeek
                        && DateTime.Parse(t.end_date).Date < dtNow) > 0)
                    {
                        // A record ending exactly today means the close was done today, and that
                        // label takes priority over the others.
                        if (list_w.Count(t => DateTime.Parse(t.end_date).Date == dtNow) > 0)
                        {
                            tipData.MenuName = "今日已做周结";
                        }
                        else
                        {
                            if (is_week)
                            {
                                tipData.MenuName = "这周已做周结";
                            }
                            else
                            {
                                // A WeekSettle_Day value of "1" selects Monday as the settlement
                                // day. Any other value, or a missing setting, selects Sunday.
                                t_sys_system sys = GetSystemSettingByVarId("WeekSettle_Day");
                                int countday = 0;
                                if (sys != null && sys.sys_var_value.Trim() == "1")//周一做周结
                                {
                                    // DayOfWeek runs from Sunday = 0 to Saturday = 6. For Monday
                                    // settlement the day count is (8 - dow) % 7: Wednesday (3)
                                    // gives 5 and Sunday (0) gives 1. For Sunday settlement it is
                                    // 7 - dow: Wednesday gives 4. On the settlement day itself the
                                    // guard leaves the count at 0.
                                    if (DateTime.Now.DayOfWeek != DayOfWeek.Monday)
                                        countday = (7 - (int)DateTime.Now.DayOfWeek + 1) % 7;//距离做周结的时间
                                }
                                else//周日做周结
                                {
                                    if (DateTime.Now.DayOfWeek != DayOfWeek.Sunday)
                                        countday = 7 - (int)DateTime.Now.DayOfWeek;//距离做周结的时间
                                }
                                // A count of 0 arises only on the settlement day, so that day
                                // shows the "do it today" label instead of a countdown.
                                if (countday == 0)
                                    tipData.MenuName = "今日需做周结";
                                else
                                    tipData.MenuName = string.Format("距下次周结还有 {0} 天", countday.ToString());
                            }
                        }
                    }
                    else//中间有遗漏周
                    {
                        if (is_week)
                        {
                            tipData.MenuName = "这周已做周结";
                        }
                        else
                        {
                            tipData.MenuName = "存在遗漏的周结";
                        }
                    }
                }
                else
                {
                    // No weekly records at all were found for the branch.
                    tipData.MenuName = "尚未做过周结";
                }
                list.Add(tipData);
            }
            #endregion

            #region 月结提示
            tipData = new TipModData();
            tipData.ShowType = "1";
            tipData.MenuID = "D502";
            tipData.MenuName = "月结提示";
            oprRights = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(oprRights))
            {
                tipData.MenuUrl = FormatUrl(oprRights.menuUrl, tipData.MenuID);
                tipData.IsShow = true;
                tipData.IsShowNum = false;

                int monthCount;
                // monthCount plays the same role as weekCount: zero selects the "never done" label
                // whatever the list holds.
                List<t_da_jxc_month> list_m = GetThisMonthJXC(branch, out monthCount);
                if (monthCount > 0)
                {
                    // Flags the case where any monthly record ends after the current moment. This
                    // overrides the two "normal" labels below.
                    bool is_error = list_m.Count(t => DateTime.Parse(t.end_date) > DateTime.Now) > 0;

                    // Only the month number of start_date is compared with today's month. For
                    // example, when today is in March, any record starting in March matches.
                    if (list_m.Count(t => DateTime.Parse(t.start_date).Month == DateTime.Now.Month) > 0)
                    {
                        tipData.MenuName = "本月已做月结";
                        if (is_error) tipData.MenuName = "月结时间异常";
                    }
                    else if (list_m.Count(t => DateTime.Parse(t.start_date).Month == DateTime.Now.AddMonths(-1).Month) > 0)
                    {
                        // This branch is reached when no record starts in the current month but
                        // one starts in the previous month. AddMonths(-1) in January yields month
                        // 12.
                        tipData.MenuName = "月结记录正常";
                        if (is_error) tipData.MenuName = "月结时间异常";
                    }
                    else
                    {
                        // Neither this month nor the previous month has a record, so the label
                        // names the previous month's number. For example, in May it shows 4.
                        tipData.MenuName = string.Format("{0}月末进行月结", DateTime.Now.AddMonths(-1).Month);
                    }

                }
                else
                {
                    tipData.MenuName = "尚未做过月结";
                }
                list.Add(tipData);
            }
            #endregion

            #region 会员生日提醒
            tipData = new TipModData();
            tipData.ShowType = "1";
            tipData.MenuID = "6406";
            tipData.MenuName = "会员生日提醒";
            oprRights = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(oprRights))
            {
                // The advance-notice day count defaults to "0". TryInt turns it into an integer
                // string so that the Convert.ToInt32 calls below receive a numeric value.
                string _BthTip_Days = GetSystemValByVarId("vip_bthtip_days", "0");//生日提前提示
                if (!string.IsNullOrEmpty(_BthTip_Days))
                    _BthTip_Days = SIConverter.TryInt(_BthTip_Days).ToString();
                else
                    _BthTip_Days = "0";

                // The dates are formatted as MM-dd so the birthday window ignores the year. For
                // example, with 3 lead days and today at 06-10, the window is 06-10 to 06-13.
                string start_date = DateTime.Now.ToString("MM-dd");
                string end_date = DateTime.Now.AddDays(Convert.ToInt32(_BthTip_Days.Trim())).ToString("MM-dd");

                // The same window is also expressed in Chinese lunar month and day. Both the solar
                // and the lunar ranges are passed to the birthday count, along with the branch or
                // area scope.
                ChineseCalendar cnNow = new ChineseCalendar(DateTime.Now);
                ChineseCalendar cnNow1 = new ChineseCalendar(DateTime.Now.AddDays(Convert.ToInt32(_BthTip_Days.Trim())));
                string start_lunardate = cnNow.ChineseMonth.ToString("00") + "-" + cnNow.ChineseDay.ToString("00");
                string end_lunardate = cnNow1.ChineseMonth.ToString("00") + "-" + cnNow1.ChineseDay.ToString("00");
                // The birthday tile is added even when the count is zero; only IsShowNum depends
                // on the count.
                num = GetVipBirthday(start_date, end_date, start_lunardate, end_lunardate, branchAreav, isArea, branch);
                tipData.MenuUrl = FormatUrl(oprRights.menuUrl, tipData.MenuID);
                tipData.IsShow = true;
                tipData.IsShowNum = num > 0 ? true : false;
                tipData.MsgNum = num.ToString();
                list.Add(tipData);
            }
            #endregion

            #region 直调收货提醒
            tipData = new TipModData();
            tipData.ShowType = "1";
            tipData.MenuID = "A304";
            tipData.MenuName = "直调收货提醒";
            oprRights = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(oprRights))
            {
                // This count is scoped only by the branch argument, not by the grant condition
                // string used by later sections.
                num = GetDirectBranchCount("DO", 1, branch);
                if (num > 0)
                {
                    tipData.MenuUrl = FormatUrl(oprRights.menuUrl, tipData.MenuID);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = num.ToString();
                    tipData.IsShow = true;
                    list.Add(tipData);
                }
            }
            #endregion

            #region 新品申请提醒
            tipData = new TipModData();
            tipData.ShowType = "1";
            tipData.MenuID = "1209";
            tipData.MenuName = "新品申请提醒";
            oprRights = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(oprRights))
            {
                // This count takes no branch or data scope, so every operator with rights to the
                // menu sees the same number.
                num = GetAppItemCount();
                if (num > 0)
                {
                    tipData.MenuUrl = FormatUrl(oprRights.menuUrl, tipData.MenuID);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = num.ToString();
                    tipData.IsShow = true;
                    list.Add(tipData);
                }
            }
            #endregion

            #region 异常库存商品
            tipData = new TipModData();
            tipData.ShowType = "1";
            tipData.MenuID = "9402";
            tipData.MenuName = "异常库存商品";
            oprRights = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(oprRights))
            {
                // This is the only section that uses the class or brand data scope worked out at
                // the top of the method.
                num = GetErrorWarningNum(areaNoConditionStr, dataGrant, brandValue, classValue);
                if (num > 0)
                {
                    tipData.MenuUrl = FormatUrl(oprRights.menuUrl, tipData.MenuID);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = num.ToString();
                    tipData.IsShow = true;
                    list.Add(tipData);
                }
            }
            #endregion

            #region 到期采购订单
            tipData = new TipModData();
            tipData.ShowType = "1";
            tipData.MenuID = "2306";
            tipData.MenuName = "到期采购订单";
            oprRights = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(oprRights))
            {
                num = GetLastDateOrder(areaNoConditionStr);
                if (num > 0)
                {
                    tipData.MenuUrl = FormatUrl(oprRights.menuUrl, tipData.MenuID);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = num.ToString();
                    tipData.IsShow = true;
                    list.Add(tipData);
                }
            }
            #endregion

            #region 促销到期
            tipData = new TipModData();
            tipData.ShowType = "1";
            tipData.MenuID = "3101";
            tipData.MenuName = "促销到期";
            oprRights = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(oprRights))
            {
                num = GetLastDatePromotion(areaNoConditionStr);
                if (num > 0)
                {
                    tipData.MenuUrl = FormatUrl(oprRights.menuUrl, tipData.MenuID);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = num.ToString();
                    tipData.IsShow = true;
                    list.Add(tipData);
                }
            }
            #endregion

            #region 今日客户应收账款
            tipData = new TipModData();
            tipData.ShowType = "1";
            tipData.MenuID = "C204";
            tipData.MenuName = "今日客户应收账款";
            oprRights = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(oprRights))
            {
                // The helper returns both the count and a query value through param. The value is
                // passed to FormatUrl so the link opens with that filter.
                num = GetCusFunds(areaNoConditionStr, out param);
                if (num > 0)
                {
                    tipData.MenuUrl = FormatUrl(oprRights.menuUrl, tipData.MenuID, param);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = num.ToString();
                    tipData.IsShow = true;
                    list.Add(tipData);
                }
            }
            #endregion 

            #region 今日供应商应付账款
            tipData = new TipModData();
            tipData.ShowType = "1";
            tipData.MenuID = "C309";
            tipData.MenuName = "今日供应商应付账款";
            oprRights = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(oprRights))
            {
                num = GetSupplierFunds(areaNoConditionStr, out param);
                if (num > 0)
                {
                    tipData.MenuUrl = FormatUrl(oprRights.menuUrl, tipData.MenuID, param);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = num.ToString();
                    tipData.IsShow = true;
                    list.Add(tipData);
                }
            }
            #endregion

            #region 今日加盟应收账款
            tipData = new TipModData();
            tipData.ShowType = "1";
            tipData.MenuID = "C404";
            tipData.MenuName = "今日加盟应收账款";
            oprRights = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(oprRights))
            {
                num = GetBranchFunds(areaNoConditionStr, out param);
                if (num > 0)
                {
                    tipData.MenuUrl = FormatUrl(oprRights.menuUrl, tipData.MenuID, param);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = num.ToString();
                    tipData.IsShow = true;
                    list.Add(tipData);
                }
            }
            #endregion

            #region 到期未发送短信
            tipData = new TipModData();
            tipData.ShowType = "1";
            tipData.MenuID = "6605";
            tipData.MenuName = "到期未发送短信";
            oprRights = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(oprRights))
            {
                num = GetNoSendMsg(areaNoConditionStr, out param);
                if (num > 0)
                {
                    tipData.MenuUrl = FormatUrl(oprRights.menuUrl, tipData.MenuID, param);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = num.ToString();
                    tipData.IsShow = true;
                    list.Add(tipData);
                }
            }
            #endregion

            #region 商品保质期到期提醒
            tipData = new TipModData();
            tipData.ShowType = "1";
            tipData.MenuID = "9405";
            tipData.MenuName = "商品保质期到期提醒";
            oprRights = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(oprRights))
            {
                // The look-ahead window for shelf-life expiry comes from BZ_Query_Day, with a
                // default of "10", and is converted through TryInt.
                int BZ_Query_Day = SIConverter.TryInt(GetSystemValByVarId("BZ_Query_Day", "10"));
                num = GetValidStock(branch, BZ_Query_Day);
                if (num > 0)
                {
                    tipData.MenuUrl = FormatUrl(oprRights.menuUrl, tipData.MenuID);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = num.ToString();
                    tipData.IsShow = true;
                    list.Add(tipData);
                }
            }
            #endregion

            #region 商品使用到期提醒
            tipData = new TipModData();
            tipData.ShowType = "1";
            tipData.MenuID = "6410";
            tipData.MenuName = "商品使用到期提醒";
            oprRights = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(oprRights))
            {
                // When the use-days setting is blank, the query is skipped and the tile is still
                // added with a count of 0 and no badge.
                string days = GetSystemValByVarId("vip_usedays_tsdays").Trim();
                if (days != "")
                {
                    num = GetGoodsUseDaysCount(days, areaNoConditionStr);
                }
                else
                {
                    num = 0;
                }
                tipData.MenuUrl = FormatUrl(oprRights.menuUrl, tipData.MenuID);
                tipData.MsgNum = num.ToString();
                tipData.IsShow = true;
                tipData.IsShowNum = num > 0;
                list.Add(tipData);
            }
            #endregion

            #region 会员每日自动升级
            tipData = new TipModData();
            tipData.ShowType = "1";
            tipData.MenuID = "6409";
            tipData.MenuName = "今日会员自动升级";
            oprRights = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(oprRights))
            {
                num = GetTodayVipAutoUpgradeNums(areaNoConditionStr);
                if (num > 0)
                {
                    // Builds today's date as yyyy-MM-dd from its parts; Year.ToString("00") still
                    // gives all four digits. The date is the link parameter for the upgrade list.
                    param = DateTime.Now.Year.ToString("00") + "-" + DateTime.Now.Month.ToString("00") + "-" + DateTime.Now.Day.ToString("00");
                    tipData.MenuUrl = FormatUrl(oprRights.menuUrl, tipData.MenuID, param);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = num.ToString();
                    tipData.IsShow = true;
                    list.Add(tipData);
                }
            }
            #endregion
            // The list holds only the tiles added above, in section order, and is empty if none
            // passed their checks.
            return list;
        }

        /// <summary>
        /// Delegates tile selection entirely to the stored procedure. Every returned row is marked
        /// visible, and IsShowNum is true only for rows whose show_num is "1".
        /// </summary>
        public List<TipModData> GetNoticeTip(string operId)
        {
            // The parameter has no size set, so the length of the string value decides what is
            // sent.
            SqlParameter[] _p = { new SqlParameter("@oper_id", SqlDbType.VarChar) };
            _p[0].Value = operId;
            var tipData = _rep.Database.SqlQuery<TipModDataPrc>("exec dbo.pr_get_frame_noticetip @oper_id", _p).ToList();
            // A null num from the procedure becomes "0". The procedure's menu_code, menu_id and
            // param are combined into the link by FormatUrl.
            var list = tipData.Select(q => new Contract.TipModData
            {
                IsShow = true,
                IsShowNum = q.show_num == "1",
                MsgNum = q.num.HasValue ? q.num.Value.ToString() : "0",
                MenuID = q.menu_id,
                MenuName = q.menu_name,
                MenuUrl = FormatUrl(q.menu_code, q.menu_id, q.param),
                ShowType = "1",
                Param = q.param
            }).ToList();
            return list;
        }

        /// <summary>
        /// Passes flag and param to the same procedure. Visibility is decided per row here instead
        /// of showing every row.
        /// </summary>
        public List<TipModData> GetNoticeTip(string operId, string flag, string param)
        {
            // The sizes are fixed at 8, 10 and 10 characters, and longer string values are cut to
            // those lengths by ADO.NET when sent.
            SqlParameter[] _p = { new SqlParameter("@oper_id", SqlDbType.VarChar, 8) { Value = operId }
                                , new SqlParameter("@flag", SqlDbType.VarChar, 10) { Value = flag }
                                , new SqlParameter("@param", SqlDbType.VarChar, 10) { Value = param }
                                };
            var tipData = _rep.Database.SqlQuery<TipModDataPrc>("exec dbo.pr_get_frame_noticetip @oper_id,@flag,@param", _p).ToList();
            // A row is visible when show_num is "0", or when show_num is "1" with a count above
            // zero, or always when flag is "MENULIST". For example, show_num "1" with num 0 and
            // another flag gives IsShow false.
            var list = tipData.Select(q => new Contract.TipModData
            {
                IsShow = q.show_num == "0" || (q.show_num == "1" && q.num.HasValue && q.num.Value > 0) || flag == "MENULIST",
                IsShowNum = q.show_num == "1",
                MsgNum = q.num.HasValue ? q.num.Value.ToString() : "0",
                MenuID = q.menu_id,
                MenuName = q.menu_name,
                MenuUrl = FormatUrl(q.menu_code, q.menu_id, q.param),
                ShowType = "1",
                Param = q.param
            }).ToList();
            // The result includes rows whose IsShow is false, so callers must filter on IsShow
            // themselves.
            return list;
        }
    }
}
