/*
 * Command code 65 carrying a single option byte. The option constructor sets Option before calling
 * EncodeContent. OnDecode takes the option from byte 0, and OnEncode writes it back as a one-byte
 * payload.
 */
using AT.Protocols.Pt012018.Enums;
using System;

namespace AT.Protocols.Pt012018.Commands.Commands
{
  [Obsolete]
  public class RegisterReadElf1 : CommandBase
  {
    public RegisterReadOptions Option { get; private set; }

    public RegisterReadElf1()
      : base((CommandCodes)65)
    {
    }

    public RegisterReadElf1(byte[] encodedData)
      : base(encodedData, (CommandCodes)65)
    {
    }

    public RegisterReadElf1(RegisterReadOptions option)
      : base((CommandCodes)65)
    {
      Option = option;
      EncodeContent();
    }

    protected override object OnDecode(byte[] encodedData)
    {
      if (encodedData == null)
      {
        throw new ArgumentNullException("encodedData");
      }
      // An empty payload is rejected because byte 0 is required. Any extra bytes are ignored.
      if (encodedData.Length == 0)
      {
        throw new ArgumentOutOfRangeException("encodedData");
      }
      Option = (RegisterReadOptions)encodedData[0];
      return null;
    }

    protected override byte[] OnEncode(object value)
    {
      return new byte[1] { (byte)Option };
    }
  }
}
