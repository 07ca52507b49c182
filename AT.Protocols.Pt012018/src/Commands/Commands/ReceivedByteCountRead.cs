/*
 * Command code 52 with no fields of its own, built empty or from received bytes by the base class.
 */
namespace AT.Protocols.Pt012018.Commands.Commands
{
  public class ReceivedByteCountRead : CommandBase
  {
    public ReceivedByteCountRead()
      : base((CommandCodes)52)
    {
    }

    public ReceivedByteCountRead(byte[] encodedData)
      : base(encodedData, (CommandCodes)52)
    {
    }
  }
}
