/*
 * Byte code for serial parity: none, even or odd.
 */
namespace AT.Protocols.Pt012018.Enums
{
    public enum Parities : byte
    {
        Off = 0,
        Even = 1,
        Odd = 2
    }
}
