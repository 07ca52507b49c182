/*
 * Date-time read request with no payload, relying on CommandBase's default null decode and empty
 * encode.
 */
namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class DateTimeRead: CommandBase
    {
        public DateTimeRead(): base(CommandCodes.DateTimeRead)
        {
        }

        public DateTimeRead(byte[] data): base(data, CommandCodes.DateTimeRead)
        {
        }
    }
}
