/*
 * Acknowledgement of the direct regulation mode enter command with no payload of its own. The base
 * class decodes the status and encodes error replies.
 */
using System;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class DirectRegulationModeEnter : ResponseBase
    {
        public DirectRegulationModeEnter()
            : base(CommandCodes.DirectRegulationModeEnter)
        {
        }

        public DirectRegulationModeEnter(Byte[] encodedData)
            : base(encodedData, CommandCodes.DirectRegulationModeEnter)
        {
        }

        public DirectRegulationModeEnter(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.DirectRegulationModeEnter)
        {
        }
    }
}
