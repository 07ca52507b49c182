/*
 * The heat test mode entry command has no payload fields and is built empty or from encoded bytes
 * passed to the base class.
 */
#region using
using AT.Protocols.Pt012018.Commands.Commands.Bases;
#endregion

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class HeatTestModeEnter : CommandBase
    {
        public HeatTestModeEnter()
            : base(CommandCodes.HeatTestModeEnter)
        { }

        public HeatTestModeEnter(byte[] encodedData)
            : base(encodedData, CommandCodes.HeatTestModeEnter)
        { }
    }
}
