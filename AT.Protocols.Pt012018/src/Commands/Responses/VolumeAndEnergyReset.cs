/*
 * Reply to the VolumeAndEnergyReset command: it carries only its status, so ResponseBase decodes and encodes it.
 */
namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class VolumeAndEnergyReset : ResponseBase
    {
        public VolumeAndEnergyReset() : base(CommandCodes.VolumeAndEnergyReset) { }

        public VolumeAndEnergyReset(byte[] data) : base(data, CommandCodes.VolumeAndEnergyReset) { }

        public VolumeAndEnergyReset(ErrorCodes errorCode) : base(errorCode, CommandCodes.VolumeAndEnergyReset) { }
    }
}
