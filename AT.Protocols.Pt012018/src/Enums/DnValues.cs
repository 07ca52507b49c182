/*
 * Byte code choosing between the two sizes, with Fifteen as 0 and Twenty as 1.
 */
namespace AT.Protocols.Pt012018.Enums
{
    public enum DnValues : byte
    {
        Fifteen = 0,
        Twenty = 1
    }
}
