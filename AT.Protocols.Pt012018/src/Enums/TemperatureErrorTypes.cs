/*
 * Byte code for a temperature error: out-of-range value is 0 and damaged sensor is 1.
 */
namespace AT.Protocols.Pt012018.Enums
{
    public enum TemperatureErrorTypes : byte
    {
        ValueOutOfRange = 0,
        SensorDamaged = 1
    }
}
