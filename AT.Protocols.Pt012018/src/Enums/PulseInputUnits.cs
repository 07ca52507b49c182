/*
 * Byte code for the unit of a pulse input: cubic metres or kilowatt-hours.
 */
namespace AT.Protocols.Pt012018.Enums
{
    public enum PulseInputUnits : byte
    {
        M3 = 0,
        Kwh = 1,
    }
}
