using AT.Protocols.Pt012018.Data;
using AT.Utils.Conversions;
using System;
using System.Text;

namespace AT.Protocols.Pt012018.Commands.Responses
{
	/// <summary>
	/// Представляет ответ на запрос хар-ки преобразователя расхода.
	/// </summary>
	public class FlowTransducerCharacteristicsRead : ResponseBase
	{
		/// <summary>
		/// Инициализирует экземпляр класса AT.Protocols.Pt012018.Commands.Responses.FlowTransducerCharacteristicsRead.
		/// </summary>
		public FlowTransducerCharacteristicsRead() : base(CommandCodes.FlowTransducerCharacteristicsRead) { }

		/// <summary>
		/// Инициализирует экземпляр класса AT.Protocols.Pt012018.Commands.Responses.FlowTransducerCharacteristicsRead
		/// на основании массива закодированных данных.
		/// </summary>
		/// <param name="data">Массив закодированных данных.</param>
		public FlowTransducerCharacteristicsRead(byte[] data) 
			: base(data, CommandCodes.FlowTransducerCharacteristicsRead) { }

		/// <summary>
		/// Инициализирует экземпляр класса AT.Protocols.Pt012018.Commands.Responses.FlowTransducerCharacteristicsRead
		/// определённым кодом ошибки.
		/// </summary>
		/// <param name="errorCode">Код ошибки.</param>
		public FlowTransducerCharacteristicsRead(ErrorCodes errorCode) 
			: base(errorCode, CommandCodes.FlowTransducerCharacteristicsRead) { }

		/// <summary>
		/// Инициализирует экземпляр класса 
		/// AT.Protocols.Pt012018.Commands.Responses.FlowTransducerCharacteristicsRead
		/// определёнными параметрами.
		/// </summary>
		/// <param name="clientId">Идентификатор клиента (0-UDP/TCP, 1-RS, 5-ASCII RS, 6-ASCII MD3).</param>
		/// <param name="characteristicsNumber">Номер запрашиваемой/передаваемой хар-ки (0-о.в, 1..4-хар-ки).</param>
		/// <param name="lowerTemperature">Нижняя температура диапазона измерений, °C (-128..127).</param>
		/// <param name="higherTemperature">Верхняя температура диапазона измерений, °C (-128..127).</param>
		/// <param name="points">Точки (импульсы, объём).</param>
		public FlowTransducerCharacteristicsRead(
			uint clientId,
			byte characteristicsNumber,
			sbyte lowerTemperature,
			sbyte higherTemperature,
			Point[] points
			) : base(CommandCodes.FlowTransducerCharacteristicsRead)
		{
			this.ClientId = clientId;
			this.CharacteristicsNumber = characteristicsNumber;
			this.LowerTemperature = lowerTemperature;
			this.HigherTemperature = higherTemperature;
			if (points == null)
				points = new Point[0];
			else if (points.Length > 255)
				Array.Resize(ref points, 255);
			this.Points = points;

			this.EncodeContent();
		}

		/// <summary>
		/// Получает идентификатор клиента (0-UDP/TCP, 1-RS, 5-ASCII RS, 6-ASCII MD3).
		/// </summary>
		public uint ClientId { get; private set; }
		/// <summary>
		/// Получает номер запрашиваемой/передаваемой хар-ки (0-о.в, 1..4-хар-ки).
		/// </summary>
		public byte CharacteristicsNumber { get; private set; }
		/// <summary>
		/// Получает нижнюю температуру диапазона измерений, °C (-128..127).
		/// </summary>
		public sbyte LowerTemperature { get; private set; }
		/// <summary>
		/// Получает верхнюю температуру диапазона измерений, °C (-128..127).
		/// </summary>
		public sbyte HigherTemperature { get; private set; }
		/// <summary>
		/// Получает точки (импульсы, объём).
		/// </summary>
		public Point[] Points { get; private set; }

		protected override object OnDecode(byte[] dataBytes)
		{
			if (dataBytes == null)
				throw new ArgumentNullException("dataBytes");
			if (dataBytes.Length < 8 || dataBytes.Length < 8 + dataBytes[7] * 8)
			{
				base.OnDecode(dataBytes);
				if (this.StatusCode == ErrorCodes.Success)
					throw new ArgumentOutOfRangeException("dataBytes");
				this.Points = null;
				return null;
			}

			this.ClientId = BitConverterExtension.ToUInt32(dataBytes, true, 0, 4);
			this.CharacteristicsNumber = dataBytes[4];
			this.LowerTemperature = (sbyte)dataBytes[5];
			this.HigherTemperature = (sbyte)dataBytes[6];
			var points = new Point[dataBytes[7]];
			for (int i = 0; i < points.Length; i++)
			{
				var point = new Point(
					BitConverterExtension.ToSingle(dataBytes, true, 8 + i * 8),
					BitConverterExtension.ToSingle(dataBytes, true, 12 + i * 8));
				points[i] = point;
			}
			this.Points = points;

			return base.OnDecode(dataBytes);
		}

		protected override byte[] OnEncode(object value)
		{
			if (this.StatusCode != ErrorCodes.Success)
				return base.OnEncode(value);

			// Создаём массив.
			var dataBytes = new byte[8 + this.Points.Length * 8];
			BitConverterExtension.GetBytes(this.ClientId, true, 4, dataBytes, 0);
			dataBytes[4] = this.CharacteristicsNumber;
			dataBytes[5] = (byte)this.LowerTemperature;
			dataBytes[6] = (byte)this.HigherTemperature;
			if (this.Points != null)
			{
				dataBytes[7] = (byte)this.Points.Length;
				for (int i = 0; i < this.Points.Length; i++)
				{
					var point = this.Points[i];
					BitConverterExtension.GetBytes(point.Rev, true, dataBytes, 8 + i * 8);
					BitConverterExtension.GetBytes(point.Volume, true, dataBytes, 12 + i * 8);
				}
			}

			return dataBytes;
		}
	}
}
