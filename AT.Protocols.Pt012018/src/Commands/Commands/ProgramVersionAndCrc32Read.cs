/*
 * Declares the program version and CRC32 read command, which carries its command code and defines
 * no payload fields.
 */
namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class ProgramVersionAndCrc32Read : CommandBase
    {
        public ProgramVersionAndCrc32Read() : base(CommandCodes.ProgramVersionAndCrc32Read)
        { }

        public ProgramVersionAndCrc32Read(byte[] encodedData) : base(encodedData, CommandCodes.ProgramVersionAndCrc32Read)
        { }
    }
}
