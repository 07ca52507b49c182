/*
 * Builds the legalization mode switch as a 5-byte payload: a 4-byte client id followed by one flag
 * byte. The two-argument constructor stores both values and encodes them. OnDecode accepts only 0
 * or 1 in the flag byte and throws for other values, null or input shorter than 5 bytes.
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
    /// Write flow reader's legalization mode (CMD: C3H RSP: 83H).
    /// </summary>
    public class FlowTransducerLegalizationModeSet : CommandBase
    {
        #region constructors

        public FlowTransducerLegalizationModeSet()
            : base(CommandCodes.FlowTransducerLegalizationModeSet)
        {
        }

        public FlowTransducerLegalizationModeSet(byte[] data)
            : base(data, CommandCodes.FlowTransducerLegalizationModeSet)
        {
        }

        public FlowTransducerLegalizationModeSet(UInt32 clientId, bool legalizationMode)
            : base(CommandCodes.FlowTransducerLegalizationModeSet)
        {
            ClientId = clientId;
            LegalizationMode = legalizationMode;

            EncodeContent();
        }

        #endregion

        #region properties

        public UInt32 ClientId { get; private set; }
        public bool LegalizationMode { get; private set; }

        #endregion

        #region methods

        #region methods private

        protected override object OnDecode(byte[] dataBytes)
        {
            if (dataBytes == null)
            {
                throw new ArgumentNullException("dataBytes");
            }

            // For example, a flag byte of 2 throws rather than being read as true; bytes after
            // index 4 are ignored.
            if (dataBytes.Length < 5 || dataBytes[4] > 1)
            {
                throw new ArgumentOutOfRangeException("dataBytes");
            }

            ClientId = dataBytes.ToUInt32(true, 0);
            LegalizationMode = (dataBytes[4] == 1);

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // Zero-filled, so false needs no write and byte 4 is set only for true.
            var result = new byte[5];

            ClientId.GetBytes(true, result, 0);
            if(LegalizationMode)
            {
                result[4] = 1;
            }

            return result;
        }

        #endregion
        #endregion
    }
}
