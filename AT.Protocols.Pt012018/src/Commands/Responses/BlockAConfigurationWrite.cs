/*
 * Response to the WriteBlockAConfiguration command. It declares no properties and overrides
 * neither OnDecode nor OnEncode, so each constructor only passes the command code, with raw bytes
 * or an error code, to ResponseBase.
 */
using System;
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    [Obsolete("This is deprecated for PT-01, firmware version 02. Use CalibrationWithAdcParameters, " +
              "CalibrationWithTemperatures, NetworkParameters, AdditionalSensorParametersWrite, ModemParametersWrite " +
              "and MeasurementParametersWrite instead.")]
    public class BlockAConfigurationWrite : ResponseBase
    {
        /// <summary>
        /// Creates a response bound to the command code with nothing else set.
        /// </summary>
        public BlockAConfigurationWrite()
            : base(CommandCodes.WriteBlockAConfiguration)
        {}

        /// <summary>
        /// Builds the response from received bytes; interpreting them is left to ResponseBase.
        /// </summary>
        public BlockAConfigurationWrite(byte[] encodedData)
            : base(encodedData, CommandCodes.WriteBlockAConfiguration)
        {}

        /// <summary>
        /// Builds a reply that reports the given error code.
        /// </summary>
        public BlockAConfigurationWrite(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.WriteBlockAConfiguration)
        {}
    }
}
