/*
 * Abstract base for commands whose payload is one unsigned 32-bit Value. The value constructor
 * stores Value and then encodes it, in that order, because OnEncode reads the property. OnDecode
 * reads Value from the first four bytes, and OnEncode writes it back using the same true
 * byte-order flag.
 */
using AT.Utils.Conversions;
using System;

namespace AT.Protocols.Pt012018.Commands.Commands.Bases
{
  [Obsolete]
  public abstract class ValueWriteBase : CommandBase
  {
    public uint Value { get; private set; }

    internal ValueWriteBase(CommandCodes commandCode)
      : base(commandCode)
    {
    }

    internal ValueWriteBase(CommandCodes commandCode, byte[] encodedData)
      : base(encodedData, commandCode)
    {
    }

    internal ValueWriteBase(CommandCodes commandCode, uint value)
      : base(commandCode)
    {
      Value = value;
      EncodeContent();
    }

    protected override object OnDecode(byte[] encodedData)
    {
      if (encodedData == null)
      {
        throw new ArgumentNullException("encodedData");
      }
      // Shorter input is rejected before Value changes. Bytes after the fourth are ignored.
      if (encodedData.Length < 4)
      {
        throw new ArgumentOutOfRangeException("encodedData");
      }
      Value = BitConverterExtension.ToUInt32(encodedData, true, 0, 4);
      return null;
    }

    protected override byte[] OnEncode(object value)
    {
      return BitConverterExtension.GetBytes(Value, true);
    }
  }
}
