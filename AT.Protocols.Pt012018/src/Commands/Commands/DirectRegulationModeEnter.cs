/*
 * Builds the command that enters direct regulation mode, whose only payload is a 4-byte client id.
 * The client-id constructor stores the id and encodes it. OnDecode reads the id back from the
 * first four bytes, passing the same flag used when encoding.
 */
#region using
using AT.Protocols.Pt012018.Commands.Commands.Bases;
using AT.Utils.Conversions;
using System;
using System.Text;
#endregion

namespace AT.Protocols.Pt012018.Commands.Commands
{
    /// <summary>
    /// Enter direct regulation mode: first test code (CMD: B3H RSP: 73H).
    /// </summary>
    public class DirectRegulationModeEnter : CommandBase
    {
        #region constructors

        public DirectRegulationModeEnter()
            : base(CommandCodes.DirectRegulationModeEnter1)
        {
        }

        public DirectRegulationModeEnter(byte[] encodedData)
            : base(encodedData, CommandCodes.DirectRegulationModeEnter1)
        {
        }

        public DirectRegulationModeEnter(UInt32 clientId)
            : base(CommandCodes.DirectRegulationModeEnter1)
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

            // Fewer than 4 bytes throws; any bytes after the fourth are ignored.
            if (dataBytes.Length < 4)
            {
                throw new ArgumentOutOfRangeException("dataBytes");
            }

            ClientId = dataBytes.ToUInt32(true, 0);

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // Always returns exactly 4 bytes, the length OnDecode requires.
            return ClientId.GetBytes(true, 4);
        }

        #endregion
        #endregion
    }
}
