/*
 * Names three pulse input kinds, numbered 0 to 2 in declaration order.
 */
namespace Elf2Serwis.Models
{
    public enum PulseInputTypes
    {
        M3LiterPulse,
        M3PulseLiter,
        Kwh
    }
}
