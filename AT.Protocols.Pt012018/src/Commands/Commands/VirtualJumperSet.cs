/*
 * Command code 208 carrying a 32-bit Password and a States value in a five-byte payload, with
 * Password in bytes 0–3 and the state in byte 4. The field constructor encodes immediately. Decode
 * and encode use the same positions and the true byte-order flag.
 */
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;
using System;

namespace AT.Protocols.Pt012018.Commands.Commands
{
  public class VirtualJumperSet : CommandBase
  {
    public uint Password { get; private set; }

    public States State { get; private set; }

    public VirtualJumperSet()
      : base((CommandCodes)208)
    {
    }

    public VirtualJumperSet(byte[] data)
      : base(data, (CommandCodes)208)
    {
    }

    public VirtualJumperSet(uint password, States state)
      : base((CommandCodes)208)
    {
      Password = password;
      State = state;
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
      Password = BitConverterExtension.ToUInt32(dataBytes, true, 0);
      // The byte is cast to States without a membership check, so values outside the enum pass
      // through unchanged.
      State = (States)dataBytes[4];
      return null;
    }

    protected override byte[] OnEncode(object value)
    {
      byte[] array = new byte[5];
      BitConverterExtension.GetBytes(Password, true, array, 0);
      array[4] = (byte)State;
      return array;
    }
  }
}
