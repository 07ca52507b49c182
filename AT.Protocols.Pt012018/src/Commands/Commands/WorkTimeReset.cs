/*
 * Command code 48 whose only field is a four-byte ClientId. Constructing from an id encodes it at
 * once. OnDecode reads it back from the first four bytes and rejects shorter input.
 */
using AT.Utils.Conversions;
using System;

namespace AT.Protocols.Pt012018.Commands.Commands
{
  public class WorkTimeReset : CommandBase
  {
    public uint ClientId { get; private set; }

    public WorkTimeReset()
      : base((CommandCodes)48)
    {
    }

    public WorkTimeReset(byte[] encodedData)
      : base(encodedData, (CommandCodes)48)
    {
    }

    public WorkTimeReset(uint clientId)
      : base((CommandCodes)48)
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
      // The explicit length of 4 makes the payload exactly four bytes, the size OnDecode expects.
      return BitConverterExtension.GetBytes(ClientId, true, 4);
    }
  }
}
