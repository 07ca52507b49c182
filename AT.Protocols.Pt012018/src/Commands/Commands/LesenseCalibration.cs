/*
 * Declares the LesenseCalibration command, which has no payload fields and only passes its command
 * code to the base.
 */
namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class LesenseCalibration : CommandBase
    {
        public LesenseCalibration() : base(CommandCodes.LesenseCalibration)
        { }

        public LesenseCalibration(byte[] data) : base(data, CommandCodes.LesenseCalibration)
        { }
    }
}
