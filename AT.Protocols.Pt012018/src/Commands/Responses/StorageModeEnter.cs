/*
 * Reply to the StorageModeEnter command: it carries only its status, so ResponseBase decodes and encodes it.
 */
namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class StorageModeEnter : ResponseBase
    {
        public StorageModeEnter() : base(CommandCodes.StorageModeEnter) { }

        public StorageModeEnter(byte[] data) : base(data, CommandCodes.StorageModeEnter) { }

        public StorageModeEnter(ErrorCodes errorCode) : base(errorCode, CommandCodes.StorageModeEnter) { }
    }
}
