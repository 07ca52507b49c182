/*
 * Acknowledgement of the event mask write command. It carries no values, so the base class handles
 * the status and error replies.
 */
using System;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class EventMaskWrite : ResponseBase
    {
        public EventMaskWrite()
            : base(CommandCodes.EventMaskWrite)
        {

        }

        public EventMaskWrite(Byte[] data)
            : base(data, CommandCodes.EventMaskWrite)
        {

        }

        public EventMaskWrite(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.EventMaskWrite)
        {

        }
    }
}
