/*
 * Byte codes 0 to 5, where the last three give ten, one, or one tenth of an LCD unit per pulse.
 */
namespace AT.Protocols.Pt012018.Enums
{
    public enum PulseOutputTypes : byte
    {
        Off = 0,
        PulsePerRev = 1,
        Volume = 2,
        TenLcdUnitPerPulse = 3,
        OneLcdUnitPerPulse = 4,
        OneTenthLcdUnitPerPulse = 5
    }
}
