/*
 * Byte code for the meter's operating mode: sleep, normal or critical.
 */
namespace AT.Protocols.Pt012018.Enums
{
    public enum HeatMeterWorkModes : byte
    {
        Sleep = 0,
        Normal = 1,
        Critical = 2
    }
}
