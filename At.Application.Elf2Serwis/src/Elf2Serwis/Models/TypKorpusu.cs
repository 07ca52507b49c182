/*
 * Plain data record with no logic: an ID, a name and unsigned, float and ushort values, each
 * ushort limited to 0–65535.
 */
namespace Elf2Serwis.Models
{
    public class TypKorpusu
    {
        public uint TypID { get; set; }
        public string TypNazwa { get; set; }
        public uint Wartosc1Litr { get; set; }
        public float StalaImp { get; set; }
        public ushort WartoscImp { get; set; }
        public ushort WyjscieImpImpObr { get; set; }
        public uint PrzeplywTab { get; set; }
        public uint PrzeplywMaks { get; set; }
        public float ProgRozruchu { get; set; }
    }
}
