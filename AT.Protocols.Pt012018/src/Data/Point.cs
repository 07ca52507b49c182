/*
 * Pairs a Rev and a Volume float, set by the constructor and read-only from outside.
 */
namespace AT.Protocols.Pt012018.Data
{
    public struct Point
    {
        public Point(float rev, float volume)
            : this()
        {
            Rev = rev;
            Volume = volume;
        }

        public float Rev { get; private set; }

        public float Volume { get; private set; }
    }
}
