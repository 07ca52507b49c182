/*
 * Encodes and decodes the metrologic parameters write command as a 6-byte payload. It holds a
 * little-endian client id in bytes 0 to 3, a PulseOutputUnits code in byte 4 and a
 * PulseOutputTypes code in byte 5. The value constructor sets all three properties before
 * encoding, and OnDecode reads the same offsets back.
 */
using System;

using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;


namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class MetrologicParametersWrite : CommandBase
    {
        public MetrologicParametersWrite() : base(CommandCodes.MetrologicParametersWrite)
        { }

        public MetrologicParametersWrite(byte[] data) : base(data, CommandCodes.MetrologicParametersWrite)
        { }

        public MetrologicParametersWrite(uint clientId, PulseOutputUnits unit, PulseOutputTypes pulseOutputType) : base(CommandCodes.MetrologicParametersWrite)
        {
            ClientId = clientId;
            Unit = unit;
            PulseOutputType = pulseOutputType;

            EncodeContent();
        }

        public uint ClientId { get; private set; }
        public PulseOutputUnits Unit { get; private set; }
        public PulseOutputTypes PulseOutputType { get; private set; }


        protected override object OnDecode(byte[] dataBytes)
        {
            if (dataBytes == null) throw new ArgumentNullException("dataBytes");
            // Only the length is validated. Both enum bytes are cast as they are, and trailing
            // bytes are ignored.
            if (dataBytes.Length < 6) throw new ArgumentOutOfRangeException("dataBytes");

            ClientId = dataBytes.ToUInt32(isLittleEndian: true, length: 4, startIndex: 0);
            Unit = (PulseOutputUnits)dataBytes[4];
            PulseOutputType = (PulseOutputTypes)dataBytes[5];

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            var data = new byte[6];

            ClientId.GetBytes(length: 4, isLittleEndian: true, bytes: data, startIndex: 0);
            data[4] = (byte)Unit;
            data[5] = (byte)PulseOutputType;

            return data;
        }
    }
}
