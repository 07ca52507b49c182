/*
 * Builds and parses the byte form of one protocol frame, which carries either a request or a
 * response. On encode, OnEncode lays out the start code, network number, command code, a two-byte
 * payload length, CRC-N over those four header bytes, the payload, CRC-D when the payload is
 * non-empty, and the stop byte. It then runs Encrypt and AddNegation over everything between the
 * start and stop bytes. OnDecode reverses these steps: RemoveNegation recovers the header and
 * payload, Decrypt restores them, the CRCs and framing bytes are checked, and DecodeCommand or
 * DecodeResponse turns the command code into a concrete command object. The Content header carries
 * the network number on both paths.
 */
using System;
using System.Collections.Generic;
using AT.Core;
using AT.Protocols.Command;
using AT.Protocols.Pt012018.Checksum;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018
{
	/// <summary>
	/// Представляет кадр протокола с командой для прибора версии 1.0
	/// </summary>
	public class Frame : FrameBase<CommandBase<object, CommandCodes>, Header>
	{
		/// <summary>
		/// Start byte of a request frame. OnEncode writes it when the command's CommandType is
		/// Request, and OnDecode sends frames that begin with it to DecodeCommand. AddNegation
		/// escapes this value inside the frame body, so in an encoded frame it can appear only at
		/// index 0.
		/// </summary>
		internal const byte CommandStart = 77;
		/// <summary>
		/// Start byte of a response frame. OnDecode passes any frame that begins with it to
		/// DecodeResponse, and OnEncode writes it for every CommandType other than Request.
		/// </summary>
		internal const byte ResponseStart = 83;
		/// <summary>
		/// Last byte of every frame. OnDecode requires it directly after the last consumed byte:
		/// after CRC-D, or after the header when the payload is empty.
		/// </summary>
		internal const byte Stop = 22;
		/// <summary>
		/// Escape marker. AddNegation writes it in front of the bitwise complement of a reserved
		/// byte, and RemoveNegation complements the byte that follows it. For example, a stop value
		/// of 22 inside the body is sent as 110, 233.
		/// </summary>
		private const byte Negation = 110;

		/// <summary>
		/// Starts with a default Header and no command, so Content is never null after
		/// construction.
		/// </summary>
		public Frame()
		{
			Content = new Header();
		}

		/// <summary>
		/// Создает новый экземпляр класса <see cref="Frame"/>
		/// </summary>
		/// <param name="encodedData">Закодированные данные, из которых нужно создать команду</param>
		public Frame(byte[] encodedData)
		{
			// Content gets a default header first; a successful OnDecode replaces it with one
			// built from the received network number.
			Content = new Header();

			DecodeRawBytes(encodedData);
		}

		/// <summary>
		/// Создает новый экземпляр класса <see cref="Frame"/>
		/// </summary>
		/// <param name="networkNumber">Сетевой номер</param>
		/// <param name="command">Команда для отправки</param>
		public Frame(byte networkNumber, CommandBase<object, CommandCodes> command)
		{
			// Content is assigned before the command is encoded, because OnEncode rejects a null
			// Content and copies its NetworkNumber into byte 1 of the frame.
			Content = new Header(networkNumber);

			EncodeContent(command);
		}

		/// <summary>
		/// Parses one complete escaped frame. Index 0 is the start byte. It is followed by an
		/// escaped five-byte header (network number, command code, two length bytes, CRC-N), the
		/// escaped payload of the declared length, an escaped CRC-D byte when that length is
		/// non-zero, and the stop byte. Framing and CRC errors raise FormatException. Input that is
		/// shorter than its own declared lengths raises ArgumentOutOfRangeException.
		/// </summary>
		protected override CommandBase<object, CommandCodes> OnDecode(byte[] encodedData)
		{
			if(encodedData == null) throw new ArgumentNullException("encodedData");
			// This only rejects arrays shorter than two bytes. Frames shorter than their declared
			// lengths are caught later, either by RemoveNegation or by the stop-byte length check.
			if(encodedData.Length < 2) throw new ArgumentOutOfRangeException("encodedData");

			//Восстановленный CRC-N
			int headerLength;
			// Unescapes exactly five header bytes, starting just after the start byte.
			// headerLength receives the number of raw bytes they took, which is 5 plus one per
			// escape marker, and that count locates the start of the payload.
			var headerWithNegationRemoved = RemoveNegation(encodedData, 1, 5, out headerLength);

			//Восстановленные Header и RequestParametersLength
			Decrypt(headerWithNegationRemoved);
			// Decrypt works in place on the new array from RemoveNegation, so encodedData keeps
			// its raw bytes for the offset arithmetic below. Bytes 2 and 3 of the decrypted header
			// hold the payload length, read with the same flag that OnEncode passes to GetBytes.
			ushort requestLength = headerWithNegationRemoved.ToUInt16(true, 2);

			//Восстановленный кадр
			int contentLength;
			// The payload comes back unescaped but still encrypted; it is decrypted only after the
			// CRC-N check. A declared length of 0 yields an empty array and a contentLength of 0.
			var command = RemoveNegation(encodedData, 1 + headerLength, requestLength, out contentLength);

			//Проверяем старт
			if(encodedData[0] != CommandStart && encodedData[0] != ResponseStart)
				throw new FormatException("Missing start code.");

			//Проверяем CRC
			Crc1Wire crc = new Crc1Wire();
			// CheckCrc receives all five decrypted header bytes, CRC-N included. OnEncode computed
			// CRC-N over the four plaintext bytes before encrypting, so the check must come after
			// Decrypt.
			if(!crc.CheckCrc(headerWithNegationRemoved))
				throw new FormatException("Wrong CRC-N");

			//CRC-D отсутствует, если команда нулевой длины
			int crcDLen;
			// A zero-length payload carries no CRC-D byte, matching OnEncode, so the stop byte
			// then follows the header directly.
			if(command.Length > 0)
			{
				// The payload is decrypted before the comparison because OnEncode computed CRC-D
				// over the plaintext payload and then encrypted the payload and CRC-D together.
				Decrypt(command);
				// CRC-D sits at 1 + headerLength + contentLength in the raw array and is itself
				// escaped and encrypted, so crcDLen becomes 1, or 2 if it was escaped.
				var crcD = RemoveNegation(encodedData, 1 + headerLength + contentLength, 1, out crcDLen);
				Decrypt(crcD);

				// CRC-D is recomputed over the whole decrypted payload and compared with the
				// single decrypted CRC byte.
				if(crc.CalculateCrc(command, 0, command.Length) != crcD[0])
					throw new FormatException("Wrong CRC-D");
			}
			else
			{
				// With no CRC-D byte, the stop-byte offset below reduces to 1 + headerLength +
				// contentLength.
				crcDLen = 0;
			}

			//Проверяем стоп
			if(encodedData.Length <= 1 + headerLength + contentLength + crcDLen)
				throw new ArgumentOutOfRangeException("encodedData", "Missing stop code.");
			// The length check just before this line reports a frame that ends too early as
			// ArgumentOutOfRangeException. A wrong byte at this position raises FormatException.
			// Bytes after the stop byte are not inspected.
			if(encodedData[1 + headerLength + contentLength + crcDLen] != Stop)
				throw new FormatException("Missing stop code.");

			//Header
			Content = new Header(headerWithNegationRemoved[0]);

			//Command header
			CommandCodes commandCode = (CommandCodes)headerWithNegationRemoved[1];

			// The start byte has already been limited to the two start codes, so anything other
			// than CommandStart means a response. The command code is a raw header byte cast to
			// CommandCodes, so a value with no matching case ends in ArgumentOutOfRangeException.
			// Content has already been replaced by then.
			return encodedData[0] != CommandStart ?
				DecodeResponse(commandCode, command) :
				DecodeCommand(commandCode, command);
		}

		/// <summary>
		/// Lays out the plain frame, fills in both CRCs over plaintext, then encrypts and escapes
		/// the body. The returned array is one byte longer than the laid-out frame for each escaped
		/// value.
		/// </summary>
		protected override byte[] OnEncode(CommandBase<object, CommandCodes> value)
		{
			// A null command and a missing header both raise InvalidOperationException before
			// anything is built.
			if(value == null) throw new InvalidOperationException("No command data.");
			if(Content == null) throw new InvalidOperationException("No header.");

			// A command without RawBytes is asked once to encode itself. If RawBytes is still
			// null, the command's Exception becomes the inner exception.
			if(value.RawBytes == null) value.EncodeContent();
			if(value.RawBytes == null) throw new InvalidOperationException("Command data has error.", value.Exception);

			byte[] commandData = value.RawBytes;

			// There are seven fixed bytes: start, network number, command code, two length bytes,
			// CRC-N and stop. CRC-D adds one more only for a non-empty payload. A 3-byte payload
			// gives 7 + 3 + 1 = 11 bytes: data at 6..8, CRC-D at 9 and stop at 10. An empty
			// payload gives 7 bytes with the stop byte at 6.
			int frameLength = 7 + commandData.Length;
			//CRC-D на кадр пустой команды не вычисляется
			int additionalLength = commandData.Length == 0 ? 0 : 1;

			byte[] frame = new byte[frameLength + additionalLength];
			frame[0] = value.CommandType == CommandType.Request ? CommandStart : ResponseStart;
			// The stop byte is written at the last index up front. Escaping later copies it
			// through unchanged because it lies outside the escaped range.
			frame[frame.Length - 1] = Stop;

			// Indices 1..5 form the header that OnDecode unescapes and decrypts as one five-byte
			// block.
			frame[1] = Content.NetworkNumber;
			// The enum value is narrowed to one byte, which OnDecode later casts back to
			// CommandCodes.
			frame[2] = (byte)value.CommandCode;

			((ushort)commandData.Length).GetBytes(true, frame, 3);

			// The length has already been written at indices 3 and 4. The payload follows at index
			// 6, leaving index 5 free for CRC-N.
			Array.Copy(commandData, 0, frame, 6, commandData.Length);

			// Both CRCs are computed before encryption, and encryption runs before escaping.
			// Encrypt and AddNegation both cover index 1 through frame.Length - 2, so CRC-D is
			// encrypted and escaped along with the body while the start and stop bytes stay raw.
			// OnDecode relies on this order, since it unescapes first, then decrypts, then checks
			// the CRCs.
			Crc1Wire crc = new Crc1Wire();
			// CRC-N covers indices 1..4 (network number, command code and length) in plaintext.
			frame[5] = crc.CalculateCrc(frame, 1, 4);
			// CRC-D covers the plaintext payload and sits just before the stop byte. It is skipped
			// for an empty payload, where that slot is already the CRC-N position.
			if(commandData.Length != 0) frame[frame.Length - 2] = crc.CalculateCrc(commandData, 0, commandData.Length);

			//Шифруем каждый байт кадра от CommandStart до CRC-D исключительно
			Encrypt(frame, 1, frame.Length - 2);

			//Накладываем маску
			return AddNegation(frame, 1, frame.Length - 2);
		}

		/// <summary>
		/// Удаляет из кадра байты заменяющие код маской <see cref="Frame.Negation"/>
		/// </summary>
		/// <param name="inputData">Массив с маскированными данными</param>
		/// <param name="start">Индекс массива источника, с которого начинается адресация</param>
		/// <param name="resultLength">Конечная длина кадра</param>
		/// <param name="lengthWithNegation">Длина кадра, включая байты, замененные маской <see cref="Frame.Negation"/></param>
		/// <returns></returns>
		private static byte[] RemoveNegation(IList<byte> inputData, int start, int resultLength, out int lengthWithNegation)
		{
			// Returns a new array, so the caller's input is left unchanged and the result can be
			// decrypted in place. It walks raw bytes from start, turning each marker-plus-byte
			// pair into the complement of the second byte, until resultLength bytes are collected.
			// Example: raw 10, 110, 233, 5 with resultLength 3 gives 10, 22, 5 and
			// lengthWithNegation 4.
			byte[] result = new byte[resultLength];
			lengthWithNegation = 0;

			// When nothing is requested, no input is read and lengthWithNegation stays 0, even if
			// start lies past the end.
			if(resultLength == 0) return result;

			int k = 0;
			for(int i = start; i < inputData.Count; i++)
			{
				var symbol = inputData[i];
				if(symbol == Negation)
				{
					// The byte after the marker is consumed as well, so i advances by two for an
					// escaped value. A marker that is the last input byte adds nothing, and the
					// shortfall check below then throws.
					if(++i < inputData.Count) result[k++] = ((byte)~inputData[i]);
				}
				else
				{
					result[k++] = symbol;
				}

				// The walk stops as soon as the requested count is reached, leaving later fields
				// in the same array for the caller's next call.
				if(k == resultLength)
				{
					// Counts the raw bytes consumed from start, escape markers included, so the
					// caller can find where the next field begins.
					lengthWithNegation = i - start + 1;
					break;
				}
			}

			// The input ran out before enough bytes were recovered, as happens with a truncated
			// frame.
			if(k < resultLength) throw new ArgumentOutOfRangeException("inputData");

			return result;
		}

		/// <summary>
		/// Добавляет в кадр байты с заменяющими кодами маской <see cref="Frame.Negation"/>
		/// </summary>
		/// <param name="data">Данные кадра</param>
		/// <param name="start">Индекс, с которого начинается кадр</param>
		/// <param name="length">Длина кадра</param>
		/// <returns></returns>
		private static byte[] AddNegation(IList<byte> data, int start, int length)
		{
			// The output starts at the input's size and grows by onesCount (the escapes so far)
			// whenever it fills; the final trim cuts any surplus. Example: data 77, 5, 22, 9, 22
			// with start 1 and length 3 yields 77, 5, 110, 233, 9, 22. The buffer grows from 5 to
			// 6 after the byte 9, which leaves room for the copied stop byte.
			byte[] maskedFrame = new byte[data.Count];
			// Number of bytes escaped so far. Each escape adds one output byte and also sets the
			// growth step.
			int onesCount = 0;
			int k = 0;
			int i = 0;

			// Bytes before start (in OnEncode, the start code) are copied unescaped.
			for(; i < start; i++) maskedFrame[k++] = data[i];

			for(; i < start + length; i++)
			{
				// Six values are escaped: the stop byte, both start codes, the marker itself, 16
				// and 104. None of their complements is one of these six values, so the escaped
				// range never contains any of them.
				switch(data[i])
				{
					case 16:
					case 104:
					case Frame.Stop:
					case Frame.CommandStart:
					case Frame.ResponseStart:
					case Frame.Negation:
						onesCount++;

						maskedFrame[k++] = Negation;

						// The marker alone can fill the buffer exactly, so the buffer is grown
						// before the complement is written.
						if(k == maskedFrame.Length) Array.Resize(ref maskedFrame, maskedFrame.Length + onesCount);
						maskedFrame[k++] = ((byte)~data[i]);
						break;

					default:
						maskedFrame[k++] = data[i];
						break;
				}

				// When the buffer is full but still shorter than the input plus all escapes so
				// far, it grows to make room for the next byte or for the suffix copied below.
				if(k == maskedFrame.Length && maskedFrame.Length < data.Count + onesCount)
					Array.Resize(ref maskedFrame, maskedFrame.Length + onesCount);
			}

			// Bytes after the range (in OnEncode, the stop byte) are copied unescaped.
			for(; i < data.Count; i++) maskedFrame[k++] = data[i];

			// The buffer may have grown past the escaped frame: keep only what was written.
			Array.Resize(ref maskedFrame, k);
			return maskedFrame;
		}

		/// <summary>
		/// Шифрует данные
		/// </summary>
		/// <param name="data">Массив с данными</param>
		/// <param name="start">Индекс массива, с которого начиная надо шифровать данные</param>
		/// <param name="length">Количество шифруемых байт</param>
		private static void Encrypt(IList<byte> data, int start, int length)
		{
			// Each byte is rotated right by two bits and then complemented: 0x01 becomes 0x40
			// after the rotation and 0xBF after the complement. The byte cast keeps only the low
			// eight bits of the int result, which makes the two shifts act as a rotation. The list
			// is changed in place over the given range only.
			for(int i = start; i < start + length; i++)
				data[i] = ((byte)~((data[i] & 0xFF) >> 2 | (data[i] << 6)));
		}

		/// <summary>
		/// Расшифровывает данные
		/// </summary>
		/// <param name="data">Массив с данными</param>
		private static void Decrypt(IList<byte> data)
		{
			// Inverse of Encrypt: each byte is complemented and then rotated left by two bits,
			// over the whole list in place. For 0xBF the complement is 0x40, and rotating that
			// left by two gives 0x01, undoing the Encrypt example.
			for(int i = 0; i < data.Count; i++)
				data[i] = (byte)(~data[i] << 2 | ((~data[i] & 0xFF) >> 6));
		}

		/// <summary>
		/// Maps a request's command code to its request class and passes it the decrypted payload
		/// to parse. The payload is empty for a zero-length frame. Any code without a case ends in
		/// the exception at the bottom.
		/// </summary>
		private RequestBase<object, CommandCodes> DecodeCommand(CommandCodes command, byte[] commandData)
		{
			switch(command)
			{
				// The three configuration write requests for blocks A and B are built with an
				// extra true argument; the other request classes take only the payload.
				case CommandCodes.BlockAConfigurationWrite:									return new Commands.Commands.BlockAConfigurationWrite(commandData, true);
				case CommandCodes.BlockASelectedConfigurationWrite:							return new Commands.Commands.BlockASelectedConfigurationWrite(commandData, true);
				case CommandCodes.BlockAConfigurationRead:									return new Commands.Commands.BlockAConfigurationRead(commandData);
				case CommandCodes.BlockBConfigurationWrite:									return new Commands.Commands.BlockBConfigurationWrite(commandData, true);
				case CommandCodes.BlockBConfigurationRead:									return new Commands.Commands.BlockBConfigurationRead(commandData);
				case CommandCodes.DateTimeWriteElf1:										return new Commands.Commands.DateTimeWriteElf1(commandData);
				case CommandCodes.DateTimeReadElf1:											return new Commands.Commands.DateTimeReadElf1(commandData);
				case CommandCodes.QpOverflowTimeRead:										return new Commands.Commands.QpOverflowTimeRead(commandData);
				case CommandCodes.AutomaticTimeShiftReadWrite:								return new Commands.Commands.AutomaticTimeShiftReadWrite(commandData);
				case CommandCodes.NetworkNumberReadWrite:									return new Commands.Commands.NetworkNumberReadWrite(commandData);
				case CommandCodes.ClientNumberReadWrite:									return new Commands.Commands.ClientNumberReadWrite(commandData);
				case CommandCodes.DefaultFactoryNumberRestore:								return new Commands.Commands.DefaultFactoryNumberRestore(commandData);
				case CommandCodes.WorkTimeReset:											return new Commands.Commands.WorkTimeReset(commandData);
				case CommandCodes.HeatValueWrite:											return new Commands.Commands.HeatValueWrite(commandData);
				case CommandCodes.CoolnessValueWrite:										return new Commands.Commands.CoolnessValueWrite(commandData);
				case CommandCodes.VolumeValueWrite:											return new Commands.Commands.VolumeValueWrite(commandData);
				case CommandCodes.ArchiveRecordReadElf1:									return new Commands.Commands.ArchiveRecordReadElf1(commandData);
				case CommandCodes.SelectedArchiveRecordReadElf1:							return new Commands.Commands.SelectedArchiveRecordReadElf1(commandData);
				case CommandCodes.ArchiveRecordCountReadElf1:								return new Commands.Commands.ArchiveRecordCountReadElf1(commandData);
				case CommandCodes.DirectRegulationModeEnterElf1:							return new Commands.Commands.DirectRegulationModeEnterElf1(commandData);
				case CommandCodes.DirectRegulationModeLeave:								return new Commands.Commands.DirectRegulationModeLeave(commandData);
				case CommandCodes.NormalizationRegulationMode:								return new Commands.Commands.NormalizationRegulationMode(commandData);
				case CommandCodes.NormalizedCoefficientsReadElf1:							return new Commands.Commands.NormalizedCoefficientsReadElf1(commandData);
				case CommandCodes.RegulationSegmentWriteElf1:								return new Commands.Commands.RegulationSegmentWriteElf1(commandData);
				case CommandCodes.RegulationSegmentReadElf1:								return new Commands.Commands.RegulationSegmentReadElf1(commandData);
				case CommandCodes.CalibrationDataWrite:										return new Commands.Commands.CalibrationDataWrite(commandData);
				case CommandCodes.CalibrationDataRead:										return new Commands.Commands.CalibrationDataRead(commandData);
				case CommandCodes.CalibrationTemperatureCorrectionRead:						return new Commands.Commands.CalibrationTemperatureCorrectionRead(commandData);
				case CommandCodes.CalibrationTemperatureCorrectionWrite:					return new Commands.Commands.CalibrationTemperatureCorrectionWrite(commandData);
				case CommandCodes.LesenseCalibration:										return new Commands.Commands.LesenseCalibration(commandData);
				case CommandCodes.HeatTestModeEnter:										return new Commands.Commands.HeatTestModeEnter(commandData);
				case CommandCodes.TestVolumeHeatTestModeEnter:								return new Commands.Commands.TestVolumeHeatTestModeEnter(commandData);
				case CommandCodes.ProgramVersionElf1Read:									return new Commands.Commands.ProgramVersionElf1Read(commandData);
				case CommandCodes.ReceivedByteCountRead:									return new Commands.Commands.ReceivedByteCountRead(commandData);
				case CommandCodes.SignalLevelRead:											return new Commands.Commands.SignalLevelRead(commandData);
				case CommandCodes.ProgramCrcRead:											return new Commands.Commands.ProgramCrcRead(commandData);
				case CommandCodes.ProgramVersionAndCrcRead:									return new Commands.Commands.ProgramVersionAndCrcRead(commandData);
				case CommandCodes.ProgramCrc32Read:											return new Commands.Commands.ProgramCrc32Read(commandData);
				case CommandCodes.ProgramVersionAndCrc32Read:								return new Commands.Commands.ProgramVersionAndCrc32Read(commandData);
				case CommandCodes.StateRead:												return new Commands.Commands.StateRead(commandData);
				case CommandCodes.EepromTest:												return new Commands.Commands.EepromTest(commandData);
				case CommandCodes.InstantaneousDataRead:									return new Commands.Commands.InstantaneousDataRead(commandData);
				// Several codes with an Elf21 suffix map to classes whose names drop that suffix,
				// here and in the later cases.
				case CommandCodes.InformationSegmentReadElf21:								return new Commands.Commands.InformationSegmentRead(commandData); 
				case CommandCodes.InformationSegmentWriteElf21:								return new Commands.Commands.InformationSegmentWrite(commandData);
				case CommandCodes.RegisterReadElf1:											return new Commands.Commands.RegisterReadElf1(commandData);
				case CommandCodes.StorageModeEnter:											return new Commands.Commands.StorageModeEnter(commandData);
				case CommandCodes.MetrologicParametersWrite:								return new Commands.Commands.MetrologicParametersWrite(commandData);
				case CommandCodes.MetrologicParametersJumperWrite:							return new Commands.Commands.MetrologicParametersJumperWrite(commandData);
				case CommandCodes.MetrologicParametersRead:									return new Commands.Commands.MetrologicParametersRead(commandData);
				case CommandCodes.DateTimeWrite:											return new Commands.Commands.DateTimeWrite(commandData);
				case CommandCodes.DateTimeRead:												return new Commands.Commands.DateTimeRead(commandData);
				case CommandCodes.PulseInputConfigurationWrite:								return new Commands.Commands.PulseInputConfigurationWrite(commandData);
				case CommandCodes.PulseInputConfigurationRead:								return new Commands.Commands.PulseInputConfigurationRead(commandData);
				case CommandCodes.ArchiveConfigurationWrite:								return new Commands.Commands.ArchiveConfigurationWrite(commandData);
				case CommandCodes.ArchiveConfigurationRead:									return new Commands.Commands.ArchiveConfigurationRead(commandData);
				case CommandCodes.ModbusParametersWrite:									return new Commands.Commands.ModbusParametersWrite(commandData);
				case CommandCodes.ModbusParametersRead:										return new Commands.Commands.ModbusParametersRead(commandData);
				case CommandCodes.MbusParametersWrite:										return new Commands.Commands.MbusParametersWrite(commandData);
				case CommandCodes.MbusParametersRead:										return new Commands.Commands.MbusParametersRead(commandData);
				case CommandCodes.EventThresholdsWrite:										return new Commands.Commands.EventThresholdsWrite(commandData);
				case CommandCodes.EventThresholdsRead:										return new Commands.Commands.EventThresholdsRead(commandData);
				case CommandCodes.SerialNumberWrite:										return new Commands.Commands.SerialNumberWrite(commandData);
				case CommandCodes.FactoryNumberWrite:										return new Commands.Commands.FactoryNumberWrite(commandData);
				case CommandCodes.ClientNumberWrite:										return new Commands.Commands.ClientNumberWrite(commandData);
				case CommandCodes.IdentifierRead:											return new Commands.Commands.IdentifierRead(commandData);
				case CommandCodes.BatteryTypeWrite:											return new Commands.Commands.BatteryTypeWrite(commandData);
				case CommandCodes.BatteryTypeRead:											return new Commands.Commands.BatteryTypeRead(commandData);
				case CommandCodes.BatteryVoltageRead:										return new Commands.Commands.BatteryVoltageRead(commandData);
				case CommandCodes.EventMaskWrite:											return new Commands.Commands.EventMaskWrite(commandData);
				case CommandCodes.EventMaskRead:											return new Commands.Commands.EventMaskRead(commandData);
				case CommandCodes.NetworkNumberRead:										return new Commands.Commands.NetworkNumberRead(commandData);
				case CommandCodes.GlobalRegisterRead:										return new Commands.Commands.GlobalRegisterRead(commandData);
				case CommandCodes.SeasonStartDateRead:										return new Commands.Commands.SeasonStartDateRead(commandData);
				case CommandCodes.VolumeAndEnergyReset:										return new Commands.Commands.VolumeAndEnergyReset(commandData);
				case CommandCodes.ArchiveClear:												return new Commands.Commands.ArchiveClear(commandData);
				case CommandCodes.LatestArchiveRecordRead:									return new Commands.Commands.LatestArchiveRecordRead(commandData);
				case CommandCodes.ArchiveRecordCountRead:									return new Commands.Commands.ArchiveRecordCountRead(commandData);
				case CommandCodes.SelectedArchiveRecordRead:								return new Commands.Commands.SelectedArchiveRecordRead(commandData);
				case CommandCodes.FlowTransducerCharacteristicsWrite:						return new Commands.Commands.FlowTransducerCharacteristicsWrite(commandData);
				case CommandCodes.FlowTransducerCharacteristicsRead:						return new Commands.Commands.FlowTransducerCharacteristicsRead(commandData);
				case CommandCodes.NormalizedCoefficientsRead:								return new Commands.Commands.NormalizedCoefficientsRead(commandData);
				case CommandCodes.DirectRegulationModeEnter:								return new Commands.Commands.DirectRegulationModeEnter(commandData);
				case CommandCodes.RegulationSegmentWrite:									return new Commands.Commands.RegulationSegmentWrite(commandData);
				case CommandCodes.RegulationSegmentRead:									return new Commands.Commands.RegulationSegmentRead(commandData);
				case CommandCodes.AutocalibrationRead:										return new Commands.Commands.AutocalibrationRead(commandData);
				case CommandCodes.AutocalibrationWrite:										return new Commands.Commands.AutocalibrationWrite(commandData);
				case CommandCodes.CalibrationWithAdcParameters:								return new Commands.Commands.CalibrationWithAdcParameters(commandData);
				case CommandCodes.CalibrationWithTemperatures:								return new Commands.Commands.CalibrationWithTemperatures(commandData);
				case CommandCodes.TestTemperatureHeatTestModeEnter:							return new Commands.Commands.TestTemperatureHeatTestModeEnter(commandData);
				case CommandCodes.TestTemperatureHeatTestModeLeave:							return new Commands.Commands.TestTemperatureHeatTestModeLeave(commandData);
				case CommandCodes.FlowTransducerCalibrationModeSet:							return new Commands.Commands.FlowTransducerCalibrationModeSet(commandData);
				case CommandCodes.FlowTransducerLegalizationModeSet:						return new Commands.Commands.FlowTransducerLegalizationModeSet(commandData);
				case CommandCodes.HeatTestModeEnterWithOneSecIntegration:					return new Commands.Commands.HeatTestModeEnterWithOneSecIntegration(commandData);
				case CommandCodes.VirtualJumperSet:											return new Commands.Commands.VirtualJumperSet(commandData);
				case CommandCodes.DiagnosticDataRead:										return new Commands.Commands.DiagnosticDataRead(commandData);
				case CommandCodes.ProgramVersionElf2Read:								    return new Commands.Commands.ProgramVersionElf2Read(commandData);
				case CommandCodes.RegisterRead:											    return new Commands.Commands.RegisterRead(commandData);
				case CommandCodes.WorkModeChange:										    return new Commands.Commands.WorkModeChange(commandData);
				case CommandCodes.WorkModeRead:											    return new Commands.Commands.WorkModeRead(commandData);
				case CommandCodes.DisplayTest:											    return new Commands.Commands.DisplayTest(commandData);
				case CommandCodes.DisplayTimeoutReadWrite:								    return new Commands.Commands.DisplayTimeoutReadWrite(commandData);
				case CommandCodes.ModulesDataRead:											return new Commands.Commands.ModulesDataRead(commandData);
				case CommandCodes.EventRead:											    return new Commands.Commands.EventRead(commandData);
				case CommandCodes.EventReset:											    return new Commands.Commands.EventReset(commandData);
				case CommandCodes.LogSizeRead:											    return new Commands.Commands.LogSizeRead(commandData);
				case CommandCodes.LogRead:											        return new Commands.Commands.LogRead(commandData);
				case CommandCodes.SnPrefixWriteElf21:										return new Commands.Commands.SnPrefixWrite(commandData);
				case CommandCodes.MinThresholdTemperatureReadElf21:							return new Commands.Commands.MinThresholdTemperatureRead(commandData);
				case CommandCodes.CriticalEventThresholdReadElf21:							return new Commands.Commands.CriticalEventThresholdRead(commandData);
				case CommandCodes.FullSnReadElf21:											return new Commands.Commands.FullSnRead(commandData);
				case CommandCodes.LastDeviceConfigurationArchivReadElf21:					return new Commands.Commands.LastDeviceConfigurationArchivRead(commandData);
				case CommandCodes.LastArchivLastWriteElf21:									return new Commands.Commands.LastArchivLastWrite(commandData);
				case CommandCodes.LastArchivLastReadElf21:									return new Commands.Commands.LastArchivLastRead(commandData);
				case CommandCodes.CriticalEventThresholdWriteElf21:							return new Commands.Commands.CriticalEventThresholdWrite(commandData);
				case CommandCodes.FactoryParameterReadElf21:								return new Commands.Commands.FactoryParameterRead(commandData);
				case CommandCodes.AllThresholdEventWriteElf21:								return new Commands.Commands.AllThresholdEventWrite(commandData);
				case CommandCodes.AllThresholdEventReadElf21:								return new Commands.Commands.AllThresholdEventRead(commandData);
				case CommandCodes.AutotestResultReadElf21:									return new Commands.Commands.AutotestResultRead(commandData);
			}

			// The unmatched code is passed as the actual value, so the exception shows which code
			// had no class.
			throw new ArgumentOutOfRangeException("command", command, null);
		}

		/// <summary>
		/// Counterpart of DecodeCommand for frames that begin with ResponseStart. It maps command
		/// codes to classes in Commands.Responses in a somewhat different case order, and any code
		/// without a case ends in ArgumentOutOfRangeException.
		/// </summary>
		private ResponseBase<object, CommandCodes> DecodeResponse(CommandCodes command, byte[] responseData)
		{
			switch(command)
			{
				case CommandCodes.BlockAConfigurationWrite:									return new Commands.Responses.BlockAConfigurationWrite(responseData);
				case CommandCodes.BlockASelectedConfigurationWrite:							return new Commands.Responses.BlockASelectedConfigurationWrite(responseData);
				// Here the two block configuration reads, rather than the writes, receive the
				// extra true argument.
				case CommandCodes.BlockAConfigurationRead:									return new Commands.Responses.BlockAConfigurationRead(responseData, true);
				case CommandCodes.BlockBConfigurationWrite:									return new Commands.Responses.BlockBConfigurationWrite(responseData);
				case CommandCodes.BlockBConfigurationRead:									return new Commands.Responses.BlockBConfigurationRead(responseData, true);
				case CommandCodes.DateTimeWriteElf1:										return new Commands.Responses.DateTimeWriteElf1(responseData);
				case CommandCodes.DateTimeReadElf1:											return new Commands.Responses.DateTimeReadElf1(responseData);
				case CommandCodes.QpOverflowTimeRead:										return new Commands.Responses.QpOverflowTimeRead(responseData);
				case CommandCodes.AutomaticTimeShiftReadWrite:								return new Commands.Responses.AutomaticTimeShiftReadWrite(responseData);
				case CommandCodes.NetworkNumberReadWrite:									return new Commands.Responses.NetworkNumberReadWrite(responseData);
				case CommandCodes.GlobalRegisterRead:										return new Commands.Responses.GlobalRegisterRead(responseData);
				case CommandCodes.SeasonStartDateRead:										return new Commands.Responses.SeasonStartDateRead(responseData);
				case CommandCodes.ClientNumberReadWrite:									return new Commands.Responses.ClientNumberReadWrite(responseData);
				case CommandCodes.DefaultFactoryNumberRestore:								return new Commands.Responses.DefaultFactoryNumberRestore(responseData);
				case CommandCodes.WorkTimeReset:											return new Commands.Responses.WorkTimeReset(responseData);
				case CommandCodes.HeatValueWrite:											return new Commands.Responses.HeatValueWrite(responseData);
				case CommandCodes.CoolnessValueWrite:										return new Commands.Responses.CoolnessValueWrite(responseData);
				case CommandCodes.VolumeValueWrite:											return new Commands.Responses.VolumeValueWrite(responseData);
				case CommandCodes.ArchiveRecordReadElf1:									return new Commands.Responses.ArchiveRecordReadElf1(responseData);
				case CommandCodes.SelectedArchiveRecordReadElf1:							return new Commands.Responses.SelectedArchiveRecordReadElf1(responseData);
				case CommandCodes.ArchiveRecordCountReadElf1:								return new Commands.Responses.ArchiveRecordCountReadElf1(responseData);
				case CommandCodes.DirectRegulationModeEnterElf1:							return new Commands.Responses.DirectRegulationModeEnterElf1(responseData);
				case CommandCodes.DirectRegulationModeLeave:								return new Commands.Responses.DirectRegulationModeLeave(responseData);
				case CommandCodes.NormalizationRegulationMode:								return new Commands.Responses.NormalizationRegulationMode(responseData);
				case CommandCodes.NormalizedCoefficientsReadElf1:							return new Commands.Responses.NormalizedCoefficientsReadElf1(responseData);
				case CommandCodes.RegulationSegmentWriteElf1:								return new Commands.Responses.RegulationSegmentWriteElf1(responseData);
				case CommandCodes.RegulationSegmentReadElf1:								return new Commands.Responses.RegulationSegmentReadElf1(responseData);
				case CommandCodes.CalibrationDataWrite:										return new Commands.Responses.CalibrationDataWrite(responseData);
				case CommandCodes.CalibrationDataRead:										return new Commands.Responses.CalibrationDataRead(responseData);
				case CommandCodes.CalibrationTemperatureCorrectionRead:						return new Commands.Responses.CalibrationTemperatureCorrectionRead(responseData);
				case CommandCodes.CalibrationTemperatureCorrectionWrite:					return new Commands.Responses.CalibrationTemperatureCorrectionWrite(responseData);
				case CommandCodes.LesenseCalibration:										return new Commands.Responses.LesenseCalibration(responseData);
				case CommandCodes.HeatTestModeEnter:										return new Commands.Responses.HeatTestModeEnter(responseData);
				case CommandCodes.TestVolumeHeatTestModeEnter:								return new Commands.Responses.TestVolumeHeatTestModeEnter(responseData);
				case CommandCodes.ProgramVersionElf1Read:									return new Commands.Responses.ProgramVersionElf1Read(responseData);
				case CommandCodes.ReceivedByteCountRead:									return new Commands.Responses.ReceivedByteCountRead(responseData);
				case CommandCodes.SignalLevelRead:											return new Commands.Responses.SignalLevelRead(responseData);
				case CommandCodes.ProgramCrcRead:											return new Commands.Responses.ProgramCrcRead(responseData);
				case CommandCodes.ProgramVersionAndCrcRead:									return new Commands.Responses.ProgramVersionAndCrcRead(responseData);
				case CommandCodes.ProgramCrc32Read:											return new Commands.Responses.ProgramCrc32Read(responseData);
				case CommandCodes.ProgramVersionAndCrc32Read:								return new Commands.Responses.ProgramVersionAndCrc32Read(responseData);
				case CommandCodes.StateRead:												return new Commands.Responses.StateRead(responseData);
				case CommandCodes.EepromTest:												return new Commands.Responses.EepromTest(responseData);
				case CommandCodes.InstantaneousDataRead:									return new Commands.Responses.InstantaneousDataRead(responseData);
				case CommandCodes.InformationSegmentReadElf21:								return new Commands.Responses.InformationSegmentRead(responseData); 
				case CommandCodes.InformationSegmentWriteElf21:								return new Commands.Responses.InformationSegmentWrite(responseData);
				case CommandCodes.RegisterReadElf1:											return new Commands.Responses.RegisterReadElf1(responseData);
				case CommandCodes.StorageModeEnter:											return new Commands.Responses.StorageModeEnter(responseData);
				case CommandCodes.MetrologicParametersWrite:								return new Commands.Responses.MetrologicParametersWrite(responseData);
				case CommandCodes.MetrologicParametersJumperWrite:							return new Commands.Responses.MetrologicParametersJumperWrite(responseData);
				case CommandCodes.MetrologicParametersRead:									return new Commands.Responses.MetrologicParametersRead(responseData);
				case CommandCodes.DateTimeWrite:											return new Commands.Responses.DateTimeWrite(responseData);
				case CommandCodes.DateTimeRead:												return new Commands.Responses.DateTimeRead(responseData);
				case CommandCodes.PulseInputConfigurationWrite:								return new Commands.Responses.PulseInputConfigurationWrite(responseData);
				case CommandCodes.PulseInputConfigurationRead:								return new Commands.Responses.PulseInputConfigurationRead(responseData);
				case CommandCodes.ArchiveConfigurationWrite:								return new Commands.Responses.ArchiveConfigurationWrite(responseData);
				case CommandCodes.ArchiveConfigurationRead:									return new Commands.Responses.ArchiveConfigurationRead(responseData);
				case CommandCodes.ModbusParametersWrite:									return new Commands.Responses.ModbusParametersWrite(responseData);
				case CommandCodes.ModbusParametersRead:										return new Commands.Responses.ModbusParametersRead(responseData);
				case CommandCodes.MbusParametersWrite:										return new Commands.Responses.MbusParametersWrite(responseData);
				case CommandCodes.MbusParametersRead:										return new Commands.Responses.MbusParametersRead(responseData);
				case CommandCodes.EventThresholdsWrite:										return new Commands.Responses.EventThresholdsWrite(responseData);
				case CommandCodes.EventThresholdsRead:										return new Commands.Responses.EventThresholdsRead(responseData);
				case CommandCodes.SerialNumberWrite:										return new Commands.Responses.SerialNumberWrite(responseData);
				case CommandCodes.FactoryNumberWrite:										return new Commands.Responses.FactoryNumberWrite(responseData);
				case CommandCodes.ClientNumberWrite:										return new Commands.Responses.ClientNumberWrite(responseData);
				case CommandCodes.IdentifierRead:											return new Commands.Responses.IdentifierRead(responseData);
				case CommandCodes.BatteryTypeWrite:											return new Commands.Responses.BatteryTypeWrite(responseData);
				case CommandCodes.BatteryTypeRead:											return new Commands.Responses.BatteryTypeRead(responseData);
				case CommandCodes.BatteryVoltageRead:										return new Commands.Responses.BatteryVoltageRead(responseData);
				case CommandCodes.EventMaskWrite:											return new Commands.Responses.EventMaskWrite(responseData);
				case CommandCodes.EventMaskRead:											return new Commands.Responses.EventMaskRead(responseData);
				case CommandCodes.NetworkNumberRead:										return new Commands.Responses.NetworkNumberRead(responseData);
				case CommandCodes.VolumeAndEnergyReset:										return new Commands.Responses.VolumeAndEnergyReset(responseData);
				case CommandCodes.ArchiveClear:												return new Commands.Responses.ArchiveClear(responseData);
				case CommandCodes.LatestArchiveRecordRead:									return new Commands.Responses.LatestArchiveRecordRead(responseData);
				case CommandCodes.ArchiveRecordCountRead:									return new Commands.Responses.ArchiveRecordCountRead(responseData);
				case CommandCodes.SelectedArchiveRecordRead:								return new Commands.Responses.SelectedArchiveRecordRead(responseData);
				case CommandCodes.FlowTransducerCharacteristicsWrite:						return new Commands.Responses.FlowTransducerCharacteristicsWrite(responseData);
				case CommandCodes.FlowTransducerCharacteristicsRead:						return new Commands.Responses.FlowTransducerCharacteristicsRead(responseData);
				case CommandCodes.NormalizedCoefficientsRead:								return new Commands.Responses.NormalizedCoefficientsRead(responseData);
				case CommandCodes.DirectRegulationModeEnter:								return new Commands.Responses.DirectRegulationModeEnter(responseData);
				case CommandCodes.RegulationSegmentWrite:									return new Commands.Responses.RegulationSegmentWrite(responseData);
				case CommandCodes.RegulationSegmentRead:									return new Commands.Responses.RegulationSegmentRead(responseData);
				case CommandCodes.AutocalibrationRead:										return new Commands.Responses.AutocalibrationRead(responseData);
				case CommandCodes.AutocalibrationWrite:										return new Commands.Responses.AutocalibrationWrite(responseData);
				case CommandCodes.CalibrationWithAdcParameters:								return new Commands.Responses.CalibrationWithAdcParameters(responseData);
				case CommandCodes.CalibrationWithTemperatures:								return new Commands.Responses.CalibrationWithTemperatures(responseData);
				case CommandCodes.TestTemperatureHeatTestModeEnter:							return new Commands.Responses.TestTemperatureHeatTestModeEnter(responseData);
				case CommandCodes.TestTemperatureHeatTestModeLeave:							return new Commands.Responses.TestTemperatureHeatTestModeLeave(responseData);
				case CommandCodes.FlowTransducerCalibrationModeSet:							return new Commands.Responses.FlowTransducerCalibrationModeSet(responseData);
				case CommandCodes.FlowTransducerLegalizationModeSet:						return new Commands.Responses.FlowTransducerLegalizationModeSet(responseData);
				case CommandCodes.HeatTestModeEnterWithOneSecIntegration:					return new Commands.Responses.HeatTestModeEnterWithOneSecIntegration(responseData);
				case CommandCodes.VirtualJumperSet:											return new Commands.Responses.VirtualJumperSet(responseData);
				case CommandCodes.DiagnosticDataRead:										return new Commands.Responses.DiagnosticDataRead(responseData);
				case CommandCodes.ProgramVersionElf2Read:									return new Commands.Responses.ProgramVersionElf2Read(responseData);
				case CommandCodes.RegisterRead:												return new Commands.Responses.RegisterRead(responseData);
				case CommandCodes.WorkModeChange:											return new Commands.Responses.WorkModeChange(responseData);
				case CommandCodes.WorkModeRead:												return new Commands.Responses.WorkModeRead(responseData);
				case CommandCodes.DisplayTest:												return new Commands.Responses.DisplayTest(responseData);
				case CommandCodes.DisplayTimeoutReadWrite:									return new Commands.Responses.DisplayTimeoutReadWrite(responseData);
				case CommandCodes.ModulesDataRead:											return new Commands.Responses.ModulesDataRead(responseData);
				case CommandCodes.EventRead:												return new Commands.Responses.EventRead(responseData);
				case CommandCodes.EventReset:												return new Commands.Responses.EventReset(responseData);
				case CommandCodes.LogSizeRead:												return new Commands.Responses.LogSizeRead(responseData);
				case CommandCodes.LogRead:													return new Commands.Responses.LogRead(responseData);
				case CommandCodes.SnPrefixWriteElf21:										return new Commands.Responses.SnPrefixWrite(responseData);
				case CommandCodes.MinThresholdTemperatureReadElf21:							return new Commands.Responses.MinThresholdTemperatureRead(responseData);
				case CommandCodes.CriticalEventThresholdReadElf21:							return new Commands.Responses.CriticalEventThresholdRead(responseData);
				case CommandCodes.FullSnReadElf21:											return new Commands.Responses.FullSnRead(responseData);
				case CommandCodes.LastDeviceConfigurationArchivReadElf21:					return new Commands.Responses.LastDeviceConfigurationArchivRead(responseData);
				case CommandCodes.LastArchivLastWriteElf21:									return new Commands.Responses.LastArchivLastWrite(responseData);
				case CommandCodes.LastArchivLastReadElf21:									return new Commands.Responses.LastArchivLastRead(responseData);
				case CommandCodes.CriticalEventThresholdWriteElf21:							return new Commands.Responses.CriticalEventThresholdWrite(responseData);
				case CommandCodes.FactoryParameterReadElf21:								return new Commands.Responses.FactoryParameterRead(responseData);
				case CommandCodes.AllThresholdEventWriteElf21:								return new Commands.Responses.AllThresholdEventWrite(responseData);
				case CommandCodes.AllThresholdEventReadElf21:								return new Commands.Responses.AllThresholdEventRead(responseData);
				case CommandCodes.AutotestResultReadElf21:									return new Commands.Responses.AutotestResultRead(responseData);
			}

			// As in DecodeCommand, the unmatched code is reported as the actual value.
			throw new ArgumentOutOfRangeException("command", command, null);
		}
	}
}
