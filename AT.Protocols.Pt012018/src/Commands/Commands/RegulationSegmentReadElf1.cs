/*
 * Defines a command with code 37, created either empty or from already encoded bytes.
 */
namespace AT.Protocols.Pt012018.Commands.Commands
{
  public class RegulationSegmentReadElf1 : CommandBase
  {
    public RegulationSegmentReadElf1()
      : base((CommandCodes)37)
    {
    }

    public RegulationSegmentReadElf1(byte[] encodedData)
      : base(encodedData, (CommandCodes)37)
    {
    }
  }
}
