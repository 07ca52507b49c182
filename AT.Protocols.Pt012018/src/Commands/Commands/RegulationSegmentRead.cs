/*
 * Command code 181 whose payload is a four-byte ClientId. Building from a client id encodes it
 * straight away. Decoding reads the first four bytes with the true byte-order flag.
 */
using AT.Utils.Conversions;
using System;

namespace AT.Protocols.Pt012018.Commands.Commands
{
  public class RegulationSegmentRead : CommandBase
  {
    public uint ClientId { get; private set; }

    public RegulationSegmentRead()
      : base((CommandCodes)181)
    {
    }

    public RegulationSegmentRead(byte[] data)
      : base(data, (CommandCodes)181)
    {
    }

    public RegulationSegmentRead(uint clientId)
      : base((CommandCodes)181)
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
      // Once ClientId is set, the base decoder still runs on the same bytes, and its result is
      // what this method returns.
      return base.OnDecode(dataBytes);
    }

    protected override byte[] OnEncode(object value)
    {
      return BitConverterExtension.GetBytes(ClientId, true, 4);
    }
  }
}
