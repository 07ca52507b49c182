/*
 * Reply to the SnPrefixWrite command: it carries only its status, so ResponseBase decodes and encodes it.
 */
namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class SnPrefixWrite : ResponseBase
    {
        public SnPrefixWrite() : base(CommandCodes.SnPrefixWriteElf21) { }

        public SnPrefixWrite(byte[] data) : base(data, CommandCodes.SnPrefixWriteElf21) { }

        public SnPrefixWrite(ErrorCodes errorCode) : base(errorCode, CommandCodes.SnPrefixWriteElf21) { }
    }
}
