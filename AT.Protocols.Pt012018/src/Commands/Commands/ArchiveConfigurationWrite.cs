/*
 * Encodes and decodes the archive configuration write payload. It is a 10-byte block holding a
 * client id, a ushort minute archive cycle and four single-byte settings for the hour, day, month
 * and year archives. The value constructor stores all six fields and then calls EncodeContent. The
 * byte[] constructor leaves parsing to CommandBase and OnDecode, and both directions use the same
 * offsets and the same true flag for multi-byte fields.
 */
using System;
using AT.Utils.Conversions;
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class ArchiveConfigurationWrite : CommandBase
    {
        public ArchiveConfigurationWrite() : base(CommandCodes.ArchiveConfigurationWrite)
        {
        }

        public ArchiveConfigurationWrite(byte[] data) : base(data, CommandCodes.ArchiveConfigurationWrite)
        {
        }

        public ArchiveConfigurationWrite(
            uint clientId,
            ushort minuteArchiveCycle,
            byte hourArchiveMinute,
            byte dayArchiveHour,
            byte monthArchiveDay,
            byte yearArchiveMonth

            ) : base(CommandCodes.ArchiveConfigurationWrite)
        {
            ClientId = clientId;
            MinuteArchiveCycle = minuteArchiveCycle;
            HourArchiveMinute = hourArchiveMinute;
            DayArchiveHour = dayArchiveHour;
            MonthArchiveDay = monthArchiveDay;
            YearArchiveMonth = yearArchiveMonth;

            EncodeContent();
        }

        public uint ClientId { get; private set; }

        public ushort MinuteArchiveCycle { get; private set; }

        public byte HourArchiveMinute { get; private set; }

        public byte DayArchiveHour { get; private set; }

        public byte MonthArchiveDay { get; private set; }

        public byte YearArchiveMonth { get; private set; }


        protected override object OnDecode(byte[] dataBytes)
        {
            if (dataBytes == null) throw new ArgumentNullException("dataBytes");
            // Fewer than 10 bytes throws ArgumentOutOfRangeException. Bytes 6 to 9 are copied as
            // they are, with no range check, so a value such as 200 for HourArchiveMinute is
            // accepted.
            if (dataBytes.Length < 10) throw new ArgumentOutOfRangeException("dataBytes");

            ClientId = dataBytes.ToUInt32(true, 0, 4);
            MinuteArchiveCycle = dataBytes.ToUInt16(true, 4);
            HourArchiveMinute = dataBytes[6];
            DayArchiveHour = dataBytes[7];
            MonthArchiveDay = dataBytes[8];
            YearArchiveMonth = dataBytes[9];

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // ClientId takes bytes 0 to 3 and MinuteArchiveCycle takes 4 to 5. HourArchiveMinute,
            // DayArchiveHour, MonthArchiveDay and YearArchiveMonth fill bytes 6, 7, 8 and 9 in
            // that order.
            var tmp = new byte[10];

            ClientId.GetBytes(true, 4, tmp, 0);
            MinuteArchiveCycle.GetBytes(true, tmp, 4);
            tmp[6] = HourArchiveMinute;
            tmp[7] = DayArchiveHour;
            tmp[8] = MonthArchiveDay;
            tmp[9] = YearArchiveMonth;

            return tmp;
        }
    }
}
