/*
 * Defines the battery type read command. It has no payload fields and simply forwards its command
 * code and any received bytes to CommandBase.
 */
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class BatteryTypeRead : CommandBase
    {
        public BatteryTypeRead() : base(CommandCodes.BatteryTypeRead)
        {
        }

        public BatteryTypeRead(byte[] data) : base(data, CommandCodes.BatteryTypeRead)
        {
        }
    }
}
