/*
 * Byte code for the meter mode: heat is 0, heat and coolness is 1, and coolness is 2.
 */
namespace AT.Protocols.Pt012018.Enums
{
    public enum WorkModes : byte
    {
        HeatMeter = 0,

        HeatAndCoolnessMeter = 1,

        CoolnessMeter = 2
    }
}
