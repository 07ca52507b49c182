/*
 * Command code 60 with no fields of its own, built empty or decoded from bytes.
 */
namespace AT.Protocols.Pt012018.Commands.Commands
{
  public class StateRead : CommandBase
  {
    public StateRead()
      : base((CommandCodes)60)
    {
    }

    public StateRead(byte[] encodedData)
      : base(encodedData, (CommandCodes)60)
    {
    }
  }
}
