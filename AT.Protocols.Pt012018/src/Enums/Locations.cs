/*
 * Byte code for a location: Return is 0 and Supply is 1.
 */
namespace AT.Protocols.Pt012018.Enums
{
    public enum Locations : byte
    {
        Return = 0,
        Supply = 1
    }
}
