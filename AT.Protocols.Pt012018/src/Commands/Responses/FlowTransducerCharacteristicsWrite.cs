namespace AT.Protocols.Pt012018.Commands.Responses
{
	/// <summary>
	/// Представляет ответ на запись хар-ки преобразователя расхода.
	/// </summary>
	public class FlowTransducerCharacteristicsWrite : ResponseBase
	{
		/// <summary>
		/// Инициализирует экземпляр класса 
		/// AT.Protocols.Pt012018.Commands.Responses.FlowTransducerCharacteristicsWrite.
		/// </summary>
		public FlowTransducerCharacteristicsWrite() : base(CommandCodes.FlowTransducerCharacteristicsWrite) { }

		/// <summary>
		/// Инициализирует экземпляр класса AT.Protocols.Pt012018.Commands.Responses.FlowTransducerCharacteristicsWrite
		/// на основании массива закодированных данных.
		/// </summary>
		/// <param name="data">Массив закодированных данных.</param>
		public FlowTransducerCharacteristicsWrite(byte[] data) 
			: base(data, CommandCodes.FlowTransducerCharacteristicsWrite) { }

		/// <summary>
		/// Инициализирует экземпляр класса AT.Protocols.Pt012018.Commands.Responses.FlowTransducerCharacteristicsWrite
		/// определённым кодом ошибки.
		/// </summary>
		/// <param name="errorCode">Код ошибки.</param>
		public FlowTransducerCharacteristicsWrite(ErrorCodes errorCode) 
			: base(errorCode, CommandCodes.FlowTransducerCharacteristicsWrite) { }
	}
}
