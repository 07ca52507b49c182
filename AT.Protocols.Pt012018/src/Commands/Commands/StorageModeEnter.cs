/*
 * Command code 66 carrying a 16-bit ActivationTime. The value constructor encodes it at once.
 * OnDecode reads it from the first two bytes, and OnEncode writes it back with the same true
 * byte-order flag.
 */
using AT.Utils.Conversions;
using System;

namespace AT.Protocols.Pt012018.Commands.Commands
{
  [Obsolete]
  public class StorageModeEnter : CommandBase
  {
    public ushort ActivationTime { get; private set; }

    public StorageModeEnter()
      : base((CommandCodes)66)
    {
    }

    public StorageModeEnter(byte[] encodedData)
      : base(encodedData, (CommandCodes)66)
    {
    }

    public StorageModeEnter(ushort activationTime)
      : base((CommandCodes)66)
    {
      ActivationTime = activationTime;
      EncodeContent();
    }

    protected override object OnDecode(byte[] encodedData)
    {
      if (encodedData == null)
      {
        throw new ArgumentNullException("encodedData");
      }
      // At least two bytes are needed for the 16-bit read. Anything after them is ignored.
      if (encodedData.Length < 2)
      {
        throw new ArgumentOutOfRangeException("encodedData");
      }
      ActivationTime = BitConverterExtension.ToUInt16(encodedData, true, 0);
      return null;
    }

    protected override byte[] OnEncode(object value)
    {
      return BitConverterExtension.GetBytes(ActivationTime, true);
    }
  }
}
