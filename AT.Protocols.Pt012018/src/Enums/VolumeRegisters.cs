/*
 * Register numbers 129 to 132, one for each of pulse inputs 1 to 4 in order.
 */
namespace AT.Protocols.Pt012018.Enums
{
    public enum VolumeRegisters : byte
    {
        PulseInput1 = 129,
        PulseInput2 = 130,
        PulseInput3 = 131,
        PulseInput4 = 132
    }
}
