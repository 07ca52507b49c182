/*
 * Reply to the VirtualJumperSet command: it carries only its status, so ResponseBase decodes and encodes it.
 */
namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class VirtualJumperSet : ResponseBase
    {
        public VirtualJumperSet() : base(CommandCodes.VirtualJumperSet) { }

        public VirtualJumperSet(byte[] data) : base(data, CommandCodes.VirtualJumperSet) { }

        public VirtualJumperSet(ErrorCodes errorCode) : base(errorCode, CommandCodes.VirtualJumperSet) { }
    }
}
