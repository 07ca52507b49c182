/*
 * Command code 36 carrying two tables of 19 unsigned 16-bit values, Th then Tl, in a 76-byte
 * payload with no client id. The data constructor resizes both arrays to 19 entries before
 * encoding. Decode and encode both use Th[i] at offset 2i and Tl[j] at 38 + 2j.
 */
using AT.Utils.Conversions;
using System;

namespace AT.Protocols.Pt012018.Commands.Commands
{
  public class RegulationSegmentWriteElf1 : CommandBase
  {
    public ushort[] Th { get; private set; }

    public ushort[] Tl { get; private set; }

    public RegulationSegmentWriteElf1()
      : base((CommandCodes)36)
    {
    }

    public RegulationSegmentWriteElf1(byte[] encodedData)
      : base(encodedData, (CommandCodes)36)
    {
    }

    public RegulationSegmentWriteElf1(ushort[] th, ushort[] tl)
      : base((CommandCodes)36)
    {
      // Resizing fixes the length so the encoder's offsets stay inside the 76-byte buffer. Short
      // input is zero-padded, long input is truncated, and null becomes 19 zeros.
      Array.Resize(ref th, 19);
      Th = th;
      Array.Resize(ref tl, 19);
      Tl = tl;
      EncodeContent();
    }

    protected override object OnDecode(byte[] encodedData)
    {
      if (encodedData == null)
      {
        throw new ArgumentNullException("encodedData");
      }
      // The minimum of 76 is 19 × 2 bytes for Th plus 19 × 2 bytes for Tl.
      if (encodedData.Length < 76)
      {
        throw new ArgumentOutOfRangeException("encodedData");
      }
      Th = new ushort[19];
      for (int i = 0; i < Th.Length; i++)
      {
        Th[i] = BitConverterExtension.ToUInt16(encodedData, true, i * 2);
      }
      Tl = new ushort[19];
      for (int j = 0; j < Tl.Length; j++)
      {
        Tl[j] = BitConverterExtension.ToUInt16(encodedData, true, Th.Length * 2 + j * 2);
      }
      return null;
    }

    protected override byte[] OnEncode(object value)
    {
      byte[] array = new byte[76];
      if (Th == null || Tl == null)
      {
        throw new InvalidOperationException("No data to encode.");
      }
      for (int i = 0; i < Th.Length; i++)
      {
        BitConverterExtension.GetBytes(Th[i], true, array, i * 2);
      }
      for (int j = 0; j < Tl.Length; j++)
      {
        BitConverterExtension.GetBytes(Tl[j], true, array, Th.Length * 2 + j * 2);
      }
      return array;
    }
  }
}
