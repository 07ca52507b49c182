/*
 * Declares the program CRC read command, which has only its command code and no payload fields.
 */
namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class ProgramCrcRead : CommandBase
    {
        public ProgramCrcRead() : base(CommandCodes.ProgramCrcRead)
        { }

        public ProgramCrcRead(byte[] encodedData) : base(encodedData, CommandCodes.ProgramCrcRead)
        { }
    }
}
