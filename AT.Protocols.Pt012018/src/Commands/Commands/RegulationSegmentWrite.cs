/*
 * Command code 180 carrying a ClientId followed by two tables of 19 unsigned 32-bit values, Th
 * then Tl, in a fixed 156-byte payload. The data constructor forces both arrays to 19 entries
 * before encoding. OnDecode and OnEncode share one layout: ClientId at offset 0, Th[i] at 4 + 4i
 * and Tl[j] at 80 + 4j.
 */
using AT.Utils.Conversions;
using System;

namespace AT.Protocols.Pt012018.Commands.Commands
{
  public class RegulationSegmentWrite : CommandBase
  {
    public uint ClientId { get; private set; }

    public uint[] Th { get; private set; }

    public uint[] Tl { get; private set; }

    public RegulationSegmentWrite()
      : base((CommandCodes)180)
    {
    }

    public RegulationSegmentWrite(byte[] data)
      : base(data, (CommandCodes)180)
    {
    }

    public RegulationSegmentWrite(uint clientId, uint[] th, uint[] tl)
      : base((CommandCodes)180)
    {
      ClientId = clientId;
      // Array.Resize replaces the array with a 19-entry one. Missing entries are padded with 0,
      // extra entries are dropped, and a null argument becomes 19 zeros.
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
      // The minimum of 156 is 4 bytes of ClientId plus 19 × 4 bytes of Th plus 19 × 4 bytes of Tl.
      if (encodedData.Length < 156)
      {
        throw new ArgumentOutOfRangeException("encodedData");
      }
      ClientId = BitConverterExtension.ToUInt32(encodedData, true, 0);
      Th = new uint[19];
      for (int i = 0; i < Th.Length; i++)
      {
        Th[i] = BitConverterExtension.ToUInt32(encodedData, true, 4 + i * 4);
      }
      Tl = new uint[19];
      for (int j = 0; j < Tl.Length; j++)
      {
        Tl[j] = BitConverterExtension.ToUInt32(encodedData, true, 4 + Th.Length * 4 + j * 4);
      }
      return null;
    }

    protected override byte[] OnEncode(object value)
    {
      if (Th == null || Tl == null)
      {
        throw new InvalidOperationException("No data to encode.");
      }
      byte[] array = new byte[156];
      BitConverterExtension.GetBytes(ClientId, true, 4, array, 0);
      for (int i = 0; i < Th.Length; i++)
      {
        BitConverterExtension.GetBytes(Th[i], true, array, 4 + i * 4);
      }
      for (int j = 0; j < Tl.Length; j++)
      {
        BitConverterExtension.GetBytes(Tl[j], true, array, 4 + Th.Length * 4 + j * 4);
      }
      return array;
    }
  }
}
