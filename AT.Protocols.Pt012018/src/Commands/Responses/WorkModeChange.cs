/*
 * Reply to the WorkModeChange command: it carries only its status, so ResponseBase decodes and encodes it.
 */
namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class WorkModeChange : ResponseBase
    {
        public WorkModeChange() : base(CommandCodes.WorkModeChange) { }

        public WorkModeChange(byte[] data) : base(data, CommandCodes.WorkModeChange) { }

        public WorkModeChange(ErrorCodes errorCode) : base(errorCode, CommandCodes.WorkModeChange) { }
    }
}
