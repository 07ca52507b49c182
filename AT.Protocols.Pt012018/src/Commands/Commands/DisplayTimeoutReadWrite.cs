/*
 * Builds a 5-byte payload made of a 4-byte client id followed by a single timeout byte. The
 * two-argument constructor stores both values and encodes them at offsets 0 and 4. OnDecode reads
 * them back from the same offsets and rejects payloads shorter than 5 bytes.
 */
using AT.Protocols.Pt012018.Commands.Commands.Bases;
using AT.Utils.Conversions;
using System;
using System.Text;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class DisplayTimeoutReadWrite : CommandBase
    {
        #region constructors

        public DisplayTimeoutReadWrite()
            : base(CommandCodes.DisplayTimeoutReadWrite)
        {
        }

        public DisplayTimeoutReadWrite(byte[] data)
            : base(data, CommandCodes.DisplayTimeoutReadWrite)
        {
        }

        public DisplayTimeoutReadWrite(UInt32 clientId, byte timeout)
            : base(CommandCodes.DisplayTimeoutReadWrite)
        {
            ClientId = clientId;
            Timeout = timeout;
            EncodeContent();
        }

        #endregion

        #region properties

        public UInt32 ClientId { get; private set; }
        public byte Timeout { get; private set; }

        #endregion

        #region methods

        protected override object OnDecode(byte[] dataBytes)
        {
            if (dataBytes == null)
            {
                throw new ArgumentNullException("dataBytes");
            }
            if (dataBytes.Length < 5)
            {
                throw new ArgumentOutOfRangeException("dataBytes");
            }

            ClientId = dataBytes.ToUInt32(true, 0);
            Timeout = dataBytes[4];

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // GetBytes writes the client id in place into bytes 0 to 3, and byte 4 takes the
            // timeout.
            var result = new byte[5];

            ClientId.GetBytes(true, result, 0);
            result[4] = Timeout;

            return result;
        }

        #endregion
    }
}
