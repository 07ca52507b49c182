/*
 * Wraps one InformationSegment object read from the device, passing the response's error code and
 * exception to the base type; the object is exposed as received.
 */
using System;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Data;

namespace Elf2.Core.EventArgs
{
    public class InformationSegmentReadEventArgs: ResponseEventArgs
    {
        public InformationSegment InformationSegment { get; }

        internal InformationSegmentReadEventArgs(InformationSegment informationSegment, ErrorCodes errorCode, Exception exception) :
            base(errorCode, exception)
        {
            InformationSegment = informationSegment;
        }
    }
}
