/*
 * Command code 163 requesting a run of archive records through a four-byte payload. Byte 0 holds
 * the record type, bytes 1–2 the 16-bit index of the first record, and byte 3 the record count.
 * The field constructor encodes right away, and OnDecode and OnEncode mirror each other over this
 * layout.
 */
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;
using System;

namespace AT.Protocols.Pt012018.Commands.Commands
{
  public class SelectedArchiveRecordRead : CommandBase
  {
    public ArchiveRecordTypes Type { get; private set; }

    public ushort FirstRecordIndex { get; private set; }

    public byte RecordCount { get; private set; }

    public SelectedArchiveRecordRead()
      : base((CommandCodes)163)
    {
    }

    public SelectedArchiveRecordRead(byte[] data)
      : base(data, (CommandCodes)163)
    {
    }

    public SelectedArchiveRecordRead(ArchiveRecordTypes type, ushort firstRecordIndex, byte recordCount)
      : base((CommandCodes)163)
    {
      Type = type;
      FirstRecordIndex = firstRecordIndex;
      RecordCount = recordCount;
      EncodeContent();
    }

    protected override object OnDecode(byte[] dataBytes)
    {
      if (dataBytes == null)
      {
        throw new ArgumentNullException("dataBytes");
      }
      // All four bytes are read, so shorter input is rejected before any property changes. Bytes
      // after offset 3 are ignored.
      if (dataBytes.Length < 4)
      {
        throw new ArgumentOutOfRangeException("dataBytes");
      }
      Type = (ArchiveRecordTypes)dataBytes[0];
      FirstRecordIndex = BitConverterExtension.ToUInt16(dataBytes, true, 1);
      RecordCount = dataBytes[3];
      return null;
    }

    protected override byte[] OnEncode(object value)
    {
      byte[] array = new byte[4];
      array[0] = (byte)Type;
      BitConverterExtension.GetBytes(FirstRecordIndex, true, array, 1);
      array[3] = RecordCount;
      return array;
    }
  }
}
