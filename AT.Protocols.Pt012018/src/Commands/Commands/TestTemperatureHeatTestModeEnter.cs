/*
 * Command code 192 carrying a ClientId and two 16-bit temperatures in an eight-byte payload:
 * ClientId at 0–3, SupplyTemperature at 4–5 and ReturnTemperature at 6–7. The field constructor
 * encodes immediately. OnDecode reads exactly the positions OnEncode writes, all with the true
 * byte-order flag.
 */
using AT.Utils.Conversions;
using System;

namespace AT.Protocols.Pt012018.Commands.Commands
{
  public class TestTemperatureHeatTestModeEnter : CommandBase
  {
    public uint ClientId { get; private set; }

    public ushort SupplyTemperature { get; private set; }

    public ushort ReturnTemperature { get; private set; }

    public TestTemperatureHeatTestModeEnter()
      : base((CommandCodes)192)
    {
    }

    public TestTemperatureHeatTestModeEnter(byte[] data)
      : base(data, (CommandCodes)192)
    {
    }

    public TestTemperatureHeatTestModeEnter(uint clientId, ushort supplyTemperature, ushort returnTemperature)
      : base((CommandCodes)192)
    {
      ClientId = clientId;
      SupplyTemperature = supplyTemperature;
      ReturnTemperature = returnTemperature;
      EncodeContent();
    }

    protected override object OnDecode(byte[] dataBytes)
    {
      if (dataBytes == null)
      {
        throw new ArgumentNullException("dataBytes");
      }
      // Eight bytes cover all three fields, so shorter input is rejected before any property
      // changes. Trailing bytes are ignored.
      if (dataBytes.Length < 8)
      {
        throw new ArgumentOutOfRangeException("dataBytes");
      }
      ClientId = BitConverterExtension.ToUInt32(dataBytes, true, 0, 4);
      SupplyTemperature = BitConverterExtension.ToUInt16(dataBytes, true, 4);
      ReturnTemperature = BitConverterExtension.ToUInt16(dataBytes, true, 6);
      return null;
    }

    protected override byte[] OnEncode(object value)
    {
      // The buffer is 4 + 2 + 2 bytes so the three fields sit back to back.
      byte[] array = new byte[8];
      BitConverterExtension.GetBytes(ClientId, true, 4, array, 0);
      BitConverterExtension.GetBytes(SupplyTemperature, true, array, 4);
      BitConverterExtension.GetBytes(ReturnTemperature, true, array, 6);
      return array;
    }
  }
}
