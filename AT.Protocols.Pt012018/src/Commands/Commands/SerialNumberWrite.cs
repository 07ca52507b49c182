/*
 * Command code 127 carrying SerialNumber as four bytes converted by Bcd in both directions. The
 * value constructor encodes at once, so an out-of-range number throws during construction.
 */
using AT.Utils.Conversions;
using System;
using System.Text;

namespace AT.Protocols.Pt012018.Commands.Commands
{
  public class SerialNumberWrite : CommandBase
  {
    public uint SerialNumber { get; private set; }

    public SerialNumberWrite()
      : base((CommandCodes)127)
    {
    }

    public SerialNumberWrite(byte[] data)
      : base(data, (CommandCodes)127)
    {
    }

    public SerialNumberWrite(uint serialNumber)
      : base((CommandCodes)127)
    {
      SerialNumber = serialNumber;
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
      SerialNumber = Bcd.ToUInt32(dataBytes, true, 0, 4);
      return null;
    }

    protected override byte[] OnEncode(object value)
    {
      // The limit keeps the number to eight decimal digits, two per byte across four bytes. For
      // example, 99999999 passes and 100000000 throws.
      if (SerialNumber >= 100000000)
      {
        throw new InvalidOperationException("Serial number cannot be greater than 99999999.");
      }
      return Bcd.GetBytes(SerialNumber, true, 4);
    }
  }
}
