/*
 * Command code 47 selecting one archive record by type and 32-bit Id in a five-byte payload, with
 * the type in byte 0 and Id in bytes 1–4. Constructing from the two values encodes immediately.
 * Decoding reads the same positions that OnEncode writes.
 */
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;
using System;

namespace AT.Protocols.Pt012018.Commands.Commands
{
  [Obsolete]
  public class SelectedArchiveRecordReadElf1 : CommandBase
  {
    public Elf1ArchiveRecordTypes Elf1ArchiveRecordType { get; private set; }

    public uint Id { get; private set; }

    public SelectedArchiveRecordReadElf1()
      : base((CommandCodes)47)
    {
    }

    public SelectedArchiveRecordReadElf1(byte[] encodedData)
      : base(encodedData, (CommandCodes)47)
    {
    }

    public SelectedArchiveRecordReadElf1(Elf1ArchiveRecordTypes elf1ArchiveRecordType, uint id)
      : base((CommandCodes)47)
    {
      Elf1ArchiveRecordType = elf1ArchiveRecordType;
      Id = id;
      EncodeContent();
    }

    protected override object OnDecode(byte[] encodedData)
    {
      if (encodedData == null)
      {
        throw new ArgumentNullException("encodedData");
      }
      if (encodedData.Length < 5)
      {
        throw new ArgumentOutOfRangeException("encodedData");
      }
      Elf1ArchiveRecordType = (Elf1ArchiveRecordTypes)encodedData[0];
      // The Id occupies bytes 1 to 4, matching the four bytes OnEncode writes at offset 1, which
      // is why five bytes are required.
      Id = BitConverterExtension.ToUInt32(encodedData, true, 1);
      return null;
    }

    protected override byte[] OnEncode(object value)
    {
      byte[] array = new byte[5];
      array[0] = (byte)Elf1ArchiveRecordType;
      BitConverterExtension.GetBytes(Id, true, array, 1);
      return array;
    }
  }
}
