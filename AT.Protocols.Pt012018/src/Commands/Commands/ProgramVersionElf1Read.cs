/*
 * Declares the ELF1 program version read command, which has only its command code and defines no
 * payload fields.
 */
namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class ProgramVersionElf1Read : CommandBase
    {
        public ProgramVersionElf1Read() : base(CommandCodes.ProgramVersionELF1Read)
        { }

        public ProgramVersionElf1Read(byte[] encodedData) : base(encodedData, CommandCodes.ProgramVersionELF1Read)
        { }
    }
}
