/*
 * Command code 50 writing a volume into a chosen register through a ten-byte payload: ClientId at
 * 0–3, the register in byte 4 and Volume at 6–9. The field constructor sets all three properties
 * before encoding, and decode and encode mirror each other.
 */
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;
using System;

namespace AT.Protocols.Pt012018.Commands.Commands
{
  public class VolumeValueWrite : CommandBase
  {
    public uint ClientId { get; private set; }

    public uint Volume { get; private set; }

    public VolumeRegisters Register { get; private set; }

    public VolumeValueWrite()
      : base((CommandCodes)50)
    {
    }

    public VolumeValueWrite(byte[] encodedData)
      : base(encodedData, (CommandCodes)50)
    {
    }

    public VolumeValueWrite(uint clientId, VolumeRegisters register, uint volume)
      : base((CommandCodes)50)
    {
      ClientId = clientId;
      Volume = volume;
      Register = register;
      EncodeContent();
    }

    protected override object OnDecode(byte[] encodedData)
    {
      if (encodedData == null)
      {
        throw new ArgumentNullException("encodedData");
      }
      // Ten bytes are required because Volume ends at byte 9.
      if (encodedData.Length < 10)
      {
        throw new ArgumentOutOfRangeException("encodedData");
      }
      ClientId = BitConverterExtension.ToUInt32(encodedData, true, 0, 4);
      // Byte 5 is skipped on decode and never written on encode, so it stays 0 in the new array.
      Register = (VolumeRegisters)encodedData[4];
      Volume = BitConverterExtension.ToUInt32(encodedData, true, 6, 4);
      return null;
    }

    protected override byte[] OnEncode(object value)
    {
      byte[] array = new byte[10];
      BitConverterExtension.GetBytes(ClientId, true, 4, array, 0);
      array[4] = (byte)Register;
      BitConverterExtension.GetBytes(Volume, true, 4, array, 6);
      return array;
    }
  }
}
