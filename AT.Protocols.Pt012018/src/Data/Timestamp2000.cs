/*
 * Converts DateTime to and from counts since a fixed UTC base, in seconds or in two-minute steps,
 * as the record encoders use.
 */
using System;

namespace AT.Protocols.Pt012018.Data
{
    internal static class Timestamp2000
    {
        private static DateTime _dateTimeBase = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        internal static uint GetTimestamp(this DateTime dateTime)
        {
            return (uint) (dateTime.ToUniversalTime() - _dateTimeBase).TotalSeconds;
        }

        internal static DateTime DecodeTimestamp(this uint timestamp)
        {
            return _dateTimeBase.AddSeconds(timestamp).ToUniversalTime();
        }

        internal static uint GetTwoMinuteTimestamp(DateTime dateTime)
        {
            // The casts bind before the division, so whole minutes are halved and truncated: 125.5
            // minutes gives 62, which decodes back to 124 minutes.
            return (uint) (int) (dateTime.ToUniversalTime() - _dateTimeBase).TotalMinutes / 2;
        }

        internal static DateTime DecodeTwoMinuteTimestamp(uint timestamp)
        {
            return _dateTimeBase.AddMinutes(timestamp * 2).ToUniversalTime();
        }
    }
}
