/*
 * Response to the WriteCalibrationData command. It has no fields and no encoding overrides; each
 * constructor passes the command code, with raw bytes or an error code, to ResponseBase.
 */
using System;
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    [Obsolete("This is deprecated for PT-01, firmware version 02. Use CalibrationWithAdcParameters and " +
              "CalibrationWithTemperatures instead.")]
    public class CalibrationDataWrite : ResponseBase
    {
        /// <summary>
        /// Creates a response bound to the command code only.
        /// </summary>
        public CalibrationDataWrite()
            : base(CommandCodes.WriteCalibrationData)
        {}

        public CalibrationDataWrite(byte[] encodedData)
            : base(encodedData, CommandCodes.WriteCalibrationData)
        {}

        /// <summary>
        /// Builds a reply that reports the given error code.
        /// </summary>
        public CalibrationDataWrite(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.WriteCalibrationData)
        {}
    }
}
