/*
 * Exception type that carries only a message string.
 */
using System;

namespace EVMETOR.Common
{
    public class ChineseCalendarException : Exception
    {
        public ChineseCalendarException(string msg) : base(msg) { }
    }
}
