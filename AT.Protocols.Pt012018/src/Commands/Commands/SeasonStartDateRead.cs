/*
 * Command code 137 with no fields of its own, built empty or decoded from data.
 */
namespace AT.Protocols.Pt012018.Commands.Commands
{
  public class SeasonStartDateRead : CommandBase
  {
    public SeasonStartDateRead()
      : base((CommandCodes)137)
    {
    }

    public SeasonStartDateRead(byte[] data)
      : base(data, (CommandCodes)137)
    {
    }
  }
}
