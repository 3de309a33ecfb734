/*
 * Converts a Gregorian date to a lunar month and day once, in the constructor, and exposes both
 * read-only; a date outside the framework calendar's range throws SIChineseCalendarException.
 */
using System;
using System.Globalization;

namespace PubVIP
{
    /// <summary>
    /// 农历日期：由公历日期得出农历月、日（交给框架的 ChineseLunisolarCalendar）
    /// </summary>
    public class SIChineseCalendar
    {
        /// <summary>
        /// Shared by all instances; the constructor only reads from it.
        /// </summary>
        private static readonly ChineseLunisolarCalendar _calendar = new ChineseLunisolarCalendar();

        public SIChineseCalendar(DateTime dt)
        {
            if (dt < _calendar.MinSupportedDateTime || dt > _calendar.MaxSupportedDateTime)
            {
                throw new SIChineseCalendarException("非法日期，超出农历可计算的范围");
            }
            int year = _calendar.GetYear(dt);
            int month = _calendar.GetMonth(dt);
            int leapMonth = _calendar.GetLeapMonth(year);
            // 有闰月的年份，闰月及其后的月份序号比农历月份大1（闰月取所闰的月份）
            if (leapMonth > 0 && month >= leapMonth)
            {
                // Example: in a year whose leap month follows the 4th month, GetLeapMonth gives 5,
                // so index 5 (the leap 4th) becomes 4 and index 6 becomes 5. In a year without a
                // leap month it gives 0.
                month--;
            }
            ChineseMonth = month;
            ChineseDay = _calendar.GetDayOfMonth(dt);
        }

        /// <summary>
        /// 农历月份
        /// </summary>
        public int ChineseMonth { get; }

        /// <summary>
        /// 农历日
        /// </summary>
        public int ChineseDay { get; }
    }
}
