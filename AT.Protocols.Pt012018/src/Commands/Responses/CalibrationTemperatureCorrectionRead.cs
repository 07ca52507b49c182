/*
 * Decodes and encodes the reply to ReadCalibrationTemperatureCorrection, which comes in one of two
 * sizes. A 208-byte payload is split into a TemperatureCorrectionData with two 101-byte correction
 * tables and three 16-bit switch points. A 404-byte payload is kept whole as
 * ApproximationCoefficients. After a decode, at most one of the two properties is non-null.
 * OnEncode writes the structured form if it is present, otherwise the raw coefficients, and throws
 * if neither is set.
 */
using StatusCodes = AT.Protocols.Pt012018.ErrorCodes;
using System;
using AT.Protocols.Pt012018.Data;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    [Obsolete("This is deprecated for PT-01, firmware version 02. Use CalibrationWithTemperatures " +
              "instead.")]
    public class CalibrationTemperatureCorrectionRead : ResponseBase
    {
        /// <summary>
        /// Set when the 208-byte layout was decoded or passed to the constructor. It is null after
        /// a 404-byte decode or an error reply.
        /// </summary>
        public TemperatureCorrectionData TemperatureCorrectionData
        {
            get;
            private set;
        }

        /// <summary>
        /// Holds the full 404-byte payload when that size was decoded, and null otherwise.
        /// </summary>
        public byte[] ApproximationCoefficients
        {
            get;
            private set;
        }

        public CalibrationTemperatureCorrectionRead()
            : base(CommandCodes.ReadCalibrationTemperatureCorrection)
        {}

        public CalibrationTemperatureCorrectionRead(byte[] encodedData)
            : base(encodedData, CommandCodes.ReadCalibrationTemperatureCorrection)
        {}

        /// <summary>
        /// Only the structured data is set here, so OnEncode will produce the 208-byte layout. It
        /// is assigned before EncodeContent because OnEncode reads this property.
        /// </summary>
        public CalibrationTemperatureCorrectionRead(TemperatureCorrectionData temperatureCorrectionData)
            : base(CommandCodes.ReadCalibrationTemperatureCorrection)
        {
            TemperatureCorrectionData = temperatureCorrectionData;

            EncodeContent();
        }

        public CalibrationTemperatureCorrectionRead(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.ReadCalibrationTemperatureCorrection)
        {}

        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null)
            {
                throw new ArgumentNullException("encodedData");
            }

            // The base decode runs first so StatusCode is available for the error-reply test.
            base.OnDecode(encodedData);
            // An error reply is recognised only as a non-Ok status with exactly 2 bytes. Both
            // properties are cleared so earlier data cannot leak through.
            if ((StatusCode != StatusCodes.Ok) && (encodedData.Length == 2))
            {
                TemperatureCorrectionData = null;
                ApproximationCoefficients = null;
                return null;
            }

            // Layout of 208 bytes: table one at 0..100, table two at 101..201, then three ushorts
            // at 202, 204 and 206 (101 + 101 + 3 × 2 = 208).
            if (encodedData.Length == 208)
            {
                ApproximationCoefficients = null;
                TemperatureCorrectionData = new TemperatureCorrectionData(ArrayExtensions.GetSubArray(encodedData, 0, 101),
                                                                          ArrayExtensions.GetSubArray(encodedData, 101, 101),
                                                                          BitConverterExtension.ToUInt16(encodedData, true, 202),
                                                                          BitConverterExtension.ToUInt16(encodedData, true, 204),
                                                                          BitConverterExtension.ToUInt16(encodedData, true, 206));
            }
            else if (encodedData.Length == 404)
            {
                TemperatureCorrectionData = null;
                ApproximationCoefficients = ArrayExtensions.Clone(encodedData);
            }
            else
            {
                throw new ArgumentOutOfRangeException("encodedData");
            }

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            if (StatusCode != StatusCodes.Ok)
            {
                return base.OnEncode(value);
            }

            // The structured data takes precedence over raw coefficients when both could be set.
            if (TemperatureCorrectionData != null)
            {
                var result = new byte[208];

                // Each table is copied at its fixed offset (0 and 101) using the source array's
                // own length. The switch points then go into the last six bytes, mirroring
                // OnDecode.
                Array.Copy(TemperatureCorrectionData.ZeroToFlowLCorrection, 0,
                           result, 0, TemperatureCorrectionData.ZeroToFlowLCorrection.Length);
                Array.Copy(TemperatureCorrectionData.FlowHToFlowMaxCorrection, 0,
                           result, 101, TemperatureCorrectionData.FlowHToFlowMaxCorrection.Length);
                BitConverterExtension.GetBytes(TemperatureCorrectionData.FlowLSwitchPoint, true, result, 202);
                BitConverterExtension.GetBytes(TemperatureCorrectionData.FlowMSwitchPoint, true, result, 204);
                BitConverterExtension.GetBytes(TemperatureCorrectionData.FlowHSwitchPoint, true, result, 206);

                return result;
            }

            if (ApproximationCoefficients != null)
            {
                return ArrayExtensions.Clone(ApproximationCoefficients);
            }

            // The status is Ok but neither form was ever set, so there is no payload to produce.
            throw new InvalidOperationException("No data to encode.");
        }
    }
}
