/*
 * Reply to the NetworkNumberReadWrite command: it carries only its status, so ResponseBase decodes and encodes it.
 */
namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class NetworkNumberReadWrite : ResponseBase
    {
        public NetworkNumberReadWrite() : base(CommandCodes.NetworkNumberReadWrite) { }

        public NetworkNumberReadWrite(byte[] data) : base(data, CommandCodes.NetworkNumberReadWrite) { }

        public NetworkNumberReadWrite(ErrorCodes errorCode) : base(errorCode, CommandCodes.NetworkNumberReadWrite) { }
    }
}
