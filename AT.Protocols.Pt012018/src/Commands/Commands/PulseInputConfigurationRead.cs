/*
 * Declares the pulse input configuration read command, which carries only its command code and
 * defines no payload fields.
 */
namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class PulseInputConfigurationRead : CommandBase
    {
        public PulseInputConfigurationRead()
            : base(CommandCodes.PulseInputConfigurationRead)
        { }

        public PulseInputConfigurationRead(byte[] data)
            : base(data, CommandCodes.PulseInputConfigurationRead)
        { }
    }
}
