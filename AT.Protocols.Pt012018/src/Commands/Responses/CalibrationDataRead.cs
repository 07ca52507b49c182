/*
 * Reads a fixed 64-byte calibration block from a ReadCalibrationData reply and writes it back out
 * unchanged. OnDecode either recognises a two-byte error reply or keeps the first 64 bytes in
 * Data. OnEncode defers to the base class for error replies and otherwise emits Data.
 */
using StatusCodes = AT.Protocols.Pt012018.ErrorCodes;
using System;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    [Obsolete("This is deprecated for PT-01, firmware version 02. Use CalibrationWithAdcParameters and " +
              "CalibrationWithTemperatures instead.")]
    public class CalibrationDataRead : ResponseBase
    {
        /// <summary>
        /// Holds the 64 calibration bytes. Only OnDecode assigns it, so a response built with the
        /// parameterless constructor has nothing to encode.
        /// </summary>
        public byte[] Data
        {
            get;
            private set;
        }

        public CalibrationDataRead()
            : base(CommandCodes.ReadCalibrationData)
        {}

        public CalibrationDataRead(byte[] encodedData)
            : base(encodedData, CommandCodes.ReadCalibrationData)
        {}

        public CalibrationDataRead(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.ReadCalibrationData)
        {}

        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null)
            {
                throw new ArgumentNullException("encodedData");
            }

            // The base decode runs first so StatusCode is known before the length checks.
            base.OnDecode(encodedData);
            // A reply counts as an error only if it has a non-Ok status and is exactly 2 bytes
            // long. A non-Ok reply of any other length still goes through the size check below.
            if ((StatusCode != StatusCodes.Ok) && (encodedData.Length == 2))
            {
                Data = null;
                return null;
            }

            // Any payload under 64 bytes is rejected. For longer ones, only bytes 0..63 are kept,
            // so a 70-byte payload drops its last 6 bytes.
            if (encodedData.Length < 64)
            {
                throw new ArgumentOutOfRangeException("encodedData");
            }

            Data = ArrayExtensions.GetSubArray(encodedData, 0, 64);

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            if (StatusCode != StatusCodes.Ok)
            {
                return base.OnEncode(value);
            }

            // With an Ok status and no decoded block there is nothing to send, so this throws.
            if (Data == null)
            {
                throw new InvalidOperationException("No data to encode.");
            }

            return ArrayExtensions.Clone(Data);
        }
    }
}
