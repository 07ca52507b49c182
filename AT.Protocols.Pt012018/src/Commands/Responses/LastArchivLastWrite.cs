/*
 * Status-only reply to the last archive write command. The three constructors only forward the
 * command code, raw data or an error code.
 */
using AT.Protocols.Pt012018.Enums;


namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class LastArchivLastWrite : ResponseBase
    {
        public LastArchivLastWrite()
            : base(CommandCodes.LastArchivLastWrite)
        { }
        public LastArchivLastWrite(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.LastArchivLastWrite)
        { }

        public LastArchivLastWrite(byte[] data)
            : base(data, CommandCodes.LastArchivLastWrite)
        { }
    }
}
