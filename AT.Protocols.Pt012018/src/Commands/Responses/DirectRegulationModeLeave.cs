/*
 * Acknowledgement of the direct regulation mode leave command with no payload of its own. The base
 * class alone decodes the status and encodes error replies.
 */
using System;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class DirectRegulationModeLeave : ResponseBase
    {
        public DirectRegulationModeLeave()
            : base(CommandCodes.DirectRegulationModeLeave)
        {
        }

        public DirectRegulationModeLeave(Byte[] encodedData)
            : base(encodedData, CommandCodes.DirectRegulationModeLeave)
        {
        }

        public DirectRegulationModeLeave(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.DirectRegulationModeLeave)
        {
        }
    }
}
