/*
 * Command direction codes: Request is 0x01 and Response is 0x02.
 */
namespace AT.Protocols.Command
{
    public enum CommandType
    {
        Request = 0x01,
        Response = 0x02,
    }
}
