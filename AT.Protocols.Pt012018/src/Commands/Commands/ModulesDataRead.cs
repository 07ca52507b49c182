/*
 * Declares the modules data read command, which passes its command code to the base and defines no
 * payload.
 */
namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class ModulesDataRead : CommandBase
    {
        public ModulesDataRead()
            : base(CommandCodes.ModulesDataRead)
        {
        }

        public ModulesDataRead(byte[] data)
            : base(data, CommandCodes.ModulesDataRead)
        {
        }
    }
}
