/*
 * Adds only its command code to ValueWriteBase, and its three constructors forward an empty,
 * encoded-bytes or 32-bit value form, passing the code first.
 */
using AT.Protocols.Pt012018.Commands.Commands.Bases;
using AT.Protocols.Pt012018.Commands.Commands.Bases;
using System;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    [Obsolete]
    public class HeatValueWrite : ValueWriteBase
    {
        public HeatValueWrite() : base(CommandCodes.HeatValueWrite) { }

        public HeatValueWrite(byte[] encodedData) : base(CommandCodes.HeatValueWrite, encodedData) { }

        public HeatValueWrite(UInt32 value) : base(CommandCodes.HeatValueWrite, value) { }
    }
}
