/*
 * Reply to an information segment write that carries only a status. Its constructors pass the
 * command code, raw bytes or an error code to the base.
 */
using AT.Protocols.Pt012018.Enums;


namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class InformationSegmentWrite : ResponseBase
    {
        public InformationSegmentWrite()
            : base(CommandCodes.InformationSegmentWrite)
        { }

        public InformationSegmentWrite(byte[] encodedData)
            : base(encodedData, CommandCodes.InformationSegmentWrite)
        { }

        public InformationSegmentWrite(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.InformationSegmentWrite)
        { }
    }
}
