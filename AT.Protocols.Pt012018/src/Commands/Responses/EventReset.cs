namespace AT.Protocols.Pt012018.Commands.Responses
{
	/// <summary>
	/// Представляет ответ на сброс состояния событий.
	/// </summary>
	public class EventReset : ResponseBase
	{
		/// <summary>
		/// Инициализирует экземпляр класса AT.Protocols.Pt012018.Commands.Responses.EventReset.
		/// </summary>
		public EventReset() : base(CommandCodes.EventReset) { }

		/// <summary>
		/// Инициализирует экземпляр класса AT.Protocols.Pt012018.Commands.Responses.EventReset
		/// на основании массива закодированных данных.
		/// </summary>
		/// <param name="data">Массив закодированных данных.</param>
		public EventReset(byte[] data) : base(data, CommandCodes.EventReset) { }

		/// <summary>
		/// Инициализирует экземпляр класса AT.Protocols.Pt012018.Commands.Responses.EventReset
		/// определённым кодом ошибки.
		/// </summary>
		/// <param name="errorCode">Код ошибки.</param>
		public EventReset(ErrorCodes errorCode) : base(errorCode, CommandCodes.EventReset) { }
	}
}
