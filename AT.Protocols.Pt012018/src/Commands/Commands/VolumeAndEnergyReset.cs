/*
 * Command code 144 whose payload is a four-byte ClientId. The id constructor encodes it
 * immediately. OnDecode reads it from the first four bytes and rejects shorter input, and OnEncode
 * writes it with the true byte-order flag and an explicit length of 4.
 */
using AT.Utils.Conversions;
using System;

namespace AT.Protocols.Pt012018.Commands.Commands
{
  public class VolumeAndEnergyReset : CommandBase
  {
    public uint ClientId { get; private set; }

    public VolumeAndEnergyReset()
      : base((CommandCodes)144)
    {
    }

    public VolumeAndEnergyReset(byte[] data)
      : base(data, (CommandCodes)144)
    {
    }

    public VolumeAndEnergyReset(uint clientId)
      : base((CommandCodes)144)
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
      return null;
    }

    protected override byte[] OnEncode(object value)
    {
      return BitConverterExtension.GetBytes(ClientId, true, 4);
    }
  }
}
