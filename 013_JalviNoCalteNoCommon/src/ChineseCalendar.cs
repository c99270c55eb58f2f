using System;
using System.Globalization;

namespace JalviNo.CalteNo.Common
{
    /// <summary>
    /// 农历日期 (lunar birthdays): a solar date and its Chinese month and day, either way round.
    /// </summary>
    public class ChineseCalendar
    {
        private static readonly ChineseLunisolarCalendar calendar = new ChineseLunisolarCalendar();

        /// <summary>
        /// 用公历日期初始化
        /// </summary>
        public ChineseCalendar(DateTime dt)
        {
            Date = dt.Date;
            int year = calendar.GetYear(dt);
            ChineseYear = year;
            int month = calendar.GetMonth(dt);
            int leapMonth = calendar.GetLeapMonth(year);
            // 有闰月的年份，闰月及其后的月份序号要减一才是农历月份
            if (leapMonth > 0 && month >= leapMonth)
                month--;
            ChineseMonth = month;
            ChineseDay = calendar.GetDayOfMonth(dt);
        }

        /// <summary>
        /// 用农历日期初始化
        /// </summary>
        /// <param name="cy">农历年</param>
        /// <param name="cm">农历月</param>
        /// <param name="cd">农历日</param>
        /// <param name="leapMonthFlag">是否闰月</param>
        public ChineseCalendar(int cy, int cm, int cd, bool leapMonthFlag)
        {
            int leapMonth = calendar.GetLeapMonth(cy);
            int month = cm;
            if (leapMonth > 0 && (cm >= leapMonth || (leapMonthFlag && cm == leapMonth - 1)))
                month++;
            Date = calendar.ToDateTime(cy, month, cd, 0, 0, 0, 0);
            ChineseMonth = cm;
            ChineseDay = cd;
        }

        /// <summary>
        /// 公历日期
        /// </summary>
        public DateTime Date { get; private set; }

        /// <summary>
        /// 农历年 (set from a solar date)
        /// </summary>
        public int ChineseYear { get; private set; }

        /// <summary>
        /// 农历月
        /// </summary>
        public int ChineseMonth { get; private set; }

        /// <summary>
        /// 农历日
        /// </summary>
        public int ChineseDay { get; private set; }

        /// <summary>
        /// 农历年的闰月，没有闰月时为 0
        /// </summary>
        public int GetChineseLeapMonth(int year)
        {
            int leapMonth = calendar.GetLeapMonth(year);
            return leapMonth > 0 ? leapMonth - 1 : 0;
        }
    }
}
