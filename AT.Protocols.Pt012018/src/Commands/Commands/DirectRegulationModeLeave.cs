/*
 * The leave-direct-regulation-mode command has no payload fields and overrides neither encoding
 * nor decoding. Both constructors pass only the command code, plus any encoded bytes, to the base
 * class.
 */
#region using
using AT.Protocols.Pt012018.Commands.Commands.Bases;
#endregion

namespace AT.Protocols.Pt012018.Commands.Commands
{
    /// <summary>
    /// Leave direct regulation mode (CMD: 23H RSP: 63H).
    /// </summary>
    public class DirectRegulationModeLeave : CommandBase
    {
        #region constructors

        public DirectRegulationModeLeave()
            : base(CommandCodes.DirectRegulationModeLeave)
        {
        }

        public DirectRegulationModeLeave(byte[] encodedData)
            : base(encodedData, CommandCodes.DirectRegulationModeLeave)
        {
        }

        #endregion
    }
}
