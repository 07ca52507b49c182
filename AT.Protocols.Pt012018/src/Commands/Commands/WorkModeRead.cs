/*
 * Command code 213 with no fields of its own, built empty or decoded from data.
 */
namespace AT.Protocols.Pt012018.Commands.Commands
{
  public class WorkModeRead : CommandBase
  {
    public WorkModeRead()
      : base((CommandCodes)213)
    {
    }

    public WorkModeRead(byte[] data)
      : base(data, (CommandCodes)213)
    {
    }
  }
}
