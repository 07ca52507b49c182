namespace AT.Protocols.Pt012018.Commands.Responses
{
	/// <summary>
	/// Представляет ответ на запись параметров событий.
	/// </summary>
	public class EventThresholdsWrite : ResponseBase
	{
		/// <summary>
		/// Инициализирует экземпляр класса AT.Protocols.Pt012018.Commands.Responses.EventThresholdsWrite.
		/// </summary>
		public EventThresholdsWrite() : base(CommandCodes.EventThresholdsWrite) { }

		/// <summary>
		/// Инициализирует экземпляр класса AT.Protocols.Pt012018.Commands.Responses.EventThresholdsWrite
		/// на основании массива закодированных данных.
		/// </summary>
		/// <param name="data">Массив закодированных данных.</param>
		public EventThresholdsWrite(byte[] data) : base(data, CommandCodes.EventThresholdsWrite) { }

		/// <summary>
		/// Инициализирует экземпляр класса AT.Protocols.Pt012018.Commands.Responses.EventThresholdsWrite
		/// определённым кодом ошибки.
		/// </summary>
		/// <param name="errorCode">Код ошибки.</param>
		public EventThresholdsWrite(ErrorCodes errorCode) : base(errorCode, CommandCodes.EventThresholdsWrite) { }
	}
}
