/*
 * Pulse input settings, all settable: a decimal constant, an accuracy string, and a numeric type,
 * divisor and weight.
 */
namespace At.Application.Elf2Serwis.Manager.Interfaces
{
    public interface IPulseInputComponent
    {
        decimal Constant { get; set; }

        string Accuracy { get; set; }

        uint PulsType { get; set; }

        ushort PulseDivisor { get; set; }

        ushort PulseWeight { get; set; }
    }
}
