/*
 * Request whose payload is a 4-byte ClientId. The uint constructor stores the id and then calls
 * EncodeContent, which reaches OnEncode to turn it into bytes; OnDecode reads it back from
 * received bytes, and both directions use the same conversion flag, so they mirror each other.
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
    /// Read Identifier (CMD: 82H RSP: 02H).
    /// </summary>
    public class IdentifierRead : CommandBase
    {
        #region constructors

        public IdentifierRead()
            : base(CommandCodes.IdentifierRead)
        {
        }

        public IdentifierRead(byte[] data)
            : base(data, CommandCodes.IdentifierRead)
        {
        }

        public IdentifierRead(UInt32 clientId)
            : base(CommandCodes.IdentifierRead)
        {
            // Set before EncodeContent, because OnEncode reads ClientId to build the payload.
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

            // At least four bytes are needed for the id; any bytes after the fourth are ignored.
            if (dataBytes.Length < 4)
            {
                throw new ArgumentOutOfRangeException("dataBytes");
            }

            ClientId = dataBytes.ToUInt32(true, 0, 4);

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            return ClientId.GetBytes(true, 4);
        }

        #endregion
        #endregion
    }

}
