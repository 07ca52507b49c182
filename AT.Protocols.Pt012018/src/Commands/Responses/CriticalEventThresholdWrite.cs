/*
 * Response to the WriteCriticalEventThreshold command. It declares no fields or encoding
 * overrides; each constructor passes the command code, with an error code or raw bytes, to
 * ResponseBase.
 */
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class CriticalEventThresholdWrite : ResponseBase
    {
        public CriticalEventThresholdWrite()
            : base(CommandCodes.WriteCriticalEventThreshold)
        {}

        /// <summary>
        /// Builds a reply that reports the given error code.
        /// </summary>
        public CriticalEventThresholdWrite(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.WriteCriticalEventThreshold)
        {}

        public CriticalEventThresholdWrite(byte[] data)
            : base(data, CommandCodes.WriteCriticalEventThreshold)
        {}
    }
}
