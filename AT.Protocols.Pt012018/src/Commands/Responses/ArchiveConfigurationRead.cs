/*
 * Carries the archive settings, a two-byte minute cycle followed by four one-byte values, as a
 * six-byte payload. The value constructor stores the settings and encodes them. OnDecode either
 * reads the six bytes or, for a shorter payload, defers to the base decoder so that an error reply
 * yields only its status. OnEncode writes the six bytes only while StatusCode is OK.
 */
using System;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Commands;
using AT.Protocols.Pt012018.Commands.Responses;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses {
    public class ArchiveConfigurationRead:ResponseBase {

        public ArchiveConfigurationRead()
            : base(CommandCodes.ArchiveConfigurationRead) {
        }

        public ArchiveConfigurationRead(byte[] data)
            : base(data, CommandCodes.ArchiveConfigurationRead) {
        }
        
        public ArchiveConfigurationRead(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.ArchiveConfigurationRead) {
        }

        public ArchiveConfigurationRead(
            ushort minuteArchiveCycle,
            byte hourArchiveMinute,
            byte dayArchiveHour,
            byte monthArchiveDay,
            byte yearArchiveMonth)
            : base(CommandCodes.ArchiveConfigurationRead) {
            MinuteArchiveCycle = minuteArchiveCycle;
            HourArchiveMinute = hourArchiveMinute;
            DayArchiveHour = dayArchiveHour;
            MonthArchiveDay = monthArchiveDay;
            YearArchiveMonth = yearArchiveMonth;

            EncodeContent();
        }
        
        public ushort MinuteArchiveCycle { get; private set; }
        public byte HourArchiveMinute { get; private set; }
        public byte DayArchiveHour { get; private set; }
        public byte MonthArchiveDay { get; private set; }
        public byte YearArchiveMonth { get; private set; }

        protected override object OnDecode(byte[] dataBytes) {
            if (dataBytes == null) throw new ArgumentNullException("dataBytes");
            // A payload under six bytes is handed to the base decoder; if StatusCode is then not
            // OK it is an error reply and null is returned with the fields left at zero, otherwise
            // the short payload is rejected.
            if (dataBytes.Length < 6) {
                base.OnDecode(dataBytes);
                if (StatusCode != ErrorCodes.OK) return null;
                throw new ArgumentOutOfRangeException("dataBytes");
            }

            // Two bytes at offsets 0 and 1, then one byte each at offsets 2 to 5, the same
            // positions OnEncode writes.
            MinuteArchiveCycle = BitConverterExtension.ToUInt16(dataBytes, true, 0);
            HourArchiveMinute = dataBytes[2];
            DayArchiveHour = dataBytes[3];
            MonthArchiveDay = dataBytes[4];
            YearArchiveMonth = dataBytes[5];
            return null;
        }

        protected override byte[] OnEncode(object value) {
            // A non-OK status encodes through the base instead of the six data bytes.
            if (StatusCode != ErrorCodes.OK) return base.OnEncode(value);

            var buffer = new byte[6];
            BitConverterExtension.GetBytes(MinuteArchiveCycle, true, buffer, 0);
            buffer[2] = HourArchiveMinute;
            buffer[3] = DayArchiveHour;
            buffer[4] = MonthArchiveDay;
            buffer[5] = YearArchiveMonth;
            return buffer;
        }
    }
}
