/*
 * Command code 70 with no fields of its own, built empty or from encoded bytes by the base.
 */
using System;

namespace AT.Protocols.Pt012018.Commands.Commands
{
  [Obsolete]
  public class QpOverflowTimeRead : CommandBase
  {
    public QpOverflowTimeRead()
      : base((CommandCodes)70)
    {
    }

    public QpOverflowTimeRead(byte[] encodedData)
      : base(encodedData, (CommandCodes)70)
    {
    }
  }
}
