/*
 * Defines the battery voltage read command. It carries no fields and only hands its command code
 * and any received bytes to CommandBase.
 */
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class BatteryVoltageRead : CommandBase
    {   
        public BatteryVoltageRead() : base(CommandCodes.BatteryVoltageRead)
        {
        }

        public BatteryVoltageRead(byte[] data) : base(data, CommandCodes.BatteryVoltageRead)
        {
        }
    }
}
