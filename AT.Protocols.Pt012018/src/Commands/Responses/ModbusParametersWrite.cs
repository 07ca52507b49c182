/*
 * Reply to the ModbusParametersWrite command: it carries only its status, so ResponseBase decodes and encodes it.
 */
namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class ModbusParametersWrite : ResponseBase
    {
        public ModbusParametersWrite() : base(CommandCodes.ModbusParametersWrite) { }

        public ModbusParametersWrite(byte[] data) : base(data, CommandCodes.ModbusParametersWrite) { }

        public ModbusParametersWrite(ErrorCodes errorCode) : base(errorCode, CommandCodes.ModbusParametersWrite) { }
    }
}
