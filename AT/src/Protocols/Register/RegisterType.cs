/*
 * NotSet equals Measurement (0x01), so the two cannot be told apart.
 */
namespace AT.Protocols.Register
{
    public enum RegisterType
    {
        NotSet = Measurement,
        Measurement = 0x01,
        Event = 0x02,
        Configuration = 0x03
    }
}
