/*
 * Request with an optional one-byte Command payload. A null Command encodes to an empty payload
 * and an empty payload decodes back to null, so the two directions round-trip. The byte?
 * constructor stores the value before EncodeContent so that OnEncode sees it.
 */
using System;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class NormalizedCoefficientsReadElf1 : CommandBase
    {
        public byte? Command { get; private set; }

        public NormalizedCoefficientsReadElf1() : base(CommandCodes.NormalizedCoefficientsReadELF1)
        { }

        public NormalizedCoefficientsReadElf1(byte[] encodedData)
            : base(encodedData, CommandCodes.NormalizedCoefficientsReadELF1)
        { }

        public NormalizedCoefficientsReadElf1(byte? command) : base(CommandCodes.NormalizedCoefficientsReadELF1)
        {
            Command = command;

            EncodeContent();
        }


        protected override object OnDecode(byte[] dataBytes)
        {
            if (dataBytes == null) throw new ArgumentNullException("dataBytes");

            // An empty payload is valid and means no command byte; otherwise only the first byte
            // is kept.
            Command = dataBytes.Length == 0 ? (byte?)null : dataBytes[0];

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            return Command.HasValue ? new[] { Command.Value } : new byte[] { };
        }
    }
}
