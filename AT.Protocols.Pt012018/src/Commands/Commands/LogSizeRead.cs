/*
 * Declares the log size read command, which has only its command code and no payload fields.
 */
namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class LogSizeRead : CommandBase
    {
        public LogSizeRead() : base(CommandCodes.LogSizeRead)
        { }

        public LogSizeRead(byte[] data) : base(data, CommandCodes.LogSizeRead)
        { }
    }
}
