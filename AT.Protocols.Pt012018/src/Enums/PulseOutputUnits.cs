/*
 * Byte code for the energy unit of the pulse output: GJ, kWh or Gcal.
 */
namespace AT.Protocols.Pt012018.Enums
{
    public enum PulseOutputUnits : byte
    {
        Gj = 0,
        Kwh = 1,
        Gcal = 2
    }
}
