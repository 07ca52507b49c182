#region using
using AT.Protocols.Pt012018.Commands.Commands.Bases;
#endregion

namespace AT.Protocols.Pt012018.Commands.Commands
{
    /// <summary>
    /// Enter direct regulation mode: second test code (CMD: 22H RSP: 62H).
    /// </summary>
    public class DirectRegulationModeEnterElf1 : CommandBase
    {
        #region constructors

        public DirectRegulationModeEnterElf1()
            : base(CommandCodes.DirectRegulationModeEnterElf1)
        {
        }

        public DirectRegulationModeEnterElf1(byte[] encodedData)
            : base(encodedData, CommandCodes.DirectRegulationModeEnterElf1)
        {
        }

        #endregion
    }
}
