using AT.Protocols.Pt012018.Data;
using AT.Utils.Conversions;
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace AT.Protocols.Pt012018.Commands.Responses
{
	/// <summary>
	/// Представляет ответ на запрос заводских параметров.
	/// </summary>
	public class FactoryParameterRead : ResponseBase
	{
		/// <summary>
		/// Инициализирует экземпляр класса AT.Protocols.Pt012018.Commands.Responses.FactoryParameterRead.
		/// </summary>
		public FactoryParameterRead() : base(CommandCodes.FactoryParameterRead) { }

		/// <summary>
		/// Инициализирует экземпляр класса AT.Protocols.Pt012018.Commands.Responses.FactoryParameterRead
		/// определённым кодом ошибки.
		/// </summary>
		/// <param name="errorCode">Код ошибки.</param>
		public FactoryParameterRead(ErrorCodes errorCode) : base(errorCode, CommandCodes.FactoryParameterRead) { }

		/// <summary>
		/// Инициализирует экземпляр класса AT.Protocols.Pt012018.Commands.Responses.FactoryParameterRead
		/// на основании массива закодированных данных.
		/// </summary>
		/// <param name="data">Массив закодированных данных.</param>
		public FactoryParameterRead(byte[] data) : base(data, CommandCodes.FactoryParameterRead) { }

		/// <summary>
		/// Инициализирует экземпляр класса AT.Protocols.Pt012018.Commands.Responses.FactoryParameterRead
		/// заданными параметрами.
		/// </summary>
		/// <param name="pid">ПИД-номер прибора.</param>
		/// <param name="quartz">Квартц.</param>
		/// <param name="tempOffset">Температурный сдвиг.</param>
		/// <param name="crc">CRC.</param>
		/// <param name="jumperPassword">Пароль для записи перемычки.</param>
		/// <param name="aes">Ключ для AES.</param>
		/// <param name="lesenseExtime">Экстраполяция данных после искажения импульса, ms.</param>
		/// <param name="lesenseThres">Порог обнаружения искажения импульса, 65535==3.3v (float 3.3*x/65535)</param>
		/// <param name="coilTemperature">Температура выключения катушки расходомера (t7), °C.</param>
		/// <param name="display">Информация об экземпляре класса AT.Protocols.Pt012018.Data.FactoryParameterDisplayRecord.</param>
		public FactoryParameterRead
			(
			uint pid,
			int quartz,
			sbyte tempOffset,
			uint crc,
			uint jumperPassword,
			byte[] aes,
			sbyte lesenseExtime,
			ushort lesenseThres,
			float coilTemperature,
			FactoryParameterDisplayRecord display
			) : base(CommandCodes.FactoryParameterRead)
		{
			this.Pid = pid;
			this.Quartz = quartz;
			this.TempOffset = tempOffset;
			this.CRC = crc;
			this.JumperPassword = jumperPassword;
			this.AES = aes;
			this.LesenseExtime = lesenseExtime;
			this.LesenseThres = lesenseThres;
			this.CoilTemperature = coilTemperature;
			this.Display = display;

			this.EncodeContent();
		}

		/// <summary>
		/// Получает ПИД-номер прибора.
		/// </summary>
		public uint Pid { get; private set; }
		/// <summary>
		/// Получает квартц.
		/// </summary>
		public int Quartz { get; private set; }
		/// <summary>
		/// Получает температурный сдвиг.
		/// </summary>
		public sbyte TempOffset { get; private set; }
		/// <summary>
		/// Получает CRC.
		/// </summary>
		public uint CRC { get; private set; }
		/// <summary>
		/// Получает пароль для записи перемычки.
		/// </summary>
		public uint JumperPassword { get; private set; }
		/// <summary>
		/// Получает ключ для AES.
		/// </summary>
		public byte[] AES { get; private set; }
		/// <summary>
		/// Получает экстраполяция данных после искажения импульса, ms.
		/// </summary>
		public sbyte LesenseExtime { get; private set; }
		/// <summary>
		/// Получает порог обнаружения искажения импульса, 65535==3.3v (float 3.3*x/65535)
		/// </summary>
		public ushort LesenseThres { get; private set; }
		/// <summary>
		/// Получает температуру выключения катушки расходомера (t7), °C.
		/// </summary>
		public float CoilTemperature { get; private set; }
		/// <summary>
		/// Получает информацию об экземпляре класса AT.Protocols.Pt012018.Data.FactoryParameterDisplayRecord.
		/// </summary>
		public FactoryParameterDisplayRecord Display { get; private set; }

		protected override object OnDecode(byte[] encodedData)
		{
			if (IsErrorReply(encodedData, 41))
				return null;

			// Заполняем свойства.
			this.Pid = BitConverterExtension.ToUInt32(encodedData, true, 0);
			this.Quartz = BitConverterExtension.ToInt32(encodedData, true, 4);
			this.TempOffset = (sbyte)encodedData[8];
			this.CRC = BitConverterExtension.ToUInt32(encodedData, true, 9);
			this.JumperPassword = BitConverterExtension.ToUInt32(encodedData, true, 13);
			// The AES key: 16 bytes at 17-32.
			this.AES = encodedData.GetSubArray(17, 16);

			this.LesenseExtime = (sbyte)encodedData[33];
			this.LesenseThres = BitConverterExtension.ToUInt16(encodedData, true, 34);
			this.CoilTemperature = BitConverterExtension.ToSingle(encodedData, true, 36);
			this.Display = new FactoryParameterDisplayRecord(
				(byte)(encodedData[40] & 0x3F),
				(encodedData[40] & 0x80) > 0);

			return null;
		}

		protected override byte[] OnEncode(object value)
		{
			if (this.StatusCode != ErrorCodes.Success)
				return base.OnEncode(value);

			// Создаём массив.
			var encodedData = new byte[41];
			BitConverterExtension.GetBytes(this.Pid, true, encodedData, 0);
			BitConverterExtension.GetBytes(this.Quartz, true, encodedData, 4);
			encodedData[8] = (byte)this.TempOffset;
			BitConverterExtension.GetBytes(this.CRC, true, encodedData, 9);
			BitConverterExtension.GetBytes(this.JumperPassword, true, encodedData, 13);

			Array.Copy(this.AES, 0, encodedData, 17, 16);

			encodedData[33] = (byte)this.LesenseExtime;
			BitConverterExtension.GetBytes(this.LesenseThres, true, encodedData, 34);
			BitConverterExtension.GetBytes(this.CoilTemperature, true, encodedData, 36);
			encodedData[40] = (byte)(
				(this.Display.Group6 ? 0x80 : 0x00) |
				(this.Display.Contrast & 0x3F));

			return encodedData;
		}
	}
}
