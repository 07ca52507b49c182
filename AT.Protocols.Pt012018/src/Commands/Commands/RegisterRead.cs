/*
 * Command code 211 with no fields of its own, built empty or from encoded data.
 */
namespace AT.Protocols.Pt012018.Commands.Commands
{
  public class RegisterRead : CommandBase
  {
    public RegisterRead()
      : base((CommandCodes)211)
    {
    }

    public RegisterRead(byte[] data)
      : base(data, (CommandCodes)211)
    {
    }
  }
}
