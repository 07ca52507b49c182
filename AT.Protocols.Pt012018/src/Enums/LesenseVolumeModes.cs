/*
 * Byte code picking volume mode 1000 (0) or volume mode 100 (1).
 */
namespace AT.Protocols.Pt012018.Enums
{
    public enum LesenseVolumeModes : byte
    {
        VolumeMode1000 = 0,
        VolumeMode100 = 1
    }
}
