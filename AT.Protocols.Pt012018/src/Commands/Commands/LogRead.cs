/*
 * Builds and parses the log read request, a 3-byte payload with a LogTypes code in byte 0 and a
 * 16-bit log index in bytes 1 and 2, little-endian. OnDecode and OnEncode mirror each other byte
 * for byte.
 */
using System;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class LogRead : CommandBase
    {
        public LogRead() : base(CommandCodes.LogRead)
        { }

        public LogRead(byte[] data) : base(data, CommandCodes.LogRead)
        { }

        public LogRead(LogTypes logType, ushort logIndex) : base(CommandCodes.LogRead)
        {
            LogType = logType;
            LogIndex = logIndex;

            EncodeContent();
        }

        public LogTypes LogType { get; private set; }
        public ushort LogIndex { get; private set; }


        protected override object OnDecode(byte[] dataBytes)
        {
            if (dataBytes == null) throw new ArgumentNullException("dataBytes");
            if (dataBytes.Length < 3) throw new ArgumentOutOfRangeException("dataBytes");

            LogType = (LogTypes)dataBytes[0];
            // Because the order is little-endian, index 300 (0x012C) arrives as bytes 0x2C then
            // 0x01 at offsets 1 and 2.
            LogIndex = dataBytes.ToUInt16(isLittleEndian: true, startIndex: 1);

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            var data = new byte[3];

            data[0] = (byte)LogType;
            // Writing into the pre-sized array at offset 1 keeps byte 0 free for the log type set
            // just above.
            LogIndex.GetBytes(isLittleEndian: true, bytes: data, startIndex: 1);

            return data;
        }
    }
}
