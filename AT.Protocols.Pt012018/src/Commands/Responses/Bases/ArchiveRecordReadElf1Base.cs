/*
 * Reads and writes the reply to an ELF version 1 archive-record read, which comes in one of two
 * shapes: a 6-byte pair of record count and last record number, or one archive record whose kind
 * is chosen by the buffer length (75, 125 or 71 bytes). Decoding fills either RecordCount and
 * LastRecordId or ArchiveRecord, and the count case also clears ArchiveRecord. The value
 * constructors set one of those shapes and then call EncodeContent. OnEncode writes whichever
 * shape is present, preferring a record over the count pair, and uses the base encoding when the
 * status is an error.
 */
using System;
using System.Text;

using AT.Protocols.Pt012018.Data;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses.Bases
{
  ///<summary>
  /// Базовый класс для команд ELF.ARCHIVE_RECORD_READ v.1.
  ///</summary>
  [Obsolete]
  public abstract class ArchiveRecordReadElf1Base : ResponseBase
  {
    /// <summary>
    /// Количество записей в архиве.
    /// </summary>
    /// <returns>Количество записей в архиве или <c>null</c> при наличии данных записи.</returns>
    public ushort? RecordCount { get; private set; }

    /// <summary>
    /// Номер последней записи.
    /// </summary>
    /// <returns>Номер последней записи или <c>null</c> при наличии данных записи.</returns>
    public uint? LastRecordId { get; private set; }

    /// <summary>
    /// Данные записи архива.
    /// </summary>
    /// <returns>Данные записи архива или <c>null</c> при наличии данных количества записей и номере последней записи.</returns>
    public IElf1ArchiveRecord ArchiveRecord { get; private set; }

    /// <summary>
    /// Инициализация экземпляра класса команды-запроса.
    /// </summary>
    /// <param name="commandCode">Код команды.</param>
    internal ArchiveRecordReadElf1Base(CommandCodes commandCode)
      : base(commandCode)
    { }

    /// <summary>
    /// Инициализация экземпляра класса команды-ответа.
    /// </summary>
    /// <param name="encodedData">Дешифруемый буфер данных.</param>
    /// <param name="commandCode">Код команды.</param>
    internal ArchiveRecordReadElf1Base(Byte[] encodedData, CommandCodes commandCode)
      : base(encodedData, commandCode)
    { }

    /// <summary>
    /// Инициализация экземпляра класса команды-ответа.
    /// </summary>
    /// <param name="archiveRecord">Данные записи архива.</param>
    /// <param name="commandCode">Код команды.</param>
    internal ArchiveRecordReadElf1Base(IElf1ArchiveRecord archiveRecord, CommandCodes commandCode)
      : base(commandCode)
    {
      // Only the record is set, so RecordCount and LastRecordId stay null and OnEncode takes the
      // record branch.
      this.ArchiveRecord = archiveRecord;

      // EncodeContent runs after the assignment because OnEncode reads ArchiveRecord to build the
      // payload.
      this.EncodeContent();
    }

    /// <summary>
    /// Инициализация экземпляра класса команды-ответа.
    /// </summary>
    /// <param name="recordCount">Количество записей в архиве.</param>
    /// <param name="lastRecordId">Номер последней записи.</param>
    /// <param name="commandCode">Код команды.</param>
    internal ArchiveRecordReadElf1Base(UInt16 recordCount, UInt32 lastRecordId, CommandCodes commandCode)
      : base(commandCode)
    {
      // No record is set here, so OnEncode writes the 6-byte count reply from these two values.
      this.RecordCount = recordCount;
      this.LastRecordId = lastRecordId;

      this.EncodeContent();
    }

    /// <summary>
    /// Инициализация экземпляра класса команды-ответа.
    /// </summary>
    /// <param name="statusCode">Код состояния.</param>
    /// <param name="commandCode">Код команды.</param>
    internal ArchiveRecordReadElf1Base(ErrorCodes statusCode, CommandCodes commandCode)
      : base(statusCode, commandCode)
    { }

    /// <summary>
    /// Десериализация.
    /// </summary>
    /// <param name="encodedData">Не пустой дешифруемый буфер данных.</param>
    /// <returns>Десериализованное содержимое или <c>null</c>.</returns>
    /// <exception cref="System.ArgumentNullException">Буфер не задан.</exception>
    /// <exception cref="System.ArgumentOutOfRangeException">Длина буфера не соответствует ни одному формату ответа.</exception>
    protected override Object OnDecode(Byte[] encodedData)
    {
      // The null check comes before base.OnDecode, so a missing buffer fails here with the
      // parameter name.
      if (encodedData == null)
      { throw new ArgumentNullException("encodedData"); }

      // The base decode runs first, and StatusCode is read only after it.
      base.OnDecode(encodedData);

      // A 2-byte buffer with a status other than NONE is an error reply and yields no data. A
      // 2-byte buffer with status NONE reaches the switch and throws there.
      if (this.StatusCode != ErrorCodes.NONE && encodedData.Length == 2) // Наличие ошибки.
      { return null; }

      // The buffer length alone picks the reply shape, and any length other than 6, 75, 125 or 71
      // throws.
      switch (encodedData.Length)
      {
        case 6: // Команда возвращает количество записей в архиве.
          // Bytes 0–1 hold the count and bytes 2–5 the last record number. Both are read with the
          // same true flag that OnEncode passes to GetBytes, so the byte order matches in both
          // directions.
          this.RecordCount = encodedData.ToUInt16(true, 0);
          this.LastRecordId = encodedData.ToUInt32(true, 2);
          // Clears a record left from an earlier decode, so only one shape is visible.
          this.ArchiveRecord = null;
          break;

        // An hour or day record has the common header fields up to byte 66, then four 2-byte
        // values at 67–74, filling exactly 75 bytes.
        case 75:
          // Each layout mirrors the record's Encode: the 48-bit heat is bytes 9–10 (low 16 bits)
          // and 11–14 (high 32 bits); the four pulse inputs are 10-byte slices at 27, 37, 47, 57.
          this.ArchiveRecord = new Elf1HourDayArchiveRecord(encodedData.ToUInt32(true, 0), encodedData[4], encodedData.ToUInt16(true, 5), encodedData[7], encodedData[8], encodedData.ToUInt16(true, 9) | ((UInt64)encodedData.ToUInt32(true, 11) << 16), encodedData.ToUInt32(true, 15), encodedData.ToUInt32(true, 19), encodedData.ToUInt32(true, 23), encodedData.GetSubArray(27, 10), encodedData.GetSubArray(37, 10), encodedData.GetSubArray(47, 10), encodedData.GetSubArray(57, 10), encodedData.ToUInt16(true, 67), encodedData.ToUInt16(true, 69), encodedData.ToUInt16(true, 71), encodedData.ToUInt16(true, 73));
          break;

        // A month or year record repeats the 75-byte layout, then adds eight 2-byte daily and
        // price values at 75–90, a 32-byte stats block at 91–122 and dataCrc at 123–124, ending
        // exactly at 125 bytes.
        case 125:
          this.ArchiveRecord = new Elf1MonthYearArchiveRecord(encodedData.ToUInt32(true, 0), encodedData[4], encodedData.ToUInt16(true, 5), encodedData[7], encodedData[8], encodedData.ToUInt16(true, 9) | ((UInt64)encodedData.ToUInt32(true, 11) << 16), encodedData.ToUInt32(true, 15), encodedData.ToUInt32(true, 19), encodedData.ToUInt32(true, 23), encodedData.GetSubArray(27, 10), encodedData.GetSubArray(37, 10), encodedData.GetSubArray(47, 10), encodedData.GetSubArray(57, 10), encodedData.ToUInt16(true, 67), encodedData.ToUInt16(true, 69), encodedData.ToUInt16(true, 71), encodedData.ToUInt16(true, 73), encodedData.ToUInt16(true, 75), encodedData.ToUInt16(true, 77), encodedData.ToUInt16(true, 79), encodedData.ToUInt16(true, 81), encodedData.ToUInt16(true, 83), encodedData.ToUInt16(true, 85), encodedData.ToUInt16(true, 87), encodedData.ToUInt16(true, 89), encodedData.GetSubArray(91, 32), encodedData.ToUInt16(true, 123));
          break;

        // An error record keeps the common layout but stops after outletT at bytes 69–70, so the
        // 71-byte buffer has no ambient temperature or rssi.
        case 71:
          this.ArchiveRecord = new Elf1ErrorArchiveRecord(encodedData.ToUInt32(true, 0), encodedData[4], encodedData.ToUInt16(true, 5), encodedData[7], encodedData[8], encodedData.ToUInt16(true, 9) | ((UInt64)encodedData.ToUInt32(true, 11) << 16), encodedData.ToUInt32(true, 15), encodedData.ToUInt32(true, 19), encodedData.ToUInt32(true, 23), encodedData.GetSubArray(27, 10), encodedData.GetSubArray(37, 10), encodedData.GetSubArray(47, 10), encodedData.GetSubArray(57, 10), encodedData.ToUInt16(true, 67), encodedData.ToUInt16(true, 69));
          break;

        default:
          throw new ArgumentOutOfRangeException("encodedData");
      }

      // The reply carries no command parameter, so decoding always returns null and reports its
      // result only through the properties.
      return null;
    }

    /// <summary>
    /// Сериализация.
    /// </summary>
    /// <param name="value">Данные - параметр.</param>
    /// <returns>Сериализованные данные для записи в прибор.</returns>
    /// <exception cref="System.InvalidOperationException">Не указаны данные для этой команды.</exception>
    protected override Byte[] OnEncode(Object value)
    {
      // An error reply is encoded by the base, and any record or count held is ignored.
      if (this.StatusCode != ErrorCodes.NONE)
      { return base.OnEncode(value); }

      // Only records that also implement IElf1InternalArchiveRecord are encoded here. A record of
      // another type falls through to the count check, and with no count it throws.
      var archiveRecordElf1Crc = this.ArchiveRecord as IElf1InternalArchiveRecord;

      if (archiveRecordElf1Crc != null)
      {
        // Ответ с данными записи архива для ELF v.1:
        // 75 байт - для почасовых и суточных записей.
        // 125 байт - для месячных и годовых записей.
        // 71 байт - для записей ошибок.
        var encodedData = new Byte[archiveRecordElf1Crc.LengthWithCrc - 1];

        // The buffer is sized one byte less than LengthWithCrc, and the record writes itself into
        // it from offset 0.
        archiveRecordElf1Crc.Encode(encodedData, 0);

        return encodedData;
      }

      // Both values are required, and the constructor and the 6-byte decode always set them
      // together.
      if (this.RecordCount.HasValue && this.LastRecordId.HasValue)
      {
        // Ответ с количеством записей в архиве (2 байта) и номером последней записи (4 байта) для ELF v.1.
        var encodedData = new Byte[6];

        // Mirrors the decode layout: the count goes at 0–1 and the last record number at 2–5.
        BitConverterExtension.GetBytes(this.RecordCount.Value, true, encodedData, 0);
        BitConverterExtension.GetBytes(this.LastRecordId.Value, true, encodedData, 2);

        return encodedData;
      }

      // Reached when neither a record nor a count pair is set, for example on an instance built
      // with only a command code.
      throw new InvalidOperationException("No data to encode.");
    }
  }
}
