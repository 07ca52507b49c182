/*
 * Two units with explicit values: M3 is 0, the default, and KwH is 1.
 */
namespace At.Application.Elf2Serwis.Enums
{
    public enum Unit
    {
        M3 = 0,
        KwH = 1
    }
}
