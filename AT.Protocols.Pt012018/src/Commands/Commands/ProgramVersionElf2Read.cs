/*
 * Declares the ELF2 program version read command, which holds its command code and no payload
 * fields.
 */
namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class ProgramVersionElf2Read : CommandBase
    {
        public ProgramVersionElf2Read() : base(CommandCodes.ProgramVersionELF2Read)
        { }

        public ProgramVersionElf2Read(byte[] data) : base(data, CommandCodes.ProgramVersionELF2Read)
        { }
    }
}
