/*
 * Carries the record counts of the minute, hour, day, month and year archives as five consecutive
 * two-byte values, ten bytes in all. The value constructor stores the counts and encodes them.
 * OnDecode reads them back or, when fewer than ten bytes arrive, lets the base decoder decide
 * whether the reply is an error. OnEncode writes the counts only while StatusCode is OK and
 * otherwise defers to the base.
 */
using System;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Commands;
using AT.Protocols.Pt012018.Commands.Responses;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses {
    public class ArchiveRecordCountRead:ResponseBase {
        public ushort MinuteArchiveRecordCount { get; private set; }
        public ushort HourArchiveRecordCount { get; private set; }
        public ushort DayArchiveRecordCount { get; private set; }
        public ushort MonthArchiveRecordCount { get; private set; }
        public ushort YearArchiveRecordCount { get; private set; }

        public ArchiveRecordCountRead()
            : base(CommandCodes.ArchiveRecordCountRead) {
        }

        public ArchiveRecordCountRead(byte[] data)
            : base(data, CommandCodes.ArchiveRecordCountRead) {
        }

        public ArchiveRecordCountRead(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.ArchiveRecordCountRead) {
        }

        public ArchiveRecordCountRead(
            ushort minuteArchiveRecordCount,
            ushort hourArchiveRecordCount,
            ushort dayArchiveRecordCount,
            ushort monthArchiveRecordCount,
            ushort yearArchiveRecordCount)
            : base(CommandCodes.ArchiveRecordCountRead) {
            MinuteArchiveRecordCount = minuteArchiveRecordCount;
            HourArchiveRecordCount = hourArchiveRecordCount;
            DayArchiveRecordCount = dayArchiveRecordCount;
            MonthArchiveRecordCount = monthArchiveRecordCount;
            YearArchiveRecordCount = yearArchiveRecordCount;

            EncodeContent();
        }

        protected override object OnDecode(byte[] encodedData) {
            if (encodedData == null) throw new ArgumentNullException("encodedData");
            // Fewer than ten bytes: the base decoder runs first; a non-OK StatusCode means an
            // error reply, so null is returned with all counts at zero, while an OK status with a
            // short payload throws.
            if (encodedData.Length < 10) {
                base.OnDecode(encodedData);
                if (StatusCode != ErrorCodes.OK) return null;
                throw new ArgumentOutOfRangeException("encodedData");
            }

            // Each count sits at offset 2 × its index in the order minute, hour, day, month, year,
            // so the year count is at 2 × 4 = 8 and fills bytes 8 and 9.
            MinuteArchiveRecordCount = BitConverterExtension.ToUInt16(encodedData, true, 0);
            HourArchiveRecordCount = BitConverterExtension.ToUInt16(encodedData, true, 2);
            DayArchiveRecordCount = BitConverterExtension.ToUInt16(encodedData, true, 4);
            MonthArchiveRecordCount = BitConverterExtension.ToUInt16(encodedData, true, 6);
            YearArchiveRecordCount = BitConverterExtension.ToUInt16(encodedData, true, 8);
            return null;
        }

        protected override byte[] OnEncode(object value) {
            // Error replies skip the ten count bytes and encode through the base.
            if (StatusCode != ErrorCodes.OK) return base.OnEncode(value);

            var buffer = new byte[10];
            BitConverterExtension.GetBytes(MinuteArchiveRecordCount, true, buffer, 0);
            BitConverterExtension.GetBytes(HourArchiveRecordCount, true, buffer, 2);
            BitConverterExtension.GetBytes(DayArchiveRecordCount, true, buffer, 4);
            BitConverterExtension.GetBytes(MonthArchiveRecordCount, true, buffer, 6);
            BitConverterExtension.GetBytes(YearArchiveRecordCount, true, buffer, 8);
            return buffer;
        }
    }
}
