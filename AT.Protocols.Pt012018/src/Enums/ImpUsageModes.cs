/*
 * Byte codes 0 to 4 choosing the usage mode, with 0 switching it off.
 */
namespace AT.Protocols.Pt012018.Enums
{
    public enum ImpUsageModes : byte
    {
        Off = 0,
        Energy = 1,
        Single = 2,
        VolumeFilter = 3,
        VolumeFast = 4
    }
}
