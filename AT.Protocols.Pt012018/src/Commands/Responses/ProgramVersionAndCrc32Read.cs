/*
 * Reply to the program version and CRC-32 read: the firmware version, the calculated and the
 * flash CRC-32, 4 bytes each.
 */
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    /// <summary>
    /// Three 4-byte unsigned fields in a 12-byte payload; it differs from ProgramVersionAndCrcRead
    /// only in the CRC widths, which there are 2 bytes each and give an 8-byte payload.
    /// </summary>
    public class ProgramVersionAndCrc32Read : ResponseBase
    {
        public ProgramVersionAndCrc32Read() : base(CommandCodes.ProgramVersionAndCrc32Read) { }

        public ProgramVersionAndCrc32Read(byte[] data) : base(data, CommandCodes.ProgramVersionAndCrc32Read) { }

        public ProgramVersionAndCrc32Read(ErrorCodes errorCode) : base(errorCode, CommandCodes.ProgramVersionAndCrc32Read) { }

        /// <summary>
        /// All three values are set before EncodeContent so OnEncode can read them.
        /// </summary>
        public ProgramVersionAndCrc32Read(uint firmwareVersion, uint calculatedCrc, uint flashCrc) : base(CommandCodes.ProgramVersionAndCrc32Read)
        {
            FirmwareVersion = firmwareVersion;
            CalculatedCrc = calculatedCrc;
            FlashCrc = flashCrc;
            EncodeContent();
        }

        public uint FirmwareVersion { get; private set; }

        public uint CalculatedCrc { get; private set; }

        public uint FlashCrc { get; private set; }

        protected override object OnDecode(byte[] encodedData)
        {
            // 12 is three 4-byte fields; an error reply leaves FirmwareVersion, CalculatedCrc and
            // FlashCrc at 0.
            if (IsErrorReply(encodedData, 12)) return null;
            FirmwareVersion = encodedData.ToUInt32(true, 0);
            CalculatedCrc = encodedData.ToUInt32(true, 4);
            FlashCrc = encodedData.ToUInt32(true, 8);
            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            if (StatusCode != ErrorCodes.NoError) return base.OnEncode(value);
            var data = new byte[12];
            // Offsets 0, 4 and 8 must match those read in OnDecode; this class only carries the
            // two CRCs and does not compare CalculatedCrc with FlashCrc.
            FirmwareVersion.GetBytes(true, data, 0);
            CalculatedCrc.GetBytes(true, data, 4);
            FlashCrc.GetBytes(true, data, 8);
            return data;
        }
    }
}
