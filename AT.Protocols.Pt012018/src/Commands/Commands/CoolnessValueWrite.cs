/*
 * Coolness-write command that only supplies CommandCodes.CoolnessWrite to ValueWriteBase, which
 * takes the code before the data or value and does all the encoding and decoding.
 */
using System;
using AT.Protocols.Pt012018.Commands.Commands.Bases;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    [Obsolete]
    public class CoolnessValueWrite: ValueWriteBase
    {
        public CoolnessValueWrite(): base(CommandCodes.CoolnessWrite)
        {
        }

        public CoolnessValueWrite(byte[] encodedData): base(CommandCodes.CoolnessWrite, encodedData)
        {
        }

        public CoolnessValueWrite(uint value): base(CommandCodes.CoolnessWrite, value)
        {
        }
    }
}
