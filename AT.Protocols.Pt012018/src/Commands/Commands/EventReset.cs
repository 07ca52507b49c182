/*
 * Builds the event reset command, whose payload is a 4-byte client id. The client-id constructor
 * encodes the id, and OnDecode reads it back from the first four bytes.
 */
using AT.Protocols.Pt012018.Commands.Commands.Bases;
using AT.Utils.Conversions;
using System;
using System.Text;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class EventReset : CommandBase
    {
        #region constructors

        public EventReset()
            : base(CommandCodes.EventReset)
        {
        }

        public EventReset(byte[] data)
            : base(data, CommandCodes.EventReset)
        {
        }

        public EventReset(UInt32 clientId) : base(CommandCodes.EventReset)
        {
            ClientId = clientId;

            EncodeContent();
        }

        #endregion

        #region properties

        public UInt32 ClientId { get; private set; }

        #endregion

        #region methods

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

            // Unlike most decoders here, it finishes by returning the base OnDecode result rather
            // than null.
            return base.OnDecode(dataBytes);
        }

        protected override byte[] OnEncode(object value)
        {
            return ClientId.GetBytes(true, 4);
        }

        #endregion
    }
}
