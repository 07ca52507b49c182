/*
 * Reply to the MetrologicParametersWrite command: it carries only its status, so ResponseBase decodes and encodes it.
 */
namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class MetrologicParametersWrite : ResponseBase
    {
        public MetrologicParametersWrite() : base(CommandCodes.MetrologicParametersWrite) { }

        public MetrologicParametersWrite(byte[] data) : base(data, CommandCodes.MetrologicParametersWrite) { }

        public MetrologicParametersWrite(ErrorCodes errorCode) : base(errorCode, CommandCodes.MetrologicParametersWrite) { }
    }
}
