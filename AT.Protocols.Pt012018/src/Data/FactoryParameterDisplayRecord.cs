/*
 * Immutable struct pairing a display contrast byte with a Group6 flag, both stored unchanged from
 * the constructor.
 */
namespace AT.Protocols.Pt012018.Data
{
    public struct FactoryParameterDisplayRecord
    {
        public FactoryParameterDisplayRecord(byte contrast, bool group6)
        {
            Contrast = contrast;
            Group6 = group6;
        }

        public byte Contrast { get; }
        public bool Group6 { get; }
    }
}
