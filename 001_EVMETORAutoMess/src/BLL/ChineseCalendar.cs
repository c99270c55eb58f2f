using System;
using System.Globalization;

namespace EVMETOR.AutoMess.BLL
{
    /// <summary>
    /// 农历日期（农历生日提醒用）
    /// </summary>
    public class ChineseCalendar
    {
        private static readonly ChineseLunisolarCalendar calendar = new ChineseLunisolarCalendar();

        public ChineseCalendar(DateTime dt)
        {
            ChineseYear = calendar.GetYear(dt);
            int month = calendar.GetMonth(dt);
            int leapMonth = calendar.GetLeapMonth(ChineseYear);
            // 有闰月的年份，闰月及其后的月份序号要减一才是农历月份
            if (leapMonth > 0 && month >= leapMonth)
                month--;
            ChineseMonth = month;
            ChineseDay = calendar.GetDayOfMonth(dt);
        }

        public int ChineseYear { get; private set; }

        public int ChineseMonth { get; private set; }

        public int ChineseDay { get; private set; }
    }
}
