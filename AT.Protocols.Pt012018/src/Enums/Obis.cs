/*
 * Byte codes for five types whose values do not follow member order, so they cannot be derived by
 * counting.
 */
namespace AT.Protocols.Pt012018.Enums
{
    public enum Obis : byte
    {
        Elf21Type1 = 0x0C,
        Elf21Type2 = 0x04,
        Elf21Type3 = 0x0A,
        Elf21Type4 = 0x0B,
        Elf21Type5 = 0x0D
    }
}
