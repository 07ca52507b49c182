/*
 * Declares a program version and CRC read command, which is bound to the
 * ProgramVersionAndCrc16Read code and has no payload fields.
 */
namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class ProgramVersionAndCrcRead : CommandBase
    {
        public ProgramVersionAndCrcRead() : base(CommandCodes.ProgramVersionAndCrc16Read)
        { }


        public ProgramVersionAndCrcRead(byte[] encodedData) : base(encodedData, CommandCodes.ProgramVersionAndCrc16Read)
        { }
    }
}
