/*
 * Base for this protocol's commands, binding RequestBase to object values and CommandCodes. Its
 * default OnDecode returns null and its OnEncode returns an empty payload, which commands without
 * data inherit unchanged.
 */
using AT.Protocols.Command;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public abstract class CommandBase: RequestBase<object, CommandCodes>
    {
        protected CommandBase(CommandCodes commandCode)
            : base(commandCode)
        { }

        protected CommandBase(byte[] data, CommandCodes commandCode)
            : base(data, commandCode)
        { }

        protected override object OnDecode(byte[] dataBytes)
        {
            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // A zero-length array rather than null, so a command with no payload still yields a
            // byte array.
            return new byte[0];
        }
    }
}
