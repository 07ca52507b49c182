/*
 * Builds or parses the calibration-data-write payload: an option byte followed by 64 bytes of
 * calibration data. When the option is ResetCalibrationData, the payload is that single byte
 * alone. OnDecode fills Option and Data from the bytes, and OnEncode rebuilds the same layout from
 * them.
 */
using System;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    [Obsolete]
    public class CalibrationDataWrite: CommandBase
    {
        /// <summary>
        /// Option value meaning reset; it is the only option that carries no data bytes.
        /// </summary>
        private const byte ResetCalibrationData = 0;

        public CalibrationDataWrite(): base(CommandCodes.CalibrationDataWrite)
        {
        }

        public CalibrationDataWrite(byte[] encodedData): base(encodedData, CommandCodes.CalibrationDataWrite)
        {
        }

        public CalibrationDataWrite(byte option, byte[] data): base(CommandCodes.CalibrationDataWrite)
        {
            Option = option;
            Data = data;

            EncodeContent();
        }

        public byte Option { get; private set; }

        public byte[] Data { get; private set; }

        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null)
                throw new ArgumentNullException("encodedData");

            if (encodedData.Length == 0)
                throw new ArgumentOutOfRangeException("encodedData");
            

            Option = encodedData[0];

            // Any other option needs 1 + 64 = 65 bytes; only bytes 1 to 64 are taken, so trailing
            // bytes are dropped.
            if (Option != ResetCalibrationData)
            {
                if (encodedData.Length < 65)
                    throw new ArgumentOutOfRangeException("encodedData");

                Data = encodedData.GetSubArray(1, 64);
            }
            else
                Data = null;


            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            if (Option == ResetCalibrationData)
                return new[] { Option };
            
            // A non-reset option has nothing to follow its option byte without Data.
            if (Data == null)
                throw new InvalidOperationException("No data to encode.");

            // The payload is Data.Length + 1 bytes, so the 64 bytes OnDecode produces give 65.
            var request = new byte[Data.Length + 1];

            request[0] = Option;
            Array.Copy(Data, 0, request, 1, Data.Length);


            return request;
        }
    }
}
