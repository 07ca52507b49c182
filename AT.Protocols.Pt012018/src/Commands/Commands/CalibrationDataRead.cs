/*
 * Holds the single option byte of the calibration-data-read request. The option constructor stores
 * it and encodes it as a one-byte payload, and OnDecode reads it back from byte 0, ignoring any
 * later bytes.
 */
using System;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    [Obsolete]
    public class CalibrationDataRead: CommandBase
    {
        public byte Option { get; private set; }

        public CalibrationDataRead(): base(CommandCodes.CalibrationDataRead)
        {
        }

        public CalibrationDataRead(byte[] encodedData): base(encodedData, CommandCodes.CalibrationDataRead)
        {
        }

        public CalibrationDataRead(byte option): base(CommandCodes.CalibrationDataRead)
        {
            Option = option;

            EncodeContent();
        }

        /// <summary>
        /// An empty payload is rejected because the option byte is required.
        /// </summary>
        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null)
                throw new ArgumentNullException("encodedData");

            if (encodedData.Length == 0)
                throw new ArgumentOutOfRangeException("encodedData");
            

            Option = encodedData[0];

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            return new[] { Option };
        }
    }
}
