/*
 * Holds the option of a temperature-correction read request. The option constructor stores it and
 * encodes it as one byte, and OnDecode casts byte 0 back to
 * CalibrationTemperatureCorrectionOptions. The cast accepts any byte value, including values with
 * no named enum member, and bytes after the first are ignored.
 */
using System;
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    [Obsolete]
    public class CalibrationTemperatureCorrectionRead: CommandBase
    {        
        public CalibrationTemperatureCorrectionOptions Option { get; private set; }
        
        public CalibrationTemperatureCorrectionRead(): base(CommandCodes.CalibrationTemperatureCorrectionRead)
        {
        }

        public CalibrationTemperatureCorrectionRead(byte[] encodedData): base(encodedData, CommandCodes.CalibrationTemperatureCorrectionRead)
        {
        }

        public CalibrationTemperatureCorrectionRead(CalibrationTemperatureCorrectionOptions option): base(CommandCodes.CalibrationTemperatureCorrectionRead)
        {
            Option = option;

            EncodeContent();
        }

        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null)
                throw new ArgumentNullException("encodedData");

            if (encodedData.Length == 0)
                throw new ArgumentOutOfRangeException("encodedData");

            
            Option = (CalibrationTemperatureCorrectionOptions)encodedData[0];

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // The enum is written as a single byte, matching the one byte OnDecode reads.
            return new[] {(byte) Option};
        }
    }
}
