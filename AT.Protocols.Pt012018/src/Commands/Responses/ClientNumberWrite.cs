/*
 * Response to the ClientNumberWrite command. It has no fields of its own; each constructor passes
 * the command code, with raw bytes or an error code, to ResponseBase.
 */
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class ClientNumberWrite : ResponseBase
    {
        public ClientNumberWrite()
            : base(CommandCodes.ClientNumberWrite)
        {}

        public ClientNumberWrite(byte[] data)
            : base(data, CommandCodes.ClientNumberWrite)
        {}

        /// <summary>
        /// Builds a reply that reports the given error code.
        /// </summary>
        public ClientNumberWrite(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.ClientNumberWrite)
        {}
    }
}
