/*
 * Plain data about one heat meter: its serial and factory numbers, its program version as text,
 * and a state that is nullable so it can be left unset.
 */
using At.Application.Elf2Serwis.Manager.Interfaces;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Enums;
using System.Runtime.CompilerServices;

namespace At.Application.Elf2Serwis.Models
{
    public class HeatMeter
    {
        public uint SerialNumber { get; set; }
        public uint FactoryNumber { get; set; }
        public string ProgramVersion { get; set; }
        public States? State { get; set; }
    }
}
