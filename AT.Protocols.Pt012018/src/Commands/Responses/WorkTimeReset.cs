/*
 * Reply to the WorkTimeReset command: it carries only its status, so ResponseBase decodes and encodes it.
 */
namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class WorkTimeReset : ResponseBase
    {
        public WorkTimeReset() : base(CommandCodes.WorkTimeReset) { }

        public WorkTimeReset(byte[] data) : base(data, CommandCodes.WorkTimeReset) { }

        public WorkTimeReset(ErrorCodes errorCode) : base(errorCode, CommandCodes.WorkTimeReset) { }
    }
}
