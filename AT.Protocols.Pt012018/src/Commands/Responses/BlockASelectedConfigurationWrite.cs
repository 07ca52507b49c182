/*
 * Response to the WriteBlockASelectedConfiguration command. It adds no fields or encoding of its
 * own, so every constructor only forwards the command code, with raw bytes or an error code, to
 * ResponseBase.
 */
using System;
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    [Obsolete("This is deprecated for PT-01, firmware version 02. Use CalibrationWithAdcParameters, " +
              "CalibrationWithTemperatures, AdditionalSensorParametersWrite and MeasurementParametersWrite instead.")]
    public class BlockASelectedConfigurationWrite : ResponseBase
    {
        /// <summary>
        /// Creates a response bound to the command code with nothing else set.
        /// </summary>
        public BlockASelectedConfigurationWrite()
            : base(CommandCodes.WriteBlockASelectedConfiguration)
        {}

        /// <summary>
        /// Builds the response from received bytes; ResponseBase handles them.
        /// </summary>
        public BlockASelectedConfigurationWrite(byte[] encodedData)
            : base(encodedData, CommandCodes.WriteBlockASelectedConfiguration)
        {}

        /// <summary>
        /// Builds a reply that reports the given error code.
        /// </summary>
        public BlockASelectedConfigurationWrite(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.WriteBlockASelectedConfiguration)
        {}
    }
}
