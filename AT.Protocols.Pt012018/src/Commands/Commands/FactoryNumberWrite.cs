/*
 * Builds a factory number write whose 4-byte payload holds only the factory number, with no client
 * id. The numeric constructor stores and encodes the value. OnDecode reads it from the first four
 * bytes and throws on null or shorter input.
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
    /// Write factory number (CMD: 80H RSP: 00H).
    /// </summary>
    public class FactoryNumberWrite : CommandBase
    {
        #region constructors

        public FactoryNumberWrite()
            : base(CommandCodes.FactoryNumberWrite)
        {
        }

        public FactoryNumberWrite(byte[] data)
            : base(data, CommandCodes.FactoryNumberWrite)
        {
        }

        public FactoryNumberWrite(UInt32 factoryNumber)
            : base(CommandCodes.FactoryNumberWrite)
        {
            FactoryNumber = factoryNumber;

            EncodeContent();
        }

        #endregion

        #region properties

        public UInt32 FactoryNumber { get; private set; }

        #endregion

        #region methods

        #region methods private

        protected override object OnDecode(byte[] dataBytes)
        {
            if (dataBytes == null)
            {
                throw new ArgumentNullException("dataBytes");
            }

            if (dataBytes.Length < 4)
            {
                throw new ArgumentOutOfRangeException("dataBytes");
            }

            FactoryNumber = dataBytes.ToUInt32(true, 0, 4);

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // Always 4 bytes, the length OnDecode requires.
            return FactoryNumber.GetBytes(true, 4);
        }

        #endregion
        #endregion
    }
}
