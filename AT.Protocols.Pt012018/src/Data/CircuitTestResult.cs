/*
 * Immutable struct with three raw byte results of line tests A, B and C, stored exactly as they
 * are passed to the constructor.
 */
namespace AT.Protocols.Pt012018.Data
{
    public struct CircuitTestResult
    {
        public CircuitTestResult(byte lineTestA, byte lineTestB, byte lineTestC)
        {
            LineTestA = lineTestA;
            LineTestB = lineTestB;
            LineTestC = lineTestC;
        }

        public byte LineTestA { get; }
        public byte LineTestB { get; }
        public byte LineTestC { get; }
    }
}
