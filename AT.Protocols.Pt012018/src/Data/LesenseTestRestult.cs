/*
 * Holds two unsigned 16-bit averages, one for channel 4 and one for channel 5, set once by the
 * constructor.
 */
namespace AT.Protocols.Pt012018.Data
{
    public struct LesenseTestRestult
    {
        public LesenseTestRestult(ushort channel4Average, ushort channel5Average)
            : this()
        {
            Channel4Average = channel4Average;
            Channel5Average = channel5Average;
        }
        public ushort Channel4Average { get; }
        public ushort Channel5Average { get; }
    }
}
