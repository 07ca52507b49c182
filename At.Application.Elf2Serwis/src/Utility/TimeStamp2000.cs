/*
 * Converts between DateTime and whole seconds counted from the UTC base in _dateTimeBase, so a
 * timestamp of 86400 is one day after the base.
 */
using System;

namespace At.Application.Elf2Serwis.Utility
{
    public static class TimeStamp2000
    {
        private static DateTime _dateTimeBase = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static long GetTimestamp(DateTime dateTime)
        {
            // Local and unspecified kinds are converted to UTC first; fractions of a second are
            // cut off.
            return (long)(dateTime.ToUniversalTime() - _dateTimeBase).TotalSeconds;
        }

        public static DateTime DecodeTimestamp(long timestamp)
        {
            return _dateTimeBase.AddSeconds(timestamp).ToUniversalTime();
        }
    }
}
