/*
 * Command code 212 carrying a ClientId and a HeatMeterWorkModes value in five bytes, with ClientId
 * at 0–3 and the mode at 4. The field constructor encodes immediately. OnDecode requires all five
 * bytes and reads the positions OnEncode writes.
 */
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;
using System;

namespace AT.Protocols.Pt012018.Commands.Commands
{
  public class WorkModeChange : CommandBase
  {
    public uint ClientId { get; private set; }

    public HeatMeterWorkModes WorkMode { get; private set; }

    public WorkModeChange()
      : base((CommandCodes)212)
    {
    }

    public WorkModeChange(byte[] data)
      : base(data, (CommandCodes)212)
    {
    }

    public WorkModeChange(uint clientId, HeatMeterWorkModes workMode)
      : base((CommandCodes)212)
    {
      ClientId = clientId;
      WorkMode = workMode;
      EncodeContent();
    }

    protected override object OnDecode(byte[] dataBytes)
    {
      if (dataBytes == null)
      {
        throw new ArgumentNullException("dataBytes");
      }
      if (dataBytes.Length < 5)
      {
        throw new ArgumentOutOfRangeException("dataBytes");
      }
      ClientId = BitConverterExtension.ToUInt32(dataBytes, true, 0);
      // The mode byte is cast directly, so values outside the enum are kept as they are.
      WorkMode = (HeatMeterWorkModes)dataBytes[4];
      return null;
    }

    protected override byte[] OnEncode(object value)
    {
      byte[] array = new byte[5];
      BitConverterExtension.GetBytes(ClientId, true, array, 0);
      array[4] = (byte)WorkMode;
      return array;
    }
  }
}
