/*
 * Reply to the VolumeValueWrite command: it carries only its status, so ResponseBase decodes and encodes it.
 */
namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class VolumeValueWrite : ResponseBase
    {
        public VolumeValueWrite() : base(CommandCodes.VolumeValueWrite) { }

        public VolumeValueWrite(byte[] data) : base(data, CommandCodes.VolumeValueWrite) { }

        public VolumeValueWrite(ErrorCodes errorCode) : base(errorCode, CommandCodes.VolumeValueWrite) { }
    }
}
