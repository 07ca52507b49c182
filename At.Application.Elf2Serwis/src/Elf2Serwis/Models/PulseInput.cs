
/*
 * Pairs a pulse output type with an unsigned pulse constant.
 */
namespace Elf2Serwis.Models
{
    public class PulseInput
    {
        public PulseInputTypes OutputType { get; set; }
        public uint PulseConstant { get; set; }
    }
}
