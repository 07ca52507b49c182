/*
 * Defines the autotest result read command. Its constructors only pass the command code and any
 * received bytes to CommandBase.
 */
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class AutotestResultRead : CommandBase
    {   
        public AutotestResultRead() : base(CommandCodes.AutotestResultRead)
        {
        }

        public AutotestResultRead(byte[] data) : base(data, CommandCodes.AutotestResultRead)
        {
        }
    }
}
