/*
 * Declares the Modbus parameters read command, which has only its command code and no payload
 * fields.
 */
namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class ModbusParametersRead : CommandBase
    {
        public ModbusParametersRead() : base(CommandCodes.ModbusParametersRead)
        { }

        public ModbusParametersRead(byte[] data) : base(data, CommandCodes.ModbusParametersRead)
        { }
    }
}
