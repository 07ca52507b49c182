/*
 * Encodes and decodes the autocalibration write payload. Five 4-byte values lie back to back in 20
 * bytes: a client id, RefL, RefH, Ca and the signed Cb. The value constructor sets them and calls
 * EncodeContent, and OnDecode reads them back at the same offsets with the same true flag.
 */
using System;
using AT.Utils.Conversions;
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class AutocalibrationWrite : CommandBase
    {
        public AutocalibrationWrite() : base(CommandCodes.AutocalibrationWrite)
        {
        }

        public AutocalibrationWrite(byte[] data) : base(data, CommandCodes.AutocalibrationWrite)
        {
        }

        public AutocalibrationWrite(
            uint clientId,
            uint refL,
            uint refH,
            uint ca,
            int cb
            ) : base(CommandCodes.AutocalibrationWrite)
        {
            ClientId = clientId;
            RefL = refL;
            RefH = refH;
            Ca = ca;
            Cb = cb;

            EncodeContent();
        }

        public uint ClientId { get; private set; }

        public uint RefL { get; private set; }

        public uint RefH { get; private set; }

        public uint Ca { get; private set; }

        public int Cb { get; private set; }


        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null) throw new ArgumentNullException("encodedData");
            if (encodedData.Length < 20) throw new ArgumentOutOfRangeException("encodedData");

            // No offset is given here, so ClientId comes from the start of the buffer, matching
            // the write at offset 0 in OnEncode.
            ClientId = encodedData.ToUInt32(true);
            RefL = encodedData.ToUInt32(true, 4);
            RefH = encodedData.ToUInt32(true, 8);
            Ca = encodedData.ToUInt32(true, 12);
            // Cb is the only signed field. Because it is read with ToInt32, a stored -1 comes back
            // as -1 rather than 4294967295.
            Cb = encodedData.ToInt32(true, 16);

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // Offsets step by four (0, 4, 8, 12, 16), giving the 20 bytes that OnDecode requires.
            var tmp = new byte[20];

            ClientId.GetBytes(true, tmp, 0);
            RefL.GetBytes(true, tmp, 4);
            RefH.GetBytes(true, tmp, 8);
            Ca.GetBytes(true, tmp, 12);
            Cb.GetBytes(true, tmp, 16);

            return tmp;
        }
    }
}
