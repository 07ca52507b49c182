/*
 * Declares the M-Bus parameters read command, which carries its command code and no payload
 * fields.
 */
namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class MbusParametersRead : CommandBase
    {
        public MbusParametersRead() : base(CommandCodes.MbusParametersRead)
        { }

        public MbusParametersRead(byte[] data) : base(data, CommandCodes.MbusParametersRead)
        { }
    }
}
