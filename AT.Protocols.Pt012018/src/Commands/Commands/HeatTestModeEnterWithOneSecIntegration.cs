/*
 * Builds the command that enters heat test mode with one-second integration, whose payload is a
 * 4-byte client id. The client-id constructor stores the id and encodes it. OnDecode reads the id
 * back from the first four bytes.
 */
#region using
using System;
using System.Text;
using AT.Protocols.Pt012018.Commands.Commands.Bases;
using AT.Utils.Conversions;
#endregion

namespace AT.Protocols.Pt012018.Commands.Commands
{
    /// <summary>
    /// Enter heat test mode with 1 sec integration acquisition (CMD: C4H RSP: 84H).
    /// </summary>
    public class HeatTestModeEnterWithOneSecIntegration : CommandBase
    {
        #region constructors

        public HeatTestModeEnterWithOneSecIntegration()
            : base(CommandCodes.HeatTestModeEnterWithOneSecIntegration)
        {
        }

        public HeatTestModeEnterWithOneSecIntegration(byte[] data)
            : base(data, CommandCodes.HeatTestModeEnterWithOneSecIntegration)
        {
        }

        public HeatTestModeEnterWithOneSecIntegration(UInt32 clientId)
            : base(CommandCodes.HeatTestModeEnterWithOneSecIntegration)
        {
            ClientId = clientId;

            EncodeContent();
        }

        #endregion

        #region properties

        public UInt32 ClientId { get; private set; }

        #endregion

        #region methods

        #region methods private

        protected override object OnDecode(byte[] dataBytes)
        {
            if (dataBytes == null)
            {
                throw new ArgumentNullException("dataBytes");
            }

            // Fewer than 4 bytes throws; bytes after the id are ignored.
            if (dataBytes.Length < 4)
            {
                throw new ArgumentOutOfRangeException("dataBytes");
            }

            ClientId = dataBytes.ToUInt32(true, 0, 4);

            // After reading the id, decoding finishes by returning the base OnDecode result
            // instead of null.
            return base.OnDecode(dataBytes);
        }

        protected override byte[] OnEncode(object value)
        {
            return ClientId.GetBytes(true, 4);
        }

        #endregion
        #endregion
    }

}
