/*
 * Six pulse output kinds, numbered 0 to 5 in declaration order, with Inactive as the default 0.
 */
namespace Elf2Serwis.Models
{
    public enum PulseOutputTypes
    {
        Inactive,

        ImpRev,

        Fast,
        GjImpulse001,
        GjImpulse0001,
        GjImpulse01
    }
}
