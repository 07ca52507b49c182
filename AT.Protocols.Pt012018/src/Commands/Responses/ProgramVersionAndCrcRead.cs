/*
 * Reply to the program version and CRC read: the firmware version (4 bytes), the CRC the meter
 * calculates over its program and the CRC stored in its flash (2 bytes each).
 */
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    /// <summary>
    /// An 8-byte payload: a 4-byte FirmwareVersion followed by two 2-byte CRCs, so the CRC offsets
    /// are 4 and 6, not the 4 and 8 of ProgramVersionAndCrc32Read.
    /// </summary>
    public class ProgramVersionAndCrcRead : ResponseBase
    {
        public ProgramVersionAndCrcRead() : base(CommandCodes.ProgramVersionAndCrcRead) { }

        public ProgramVersionAndCrcRead(byte[] data) : base(data, CommandCodes.ProgramVersionAndCrcRead) { }

        public ProgramVersionAndCrcRead(ErrorCodes errorCode) : base(errorCode, CommandCodes.ProgramVersionAndCrcRead) { }

        /// <summary>
        /// The CRC parameters are ushort, so a 32-bit value cannot be passed here without an
        /// explicit narrowing cast.
        /// </summary>
        public ProgramVersionAndCrcRead(uint firmwareVersion, ushort calculatedCrc, ushort flashCrc) : base(CommandCodes.ProgramVersionAndCrcRead)
        {
            FirmwareVersion = firmwareVersion;
            CalculatedCrc = calculatedCrc;
            FlashCrc = flashCrc;
            EncodeContent();
        }

        public uint FirmwareVersion { get; private set; }

        public ushort CalculatedCrc { get; private set; }

        public ushort FlashCrc { get; private set; }

        protected override object OnDecode(byte[] encodedData)
        {
            // 8 = 4 + 2 + 2; on an error reply decoding stops and the three properties stay 0.
            if (IsErrorReply(encodedData, 8)) return null;
            FirmwareVersion = encodedData.ToUInt32(true, 0);
            CalculatedCrc = encodedData.ToUInt16(true, 4);
            FlashCrc = encodedData.ToUInt16(true, 6);
            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            if (StatusCode != ErrorCodes.NoError) return base.OnEncode(value);
            var data = new byte[8];
            FirmwareVersion.GetBytes(true, data, 0);
            // CalculatedCrc fills bytes 4 and 5 and FlashCrc bytes 6 and 7, after the 4-byte
            // version.
            CalculatedCrc.GetBytes(true, data, 4);
            FlashCrc.GetBytes(true, data, 6);
            return data;
        }
    }
}
