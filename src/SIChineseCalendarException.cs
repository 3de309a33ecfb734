/*
 * An Exception subclass whose only constructor passes its message to the base Exception.
 */
using System;

namespace PubVIP
{
    /// <summary>
    /// 农历日历异常错误类型，一般为数据取值错误
    /// </summary>
    public class SIChineseCalendarException : Exception
    {

        public SIChineseCalendarException(string msg)
            : base(msg)
        {

        }
    }
}
