/*
 * Response to the WriteCoolnessValue command. It adds no properties or encoding overrides; each
 * constructor forwards the command code, with raw bytes or an error code, to ResponseBase.
 */
using System;
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    [Obsolete("This is deprecated for PT-01, firmware version 02. There are no replacements.")]
    public class CoolnessValueWrite : ResponseBase
    {
        /// <summary>
        /// Creates a response bound to the command code only.
        /// </summary>
        public CoolnessValueWrite()
            : base(CommandCodes.WriteCoolnessValue)
        {}

        public CoolnessValueWrite(byte[] encodedData)
            : base(encodedData, CommandCodes.WriteCoolnessValue)
        {}

        /// <summary>
        /// Builds a reply that reports the given error code.
        /// </summary>
        public CoolnessValueWrite(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.WriteCoolnessValue)
        {}
    }
}
