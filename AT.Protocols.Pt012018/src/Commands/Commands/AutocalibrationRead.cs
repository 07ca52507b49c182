/*
 * Defines the autocalibration read command, which adds no fields. It only passes its command code
 * and any received bytes to CommandBase.
 */
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class AutocalibrationRead : CommandBase
    {
        public AutocalibrationRead() : base(CommandCodes.AutocalibrationRead)
        {
        }

        public AutocalibrationRead(byte[] data) : base(data, CommandCodes.AutocalibrationRead)
        {
        }
    }
}
