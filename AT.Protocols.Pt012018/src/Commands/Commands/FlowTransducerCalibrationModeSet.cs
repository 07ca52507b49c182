/*
 * Builds the calibration mode switch as a 5-byte payload: a 4-byte client id and one flag byte.
 * The flag is strict. OnDecode accepts only 0 or 1 at index 4 and throws on anything else.
 * OnEncode writes 1 for true and leaves the zero-filled byte for false.
 */
#region using
using AT.Protocols.Pt012018.Commands.Commands.Bases;
using System;
using System.Text;
using AT.Utils.Conversions;
#endregion

namespace AT.Protocols.Pt012018.Commands.Commands
{
    /// <summary>
    /// Write flow reader's calibration mode (CMD: C2H RSP: 82H).
    /// </summary>
    public class FlowTransducerCalibrationModeSet : CommandBase
    {
        #region constructors

        public FlowTransducerCalibrationModeSet()
            : base(CommandCodes.FlowTransducerCalibrationModeSet)
        {
        }

        public FlowTransducerCalibrationModeSet(byte[] data)
            : base(data, CommandCodes.FlowTransducerCalibrationModeSet)
        {
        }

        public FlowTransducerCalibrationModeSet(UInt32 clientId, bool calibrationMode)
            : base(CommandCodes.FlowTransducerCalibrationModeSet)
        {
            ClientId = clientId;
            CalibrationMode = calibrationMode;

            EncodeContent();
        }

        #endregion

        #region properties

        public UInt32 ClientId { get; private set; }
        public bool CalibrationMode { get; private set; }

        #endregion

        #region methods

        #region methods private

        protected override object OnDecode(byte[] dataBytes)
        {
            if (dataBytes == null)
            {
                throw new ArgumentNullException("dataBytes");
            }

            // For example, a flag byte of 2 throws instead of being read as true.
            if (dataBytes.Length < 5 || dataBytes[4] > 1)
            {
                throw new ArgumentOutOfRangeException("dataBytes");
            }

            ClientId = dataBytes.ToUInt32(true, 0);
            CalibrationMode = (dataBytes[4] == 1);

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // A new array is all zeros, which already encodes a false mode.
            var result = new byte[5];

            ClientId.GetBytes(true, result, 0);
            if(CalibrationMode)
            {
                result[4] = 1;
            }

            return result;
        }

        #endregion
        #endregion
    }
}
