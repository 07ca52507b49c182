using AT.Utils.Conversions;
using System;
using System.Text;

namespace AT.Protocols.Pt012018.Commands.Responses
{
	/// <summary>
	/// Представляет ответ на запрос параметров событий.
	/// </summary>
	public class EventThresholdsRead : ResponseBase
	{
		/// <summary>
		/// Инициализирует экземпляр класса AT.Protocols.Pt012018.Commands.Responses.EventThresholdsRead.
		/// </summary>
		public EventThresholdsRead() : base(CommandCodes.EventThresholdsRead) { }

		/// <summary>
		/// Инициализирует экземпляр класса AT.Protocols.Pt012018.Commands.Responses.EventThresholdsRead
		/// на основании массива закодированных данных.
		/// </summary>
		/// <param name="data">Массив закодированных данных.</param>
		public EventThresholdsRead(byte[] data) : base(data, CommandCodes.EventThresholdsRead) { }

		/// <summary>
		/// Инициализирует экземпляр класса AT.Protocols.Pt012018.Commands.Responses.EventThresholdsRead
		/// определённым кодом ошибки.
		/// </summary>
		/// <param name="errorCode">Код ошибки.</param>
		public EventThresholdsRead(ErrorCodes errorCode) : base(errorCode, CommandCodes.EventThresholdsRead) { }

		/// <summary>
		/// Инициализирует экземпляр класса AT.Protocols.Pt012018.Commands.Responses.EventThresholdsRead
		/// определёнными параметрами.
		/// </summary>
		/// <param name="flowMeterDamagedTemperatureDifferenceThreshold">Значение дельта t, °C,
		/// отличие t1 и t2, при котором расходомером мёртв.</param>
		/// <param name="flowMeterDamagedDetectionTime">Количество секунд, когда t1=t2, для
		/// определения ситуации, когда расходомер мёртв.</param>
		/// <param name="byteCountThreshold">Если в течение суток объём данных, получаемых от расходомера,
		/// плюс объём данных отсылаемых в расходомер превысит данное значение, то выставляется событие.</param>
		/// <param name="reverseVolumeThreshold">Пороговое значение обратного объёма в м^3 на часовом интервале в течение суток.
		/// 0xFFFF - запрещает срабатывание события пропадания тепловой энергии.</param>
		public EventThresholdsRead(
			byte flowMeterDamagedTemperatureDifferenceThreshold,
			byte flowMeterDamagedDetectionTime,
			uint byteCountThreshold,
			ushort reverseVolumeThreshold
			) : base(CommandCodes.EventThresholdsRead)
		{
			this.FlowMeterDamagedTemperatureDifferenceThreshold = flowMeterDamagedTemperatureDifferenceThreshold;
			this.FlowMeterDamagedDetectionTime = flowMeterDamagedDetectionTime;
			this.ByteCountThreshold = byteCountThreshold;
			this.ReverseVolumeThreshold = reverseVolumeThreshold;

			this.EncodeContent();
		}

		/// <summary>
		/// Получает значение дельта t, °C, отличие t1 и t2, при котором расходомером мёртв.
		/// </summary>
		public byte FlowMeterDamagedTemperatureDifferenceThreshold { get; private set; }
		/// <summary>
		/// Получает количество секунд, когда t1=t2, для определения ситуации, когда расходомер мёртв.
		/// </summary>
		public byte FlowMeterDamagedDetectionTime { get; private set; }
		/// <summary>
		/// Получает значение, если в течение суток объём данных, получаемых от расходомера,
		/// плюс объём данных отсылаемых в расходомер превысит данное значение, то выставляется событие.
		/// </summary>
		public uint ByteCountThreshold { get; private set; }
		/// <summary>
		/// Получает пороговое значение обратного объёма в м^3 на часовом интервале в течение суток.
		/// 0xFFFF - запрещает срабатывание события пропадания тепловой энергии.
		/// </summary>
		public ushort ReverseVolumeThreshold { get; private set; }

		protected override object OnDecode(byte[] dataBytes)
		{
			if (dataBytes == null)
				throw new ArgumentNullException("dataBytes");
			if (dataBytes.Length < 8)
			{
				base.OnDecode(dataBytes);
				if (this.StatusCode == ErrorCodes.Success)
					throw new ArgumentOutOfRangeException("dataBytes");
				return null;
			}

			this.FlowMeterDamagedTemperatureDifferenceThreshold = dataBytes[0];
			this.FlowMeterDamagedDetectionTime = dataBytes[1];
			this.ByteCountThreshold = BitConverterExtension.ToUInt32(dataBytes, true, 2, 4);
			this.ReverseVolumeThreshold = BitConverterExtension.ToUInt16(dataBytes, true, 6);

			return null;
		}

		protected override byte[] OnEncode(object value)
		{
			if (this.StatusCode != ErrorCodes.Success)
				return base.OnEncode(value);

			// Создаём массив.
			var dataBytes = new byte[8];
			dataBytes[0] = this.FlowMeterDamagedTemperatureDifferenceThreshold;
			dataBytes[1] = this.FlowMeterDamagedDetectionTime;
			BitConverterExtension.GetBytes(this.ByteCountThreshold, true, 4, dataBytes, 2);
			BitConverterExtension.GetBytes(this.ReverseVolumeThreshold, true, dataBytes, 6);

			return dataBytes;
		}
	}
}
