/*
 * Serialises three unsigned 32-bit values, ClientId, Th and Tl, as a fixed 12-byte little-endian
 * payload at offsets 0, 4 and 8. The value constructor stores them and encodes at once, while the
 * byte-array constructor passes the data to the base class. OnDecode reads the same offsets back
 * and ignores any bytes after the twelfth.
 */
using System;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    /// <summary>
    /// Represents the "Calibration with ADC parameters" command.
    /// </summary>
    public class CalibrationWithAdcParameters: CommandBase
	{
        public uint ClientId { get; private set; }

        public uint Th { get; private set; }

        public uint Tl { get; private set; }

        public CalibrationWithAdcParameters(): base(CommandCodes.CalibrationWithAdcParameters)
        {
        }

        public CalibrationWithAdcParameters(byte[] data): base(data, CommandCodes.CalibrationWithAdcParameters)
        {
        }

        public CalibrationWithAdcParameters(uint clientId, uint th, uint tl): base(CommandCodes.CalibrationWithAdcParameters)
        {
            ClientId = clientId;
            Th = th;
            Tl = tl;


            EncodeContent();
        }


		protected override object OnDecode(byte[] dataBytes)
        {
            if (dataBytes == null)
                throw new ArgumentNullException("dataBytes");

            // The three 4-byte fields need 12 bytes; shorter input is rejected before any read.
            if (dataBytes.Length < 12)
                throw new ArgumentOutOfRangeException("dataBytes");
            

            ClientId = BitConverterExtension.ToUInt32(dataBytes, true, 0);
            Th = BitConverterExtension.ToUInt32(dataBytes, true, 4);
		    Tl = BitConverterExtension.ToUInt32(dataBytes, true, 8);


			// The results are kept in the properties, so null is returned.
			return null;
		}


	    protected override byte[] OnEncode(object value)
        {
            // Fixed size: every value from 0 to uint.MaxValue fits its 4-byte slot, so no range
            // check is needed.
            var encodedData = new byte[12];

            BitConverterExtension.GetBytes(ClientId, true, encodedData, 0);
            BitConverterExtension.GetBytes(Th, true, encodedData, 4);
            BitConverterExtension.GetBytes(Tl, true, encodedData, 8);


	        return encodedData;
	    }
	}
}
