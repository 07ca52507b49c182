/*
 * Response to the WriteBlockBConfiguration command. It adds no properties and no OnDecode or
 * OnEncode override, so every constructor just forwards the command code, with raw bytes or an
 * error code, to ResponseBase.
 */
using System;
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    [Obsolete("This is deprecated for PT-01, firmware version 02. Use CalibrationWithAdcParameters, " +
              "CalibrationWithTemperatures, NetworkParameters, AdditionalSensorParametersRead, " +
              "ModemParametersRead, MeasurementParametersRead and ArchiveParametersRead instead.")]
    public class BlockBConfigurationWrite : ResponseBase
    {
        /// <summary>
        /// Creates a response bound to the command code with nothing else set.
        /// </summary>
        public BlockBConfigurationWrite()
            : base(CommandCodes.WriteBlockBConfiguration)
        {}

        /// <summary>
        /// Builds the response from received bytes; ResponseBase handles them.
        /// </summary>
        public BlockBConfigurationWrite(byte[] encodedData)
            : base(encodedData, CommandCodes.WriteBlockBConfiguration)
        {}

        /// <summary>
        /// Builds a reply that reports the given error code.
        /// </summary>
        public BlockBConfigurationWrite(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.WriteBlockBConfiguration)
        {}
    }
}
