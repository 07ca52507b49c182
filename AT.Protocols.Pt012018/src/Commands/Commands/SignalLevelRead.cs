/*
 * Command code 53 with no fields of its own, built empty or from encoded bytes by the base.
 */
using System;

namespace AT.Protocols.Pt012018.Commands.Commands
{
  [Obsolete]
  public class SignalLevelRead : CommandBase
  {
    public SignalLevelRead()
      : base((CommandCodes)53)
    {
    }

    public SignalLevelRead(byte[] encodedData)
      : base(encodedData, (CommandCodes)53)
    {
    }
  }
}
