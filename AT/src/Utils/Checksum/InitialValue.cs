/*
 * Named initial values of int type; Zeros is 0 and the other two are nonzero.
 */
namespace AT.Utils.Checksum
{
    public enum InitialValue : int
    {
        Zeros = 0,
        NonZero1 = 0xffff,
        NonZero2 = 0x1D0F,
    }
}
