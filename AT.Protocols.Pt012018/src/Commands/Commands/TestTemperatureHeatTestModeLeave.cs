/*
 * Command code 193 carrying a four-byte ClientId. The value constructor encodes it immediately,
 * and decoding reads it back from the first four bytes.
 */
using AT.Utils.Conversions;
using System;

namespace AT.Protocols.Pt012018.Commands.Commands
{
  public class TestTemperatureHeatTestModeLeave : CommandBase
  {
    public uint ClientId { get; private set; }

    public TestTemperatureHeatTestModeLeave()
      : base((CommandCodes)193)
    {
    }

    public TestTemperatureHeatTestModeLeave(byte[] data)
      : base(data, (CommandCodes)193)
    {
    }

    public TestTemperatureHeatTestModeLeave(uint clientId)
      : base((CommandCodes)193)
    {
      ClientId = clientId;
      EncodeContent();
    }

    protected override object OnDecode(byte[] dataBytes)
    {
      if (dataBytes == null)
      {
        throw new ArgumentNullException("dataBytes");
      }
      if (dataBytes.Length < 4)
      {
        throw new ArgumentOutOfRangeException("dataBytes");
      }
      ClientId = BitConverterExtension.ToUInt32(dataBytes, true, 0, 4);
      // After ClientId is taken, decoding continues in the base OnDecode on the same bytes, and
      // that result is returned.
      return base.OnDecode(dataBytes);
    }

    protected override byte[] OnEncode(object value)
    {
      return BitConverterExtension.GetBytes(ClientId, true, 4);
    }
  }
}
