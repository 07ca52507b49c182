/*
 * Binds AutocalibrationBase to the CalibrationWithAdcParameters command code. All decoding,
 * encoding and storage of the calibration values live in the base class. The four constructors
 * mirror the base: empty, error code, raw bytes, or the twelve explicit values.
 */
using AT.Protocols.Pt012018.Commands.Responses.Bases;
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class CalibrationWithAdcParameters : AutocalibrationBase
    {
        public CalibrationWithAdcParameters()
            : base(CommandCodes.CalibrationWithAdcParameters)
        {}

        public CalibrationWithAdcParameters(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.CalibrationWithAdcParameters)
        {}

        /// <summary>
        /// Raw reply bytes are handed to the base class together with this command code.
        /// </summary>
        public CalibrationWithAdcParameters(byte[] data)
            : base(data, CommandCodes.CalibrationWithAdcParameters)
        {}

        /// <summary>
        /// The twelve values are forwarded in the order the base constructor takes them; cb is the
        /// only signed one.
        /// </summary>
        public CalibrationWithAdcParameters(uint thAdc, uint tlAdc, uint th, uint tl, uint temperatureSupply, uint temperatureReturn,
                                            uint r1Adc, uint r2Adc, uint ca, int cb, uint refL, uint refH)
            : base(thAdc, tlAdc, th, tl, temperatureSupply, temperatureReturn, r1Adc, r2Adc, ca, cb, refL, refH, CommandCodes.CalibrationWithAdcParameters)
        {}
    }
}
