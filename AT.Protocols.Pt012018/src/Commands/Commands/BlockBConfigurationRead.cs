/*
 * Obsolete request whose payload is one byte holding a BlockBConfigurationReadOptions value. The
 * option constructor stores Option and then calls EncodeContent, which reaches OnEncode; OnDecode
 * is the matching reverse path.
 */
using System;
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    [Obsolete]
    public class BlockBConfigurationRead : CommandBase
    {
        public BlockBConfigurationReadOptions Option { get; private set; }
        #region Constructors

        public BlockBConfigurationRead() : base(CommandCodes.BlockBConfigurationRead)
        {
        }

        public BlockBConfigurationRead(byte[] encodedData) : base(encodedData, CommandCodes.BlockBConfigurationRead)
        {
        }

        public BlockBConfigurationRead(BlockBConfigurationReadOptions option) : base(CommandCodes.BlockBConfigurationRead)
        {
            Option = option;

            EncodeContent();
        }
        
        #endregion


        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null) throw new ArgumentNullException("encodedData");
            if (encodedData.Length == 0) throw new ArgumentOutOfRangeException("encodedData");

            // Only the first byte is read and any later bytes are ignored; an empty payload throws
            // instead of giving a default option.
            Option = (BlockBConfigurationReadOptions)encodedData[0];

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            return new[] { (byte)Option };
        }
    }
}
