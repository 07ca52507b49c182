/*
 * Byte codes for exponents -3 to 3: zero and positive exponents equal their own value, and
 * negative ones count down from 0b_0011_1111.
 */
namespace At.Application.Elf2Serwis.Enums
{
    public enum PowerOfTen : byte
    {
        MinusOne = 0b_0011_1111,
        MinusTwo = 0b_0011_1110,
        MinusThree = 0b_0011_1101,
        Zero = 0b_0000_0000,
        One = 0b_0000_0001,
        Two = 0b_0000_0010,
        Three = 0b_0000_0011
    }
}
