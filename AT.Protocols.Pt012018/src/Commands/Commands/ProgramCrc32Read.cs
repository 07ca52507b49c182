/*
 * Declares the program CRC32 read command, which has only its command code and no payload fields.
 */
namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class ProgramCrc32Read : CommandBase
    {
        public ProgramCrc32Read() : base(CommandCodes.ProgramCrc32Read)
        { }

        public ProgramCrc32Read(byte[] encodedData) : base(encodedData, CommandCodes.ProgramCrc32Read)
        { }
    }
}
