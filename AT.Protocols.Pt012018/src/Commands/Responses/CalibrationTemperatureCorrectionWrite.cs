/*
 * Response to the WriteCalibrationTemperatureCorrection command. It has no fields or encoding
 * overrides; each constructor forwards the command code, with raw bytes or an error code, to
 * ResponseBase.
 */
using System;
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    [Obsolete("This is deprecated for PT-01, firmware version 02. Use CalibrationWithTemperatures " +
              "instead.")]
    public class CalibrationTemperatureCorrectionWrite : ResponseBase
    {
        /// <summary>
        /// Creates a response bound to the command code only.
        /// </summary>
        public CalibrationTemperatureCorrectionWrite()
            : base(CommandCodes.WriteCalibrationTemperatureCorrection)
        {}

        public CalibrationTemperatureCorrectionWrite(byte[] encodedData)
            : base(encodedData, CommandCodes.WriteCalibrationTemperatureCorrection)
        {}

        /// <summary>
        /// Builds a reply that reports the given error code.
        /// </summary>
        public CalibrationTemperatureCorrectionWrite(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.WriteCalibrationTemperatureCorrection)
        {}
    }
}
