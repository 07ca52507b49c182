/*
 * Three transmission channels numbered 0 to 2; SerialPort is the default value 0.
 */
namespace Elf2Serwis.Models
{
    public enum TransmissionTypes
    {
        SerialPort,
        Internet,
        MBus
    }
}
